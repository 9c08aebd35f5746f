// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Where the tabs sit and the direction they run in.
	/// </summary>
	public enum TabOrientation
	{
		/// <summary>Not set: resolved from elsewhere.</summary>
		Default,
		/// <summary>On top, from the left.</summary>
		TopLeft,
		/// <summary>On top, from the right.</summary>
		TopRight,
		/// <summary>At the bottom, from the left.</summary>
		BottomLeft,
		/// <summary>At the bottom, from the right.</summary>
		BottomRight,
		/// <summary>On the left, from the top.</summary>
		LeftTop,
		/// <summary>On the left, from the bottom.</summary>
		LeftBottom,
		/// <summary>On the right, from the top.</summary>
		RightTop,
		/// <summary>On the right, from the bottom.</summary>
		RightBottom,
	}

	/// <summary>
	/// How the tabs are drawn.
	/// </summary>
	public enum TabStyle
	{
		/// <summary>Not set: resolved from elsewhere.</summary>
		Default,
		/// <summary>Raised tabs with 3D borders.</summary>
		Standard,
		/// <summary>Flat tabs with a single line border.</summary>
		Flat,
	}

	/// <summary>
	/// The scroll buttons a tab strip shows.
	/// </summary>
	[Flags]
	public enum ScrollButtonTypes
	{
		/// <summary>No scroll buttons.</summary>
		None = 0,
		/// <summary>Buttons that scroll to the previous and next tab.</summary>
		NextPrevious = 1,
	}

	/// <summary>
	/// Where the button that closes a tab is shown.
	/// </summary>
	public enum TabCloseButtonLocation
	{
		/// <summary>Not set: resolved from elsewhere.</summary>
		Default,
		/// <summary>No close button.</summary>
		None,
		/// <summary>One close button at the end of the tab area.</summary>
		TabArea,
	}
}
