// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The component that provides styling to the elements of a control.
	/// </summary>
	public interface IUltraControl : ISupportAppStyling
	{
	}
}

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// An object that application styling reaches through its component role.
	/// </summary>
	public interface ISupportAppStyling
	{
		/// <summary>The role that resolves the object's style.</summary>
		ComponentRole ComponentRole { get; }
	}
}
