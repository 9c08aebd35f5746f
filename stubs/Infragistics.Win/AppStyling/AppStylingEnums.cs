// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The states a role has appearances for.
	/// </summary>
	[Flags]
	public enum RoleState
	{
		/// <summary>No state.</summary>
		None = 0,
		/// <summary>The normal state.</summary>
		Normal = 1,
		/// <summary>The mouse is over the element.</summary>
		HotTrack = 2,
		/// <summary>The element is active.</summary>
		Active = 4,
		/// <summary>The element is selected.</summary>
		Selected = 8,
		/// <summary>The element is disabled.</summary>
		Disabled = 16,
	}

	/// <summary>
	/// The extra properties a role supports.
	/// </summary>
	[Flags]
	public enum SupportedRoleProperties
	{
		/// <summary>None.</summary>
		None = 0,
		/// <summary>An image.</summary>
		Image = 1,
		/// <summary>An image with its standard alignment.</summary>
		StandardImage = 2,
	}

	/// <summary>
	/// Which of the control's and the style's values wins.
	/// </summary>
	public enum ResolutionOrder
	{
		/// <summary>The control's value, then the style's.</summary>
		Default,
		/// <summary>Only the control's value.</summary>
		ControlOnly,
		/// <summary>Only the style's value.</summary>
		StyleOnly,
		/// <summary>The control's value, then the style's.</summary>
		ControlThenStyle,
		/// <summary>The style's value, then the control's.</summary>
		StyleThenControl,
	}

	/// <summary>
	/// The overall look a style gives.
	/// </summary>
	public enum ViewStyle
	{
		/// <summary>Not set.</summary>
		Default,
		/// <summary>Standard look.</summary>
		Standard,
		/// <summary>Office 2003 look.</summary>
		Office2003,
		/// <summary>Office 2007 look.</summary>
		Office2007,
		/// <summary>Visual Studio 2005 look.</summary>
		VisualStudio2005,
		/// <summary>Windows 7 look.</summary>
		Windows7,
	}

	/// <summary>
	/// A resolution order handed to the code that resolves values.
	/// </summary>
	public class ResolutionOrderInfo
	{
		private ResolutionOrder resolutionOrder;

		/// <summary>Creates the info of a resolution order.</summary>
		public ResolutionOrderInfo( ResolutionOrder resolutionOrder )
		{
			this.resolutionOrder = resolutionOrder;
		}

		/// <summary>The resolution order.</summary>
		public ResolutionOrder ResolutionOrder { get { return this.resolutionOrder; } }
	}

	/// <summary>
	/// Converts the values of a custom style property.
	/// </summary>
	public abstract class AppStylePropertyConverter
	{
	}

	/// <summary>
	/// Limits the values of a custom style property.
	/// </summary>
	public abstract class ValueConstraint
	{
	}

	/// <summary>
	/// A custom property a component reads from the style.
	/// </summary>
	public class AppStyleProperty
	{
		private string name;
		private Type propertyType;

		/// <summary>Creates a property of the type.</summary>
		public AppStyleProperty( string name, Type propertyType, AppStylePropertyConverter converter )
		{
			this.name = name;
			this.propertyType = propertyType;
		}

		/// <summary>The property's name.</summary>
		public string Name { get { return this.name; } }

		/// <summary>The type of the property's values.</summary>
		public Type PropertyType { get { return this.propertyType; } }

		/// <summary>The value that means not set.</summary>
		public object DefaultValue { get; set; }

		/// <summary>The limits of the values.</summary>
		public ValueConstraint Constraint { get; set; }

		/// <summary>The property's description.</summary>
		public string Description { get; set; }
	}

	/// <summary>
	/// Resolves a value from the style's and the control's by a resolution order.
	/// </summary>
	public class StyleUtilities
	{
		private StyleUtilities()
		{
		}

		/// <summary>
		/// Returns the value that wins by the order; a value is set when it is not null and not the default. Else the fallback.
		/// </summary>
		public static object CalculateResolvedValue( ResolutionOrder order, object styleVal, object controlVal, object defVal, object fallbackVal )
		{
			bool styleSet = null != styleVal && !Equals( styleVal, defVal );
			bool controlSet = null != controlVal && !Equals( controlVal, defVal );

			switch ( order )
			{
				case ResolutionOrder.ControlOnly:
					return controlSet ? controlVal : fallbackVal;
				case ResolutionOrder.StyleOnly:
					return styleSet ? styleVal : fallbackVal;
				case ResolutionOrder.StyleThenControl:
					return styleSet ? styleVal : controlSet ? controlVal : fallbackVal;
				default:
					return controlSet ? controlVal : styleSet ? styleVal : fallbackVal;
			}
		}
	}
}
