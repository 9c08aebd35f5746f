// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// A tab shown by a TabManager.
	/// </summary>
	public interface ITabItem
	{
		/// <summary>The tab's text; an ampersand marks its mnemonic.</summary>
		string Text { get; }

		/// <summary>The tab's accessible object.</summary>
		AccessibleObject AccessibilityObject { get; }

		/// <summary>
		/// Resolves the requested appearance of the tab in its state.
		/// </summary>
		void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool selected, bool hotTracking );
	}

	/// <summary>
	/// The owner of the tabs that a TabManager shows.
	/// </summary>
	public interface ITabProvider
	{
		/// <summary>The tabs, as ITabItem objects, in order.</summary>
		ICollection Tabs { get; }

		/// <summary>The selected tab, or null. Setting it is a click on the tab.</summary>
		ITabItem SelectedTabItem { get; set; }

		/// <summary>Where the tabs sit.</summary>
		TabOrientation TabOrientation { get; }

		/// <summary>How the tabs are drawn.</summary>
		TabStyle TabStyle { get; }

		/// <summary>Where the close button is shown.</summary>
		TabCloseButtonLocation CloseButtonLocation { get; }

		/// <summary>True when the tab under the mouse is drawn hot-tracked.</summary>
		bool HotTrack { get; }

		/// <summary>The size of the area the tab strip sits in; tabs longer than it along the strip overflow.</summary>
		Size AvailableSize { get; }

		/// <summary>Returns the extent enlarged for touch mode, plus the padding.</summary>
		int AdjustForTouchMode( int extent, int padding );

		/// <summary>Called when the close button is clicked.</summary>
		void OnCloseButtonClick();
	}
}
