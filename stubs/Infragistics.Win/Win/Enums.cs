// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Border styles of elements.
	/// </summary>
	public enum UIElementBorderStyle
	{
		/// <summary>Not set: resolved from elsewhere.</summary>
		Default,
		/// <summary>No border.</summary>
		None,
		/// <summary>A one pixel line.</summary>
		Solid,
		/// <summary>A one pixel sunken border.</summary>
		Inset,
		/// <summary>A one pixel raised border.</summary>
		Raised,
		/// <summary>A two pixel soft sunken border.</summary>
		InsetSoft,
		/// <summary>A two pixel soft raised border.</summary>
		RaisedSoft,
		/// <summary>A two pixel etched border.</summary>
		Etched,
		/// <summary>A one pixel dotted line.</summary>
		Dotted,
		/// <summary>A one pixel dashed line.</summary>
		Dashed,
	}

	/// <summary>
	/// Button styles of elements.
	/// </summary>
	public enum UIElementButtonStyle
	{
		/// <summary>Not set: resolved from elsewhere.</summary>
		Default,
		/// <summary>A flat button.</summary>
		Flat,
		/// <summary>A raised 3D button.</summary>
		Button3D,
	}

	/// <summary>
	/// How elements are alpha blended when drawn.
	/// </summary>
	public enum AlphaBlendMode
	{
		/// <summary>Not set.</summary>
		Default,
		/// <summary>Alpha blending is used.</summary>
		Standard,
		/// <summary>Colours are drawn opaque.</summary>
		Disabled,
	}

	/// <summary>
	/// A boolean that can be left unset.
	/// </summary>
	public enum DefaultableBoolean
	{
		/// <summary>Not set: resolved from elsewhere.</summary>
		Default,
		/// <summary>True.</summary>
		True,
		/// <summary>False.</summary>
		False,
	}

	/// <summary>
	/// The corners of a rectangle.
	/// </summary>
	[Flags]
	public enum Corners
	{
		/// <summary>Top left corner.</summary>
		TopLeft = 1,
		/// <summary>Top right corner.</summary>
		TopRight = 2,
		/// <summary>Bottom left corner.</summary>
		BottomLeft = 4,
		/// <summary>Bottom right corner.</summary>
		BottomRight = 8,
	}
}
