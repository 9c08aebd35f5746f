// Stand-in for the maker's library Infragistics.Shared (not the original): written from its callers only.
// It only describes products; it checks no licence and knows no key.
using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Kinds of products a component is licensed with.
	/// </summary>
	public enum ProductType
	{
		/// <summary>A NetAdvantage suite.</summary>
		NetAdvantage,
	}

	/// <summary>
	/// Describes a product a component is licensed with.
	/// </summary>
	public abstract class UltraProductInfoBase
	{
		/// <summary>
		/// The product's name.
		/// </summary>
		public abstract string ProductName { get; }
	}

	/// <summary>
	/// Describes a product by its name, registry path, code, id, type and version.
	/// </summary>
	public class UltraProductInfo : UltraProductInfoBase
	{
		private string productName;

		/// <summary>
		/// Creates the description of a product.
		/// </summary>
		public UltraProductInfo( string productName, string registryPath, string productCode, Guid id, bool isSuite, ProductType productType, byte majorVersion, byte minorVersion )
		{
			this.productName = productName;
		}

		/// <summary>
		/// The product's name.
		/// </summary>
		public override string ProductName { get { return this.productName; } }
	}

	/// <summary>
	/// Names the component a class is and the products it is licensed with.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public abstract class UltraLicenseBaseAttribute : Attribute
	{
		private string componentName;

		/// <summary>
		/// Creates the attribute for the named component.
		/// </summary>
		protected UltraLicenseBaseAttribute( string componentName )
		{
			this.componentName = componentName;
		}

		/// <summary>
		/// The name of the component.
		/// </summary>
		public string ComponentName { get { return this.componentName; } }

		/// <summary>
		/// Returns the products the component is licensed with.
		/// </summary>
		public abstract UltraProductInfoBase[] GetLicensedWithProducts();
	}

	/// <summary>
	/// Names a property page of a component and the control that shows it.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class UltraPropertyPageAttribute : Attribute
	{
		private string tabCaption;

		/// <summary>
		/// Creates the attribute from the control's type.
		/// </summary>
		public UltraPropertyPageAttribute( string tabCaption, Type ultraPropControlType ) : this( tabCaption, ultraPropControlType.AssemblyQualifiedName )
		{
		}

		/// <summary>
		/// Creates the attribute from the control's type name.
		/// </summary>
		public UltraPropertyPageAttribute( string tabCaption, string ultraPropControlType )
		{
			this.tabCaption = tabCaption;
		}

		/// <summary>
		/// The caption of the page's tab.
		/// </summary>
		public virtual string TabCaption { get { return this.tabCaption; } }
	}
}
