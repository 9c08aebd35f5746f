/*
 * Holds the string names of styling roles for parts of the tabbed MDI interface, grouped by tab
 * item side, tab area side, client area orientation, splitter bar and button kind.
 */
namespace Infragistics.Win.UltraWinTabbedMdi
{
    internal class MdiUIRoleNames
    {
        /// <summary>
        /// One tab item role for each side on which tabs can sit, two vertical and two horizontal.
        /// </summary>
        internal const string TabItemVertLeft = "MdiTabItemVerticalLeft";
        internal const string TabItemVertRight = "MdiTabItemVerticalRight";
        internal const string TabItemHorzTop = "MdiTabItemHorizontalTop";
        internal const string TabItemHorzBottom = "MdiTabItemHorizontalBottom";

        // Roles for the specific tab area class sides for setting colors.
        internal const string TabItemAreaVertLeft = "MdiTabItemAreaVerticalLeft";
        internal const string TabItemAreaVertRight = "MdiTabItemAreaVerticalRight";
        internal const string TabItemAreaHorzTop = "MdiTabItemAreaHorizontalTop";
        internal const string TabItemAreaHorzBottom = "MdiTabItemAreaHorizontalBottom";

        // Roles for the tab client area classes.
        internal const string TabClientAreaVert = "MdiTabClientAreaVertical";
        internal const string TabClientAreaHorz = "MdiTabClientAreaHorizontal";

        /// <summary>
        /// A general splitter role plus one role for each orientation.
        /// </summary>
        internal const string SplitterBar = "MdiSplitterBar";
        internal const string SplitterBarVert = "MdiSplitterBarVertical";
        internal const string SplitterBarHorz = "MdiSplitterBarHorizontal";

        /// <summary>
        /// Close button roles for the general case, each tab, the selected tab and the header area,
        /// followed by the tab list button.
        /// </summary>
        internal const string CloseButton = "MdiCloseButton";
        internal const string TabItemCloseButton = "MdiTabItemCloseButton";
        internal const string SelectedTabItemCloseButton = "MdiSelectedTabItemCloseButton";
        internal const string HeaderAreaCloseButton = "MdiHeaderAreaCloseButton";
        internal const string TabListButton = "MdiTabListButton";

        /// <summary>
        /// The private constructor keeps this constants-only class from being created anywhere but
        /// inside itself.
        /// </summary>
        private MdiUIRoleNames()
        {
        }
    }
}
