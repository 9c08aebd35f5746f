/*
 * Computes and holds the layout of each MDI tab group: the whole group area, the tab strip, the
 * splitter, and the area left for the child forms. A dictionary maps each MdiTabGroup to a
 * TabGroupInfo whose rectangles are relative to the MDI client origin and which carries a dirty
 * flag. The getters first call VerifyTabGroupMetrics, which resyncs the dictionary if the group
 * has no entry and recalculates the entry if it is dirty; most of them then offset the result by
 * the MDI client location. The Dirty* methods only mark entries stale, so the work is done lazily
 * on the next query.
 */
#region Using directives

using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Infragistics.Win.UltraWinTabbedMdi
{
    internal class TabGroupInfoManager
    {
        #region Private Members

        internal const int DefaultTabGroupPadding = 2;
        internal const UIElementBorderStyle TabGroupControlBorderStyle = UIElementBorderStyle.RaisedSoft;

        /// <summary>
        /// Border3DSide value with no side flags set, returned wherever a group draws no border.
        /// </summary>
        private const Border3DSide NoBorderSides = 0;

        /// <summary>
        /// Keys are MdiTabGroup instances and values are TabGroupInfo objects; created on first use
        /// through the TabGroupInfos property, so code that must not create it checks this field
        /// directly.
        /// </summary>
        private System.Collections.Specialized.HybridDictionary tabGroupInfos;
        private System.Drawing.Point mdiClientLocation = System.Drawing.Point.Empty;

        /// <summary>
        /// Set by DirtyMdiClientLocation; while it is set, MdiClientLocation reads the location
        /// from the manager instead of returning the stored value.
        /// </summary>
        private bool mdiClientLocationDirty = true;
        /// <summary>
        /// Consulted only by VerifyMetrics, where it forces a full resync and recalculation instead
        /// of per-entry checks.
        /// </summary>
        private bool tabGroupCollectionDirty = true;

        private UltraTabbedMdiManager manager;

        #endregion // Private Members

        #region Constructor

        internal TabGroupInfoManager(UltraTabbedMdiManager manager)
        {
            this.manager = manager;
        }

        #endregion //Constructor

        #region Properties

        private System.Collections.Specialized.HybridDictionary TabGroupInfos
        {
            get
            {
                if (this.tabGroupInfos == null)
                    this.tabGroupInfos = new System.Collections.Specialized.HybridDictionary(3);
                return this.tabGroupInfos;
            }
        }

        /// <summary>
        /// The stored point is refreshed from the manager whenever mdiClientLocationDirty is true,
        /// which is its initial state.
        /// </summary>
        private System.Drawing.Point MdiClientLocation
        {
            get
            {
                if (this.mdiClientLocationDirty)
                    this.mdiClientLocation = this.manager.MdiClientLocation;
                return this.mdiClientLocation;
            }
        }

        #endregion //Properties

        #region Methods

        #region Private Methods


        /// <summary>
        /// A set collection flag means entries may be missing or stale, so every group is rebuilt;
        /// otherwise only entries whose Dirty flag is set are recalculated. The flag is cleared
        /// before the rebuild.
        /// </summary>
        private void VerifyMetrics()
        {
            if (this.tabGroupCollectionDirty)
            {
                this.tabGroupCollectionDirty = false;
                this.ResyncTabGroupCollection();
                this.RecalculateTabGroupInfos();

                return;
            }

            foreach (MdiTabGroup tabGroup in manager.TabGroups.GetNestedTabGroups(false)) 
            {
                TabGroupInfo info = this.TabGroupInfos[tabGroup] as TabGroupInfo;
                if (info.Dirty)
                    RecalculateTabGroupInfo(tabGroup);
            }
        }

        /// <summary>
        /// A group that has no entry triggers a resync, which adds entries for all current groups
        /// as dirty, so the recalculation below then runs for that group.
        /// </summary>
        private void VerifyTabGroupMetrics(MdiTabGroup tabGroup)
        {
            if (tabGroupInfos == null || !TabGroupInfos.Contains(tabGroup))
                ResyncTabGroupCollection();

            TabGroupInfo tabGroupInfo = this.TabGroupInfos[tabGroup] as TabGroupInfo;
            if (tabGroupInfo.Dirty)
            {
                RecalculateTabGroupInfo(tabGroup);
            }
        }

        #region RecalculateTabGroupInfos/s

        private void RecalculateTabGroupInfos()
        {
            foreach (MdiTabGroup tabGroup in manager.TabGroups.GetNestedTabGroups(false)) 
            {
                RecalculateTabGroupInfo(tabGroup);
            }
        }

        /// <summary>
        /// Lays out one group inside its unclipped area by carving pieces off a working rectangle
        /// in order: optionally the splitter, then the tab strip, then optionally the splitter,
        /// leaving the form rectangle. Example for a vertical group at origin (0,0), extent 200,
        /// common extent 600, TopLeft tabs, 24-pixel tab row, 4-pixel splitter allocated last:
        /// strip (0,0,200,24), working area becomes (0,24,200,576), splitter (196,24,4,576), form
        /// (0,24,196,576).
        /// </summary>
        private void RecalculateTabGroupInfo(MdiTabGroup tabGroup)
        {
            TabGroupInfo tabGroupInfo = this.TabGroupInfos[tabGroup] as TabGroupInfo;
            bool isVerticalTabGroup = this.IsInVerticalGroup(tabGroup);
            // The common extent is the group's size across its parent's layout direction, shared
            // by all siblings.
            int commonExtent = this.manager.CalculateCommonExtent(tabGroup.Parent);

            Infragistics.Win.UltraWinTabs.TabOrientation tabOrientation = tabGroup.SettingsResolved.TabOrientation;
            bool isVerticalTabOrientation = TabGroupInfoManager.IsVerticalTabOrientation(tabOrientation);
            int tabRowHeight;

            // A group that holds child groups shows no tab strip of its own, so its row thickness
            // is zero and the strip rectangle has no depth.
            if (tabGroup.HasTabGroups)
                tabRowHeight = 0;
            else if (isVerticalTabOrientation)
            {
                // With left or right tabs the strip's thickness runs along X, so the tab area's
                // width is used instead of its height.
                tabRowHeight = tabGroup.TabManager.TabAreaSize.Width;
            }
            else
                tabRowHeight = tabGroup.TabManager.TabAreaSize.Height;

            int tabGroupExtent = tabGroup.Extent;

            // Calculate the unclipped tab group area rectangle to make calculations easier and more
            // locaized to calculating the metrics.
            // 
            System.Drawing.Point tabGroupOrigin = this.GetRelativeTabGroupOrigin(tabGroup);
            System.Drawing.Size tabGroupSize;
            if (isVerticalTabGroup)
            {
                tabGroupSize = new System.Drawing.Size(tabGroupExtent, commonExtent);
            }
            else
            {
                tabGroupSize = new System.Drawing.Size(commonExtent, tabGroupExtent);
            }
            System.Drawing.Rectangle unClippedTabGroupArea = new Rectangle(tabGroupOrigin, tabGroupSize);

            // Whether we need an area for the splitter.
            // 
            bool needsSplitter = this.NeedsSplitter(tabGroup);
            int splitterWidth = 0;
            if (needsSplitter)
            {
                splitterWidth = this.manager.SplitterWidthResolved;
            }

            System.Drawing.Rectangle splitterRect = System.Drawing.Rectangle.Empty;
            System.Drawing.Rectangle currentAvailableRect = unClippedTabGroupArea;

            bool allocateSplitterFirst = AllocateSplitterRectBeforeTabGroup(tabOrientation, isVerticalTabGroup, this.manager);
            if (isVerticalTabGroup)
            {
                if (needsSplitter && allocateSplitterFirst)
                {
                    splitterRect = this.CalcSplitterRect(splitterWidth, ref currentAvailableRect, isVerticalTabGroup);
                }

                // Width and height are passed as extent and common extent here so that
                // CalcTabGroupControlSize returns the strip spanning the working rectangle's width
                // (top or bottom tabs) or its height (left or right tabs).
                Size tabGroupControlSize = this.CalcTabGroupControlSize(
                    tabRowHeight, currentAvailableRect.Width, currentAvailableRect.Height, 
                    tabOrientation, isVerticalTabGroup);
                Rectangle tabGroupControlRect = this.CalcTabGroupControlRectangle(
                    tabOrientation, tabGroupControlSize, ref currentAvailableRect);

                if (needsSplitter && !allocateSplitterFirst)
                {
                    splitterRect = this.CalcSplitterRect(splitterWidth, ref currentAvailableRect, isVerticalTabGroup);
                }

                tabGroupInfo.FormRectangle = currentAvailableRect;
                tabGroupInfo.SplitterRectangle = splitterRect;
                tabGroupInfo.TabGroupControlRectangle = tabGroupControlRect;
                tabGroupInfo.TabGroupArea = unClippedTabGroupArea;
                tabGroupInfo.Dirty = false;
            }
            else
            {
                if (needsSplitter && allocateSplitterFirst)
                {
                    splitterRect = this.CalcSplitterRect(splitterWidth, ref currentAvailableRect, isVerticalTabGroup);
                }

                // Arguments are swapped relative to the vertical branch because a horizontal
                // group's extent runs along Y; the resulting size still spans the working
                // rectangle's width or height.
                Size tabGroupControlSize = this.CalcTabGroupControlSize(
                    tabRowHeight, currentAvailableRect.Height, currentAvailableRect.Width,
                    tabOrientation, isVerticalTabGroup);

                // Only this branch shrinks the strip by the border widths reported for the group.
                tabGroupControlSize = this.RemoveTabGroupBorder(tabGroup, tabGroupControlSize);

                Rectangle tabGroupControlRect = this.CalcTabGroupControlRectangle(
                    tabOrientation, tabGroupControlSize, ref currentAvailableRect);

                if (needsSplitter && !allocateSplitterFirst)
                {
                    splitterRect = this.CalcSplitterRect(splitterWidth, ref currentAvailableRect, isVerticalTabGroup);
                }

                tabGroupInfo.FormRectangle = currentAvailableRect;
                tabGroupInfo.SplitterRectangle = splitterRect;
                tabGroupInfo.TabGroupControlRectangle = tabGroupControlRect;
                tabGroupInfo.TabGroupArea = unClippedTabGroupArea;
                tabGroupInfo.Dirty = false;
            }
        }

        /// <summary>
        /// When splitter first is chosen, the splitter spans the group's full edge and the tab
        /// strip is fitted into what remains. Otherwise the strip spans the full group and the
        /// splitter only covers the remainder. Any nesting forces splitter first. Without nesting,
        /// vertical tabs put the splitter first in vertical groups, and horizontal tabs put it
        /// first in horizontal groups.
        /// </summary>
        private static bool AllocateSplitterRectBeforeTabGroup(Infragistics.Win.UltraWinTabs.TabOrientation tabOrientation,
            bool isVerticalGroup, UltraTabbedMdiManager manager)
        {
            if (manager.AllowNestedTabGroupsResolved || manager.HasNestedTabGroups)
                return true;

            switch (tabOrientation)
            {
                case Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop:
                case Infragistics.Win.UltraWinTabs.TabOrientation.LeftBottom:
                case Infragistics.Win.UltraWinTabs.TabOrientation.RightTop:
                case Infragistics.Win.UltraWinTabs.TabOrientation.RightBottom:
                    return isVerticalGroup;
                case Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft:
                case Infragistics.Win.UltraWinTabs.TabOrientation.TopRight:
                case Infragistics.Win.UltraWinTabs.TabOrientation.BottomLeft:
                case Infragistics.Win.UltraWinTabs.TabOrientation.BottomRight:
                    return false == isVerticalGroup;
            }
            // Orientations not listed above fall back to the same rule as the horizontal tab
            // cases.
            return false == isVerticalGroup;
        }

        /// <summary>
        /// Walks from the group up through its parents, adding at each level the extents of the
        /// siblings that precede it along that level's direction. Example: third in a vertical
        /// collection after siblings of extent 150 and 200 gives X += 350; if its parent follows
        /// one group of extent 300 in a horizontal collection, Y += 300, giving (350,300).
        /// </summary>
        private Point GetRelativeTabGroupOrigin(MdiTabGroup tabGroup)
        {
            Point groupOrigin = Point.Empty;
            MdiTabGroup currentGroup = tabGroup;
            do
            {
                bool isVerticalGroup = IsInVerticalGroup(currentGroup);
                foreach (MdiTabGroup group in currentGroup.ParentCollection)
                {
                    // Break out when we encounter the group
                    if (group == currentGroup)
                        break;

                    // A vertical parent orientation lays groups side by side, so preceding extents
                    // push the origin right; otherwise they push it down.
                    if (isVerticalGroup)
                        groupOrigin.X += group.Extent;
                    else
                        groupOrigin.Y += group.Extent;
                }
                currentGroup = currentGroup.Parent;
            }
            while (currentGroup != null);

            return groupOrigin;
        }

        /// <summary>
        /// Turns an origin relative to the MDI client into one in the manager's coordinates by
        /// adding the client location.
        /// </summary>
        private Point GetActualTabGroupOrigin(Point relativeOrigin)
        {
            Point origin = MdiClientLocation;
            origin.Offset(relativeOrigin.X, relativeOrigin.Y);
            return origin;
        }

        /// <summary>
        /// Left and right tabs produce a strip that is tabRowHeight wide; top and bottom tabs
        /// produce one that is tabRowHeight tall. Which extent parameter supplies the length
        /// depends on the group direction, matching how RecalculateTabGroupInfo passes them.
        /// </summary>
        private Size CalcTabGroupControlSize(int tabRowHeight, int tabGroupExtent, int commonExtent,
            Infragistics.Win.UltraWinTabs.TabOrientation tabOrientation, bool isVerticalTabGroup)
        {
            switch (tabOrientation)
            {
                case Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop:
                case Infragistics.Win.UltraWinTabs.TabOrientation.LeftBottom:
                case Infragistics.Win.UltraWinTabs.TabOrientation.RightTop:
                case Infragistics.Win.UltraWinTabs.TabOrientation.RightBottom:
                    if (isVerticalTabGroup)
                        return new Size(tabRowHeight, commonExtent);
                    return new Size(tabRowHeight, tabGroupExtent);
                default:
                    if (isVerticalTabGroup)
                        return new Size(tabGroupExtent, tabRowHeight);
                    return new Size(commonExtent, tabRowHeight);
            }
        }

        /// <summary>
        /// Places the strip against the edge named by the tab orientation and shrinks the ref area
        /// by the strip's thickness. Top and left tabs also move the area's origin past the strip.
        /// Right and bottom tabs only reduce its size, since the strip sits at the far edge. Bottom
        /// orientations fall to the default case.
        /// </summary>
        private Rectangle CalcTabGroupControlRectangle(Infragistics.Win.UltraWinTabs.TabOrientation tabOrientation,
            Size tabGroupControlSize, ref Rectangle tabGroupArea)
        {
            Rectangle baseTabGroupArea = tabGroupArea;
            switch (tabOrientation)
            {
                case Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft:
                case Infragistics.Win.UltraWinTabs.TabOrientation.TopRight:
                    tabGroupArea.Y += tabGroupControlSize.Height;
                    tabGroupArea.Height -= tabGroupControlSize.Height;
                    return new Rectangle(baseTabGroupArea.Left, baseTabGroupArea.Top,
                        baseTabGroupArea.Width, tabGroupControlSize.Height);
                case Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop:
                case Infragistics.Win.UltraWinTabs.TabOrientation.LeftBottom:
                    tabGroupArea.X += tabGroupControlSize.Width;
                    tabGroupArea.Width -= tabGroupControlSize.Width;
                    return new Rectangle(baseTabGroupArea.Left, baseTabGroupArea.Top,
                        tabGroupControlSize.Width, baseTabGroupArea.Height);
                case Infragistics.Win.UltraWinTabs.TabOrientation.RightTop:
                case Infragistics.Win.UltraWinTabs.TabOrientation.RightBottom:
                    tabGroupArea.Width -= tabGroupControlSize.Width;
                    return new Rectangle(baseTabGroupArea.Right - tabGroupControlSize.Width, baseTabGroupArea.Top,
                        tabGroupControlSize.Width, baseTabGroupArea.Height);
                default:
                    tabGroupArea.Height -= tabGroupControlSize.Height;
                    return new Rectangle(baseTabGroupArea.Left, baseTabGroupArea.Bottom - tabGroupControlSize.Height,
                        baseTabGroupArea.Width, tabGroupControlSize.Height);
            }
        }

        /// <summary>
        /// The splitter is always taken from the right edge of a vertical group or the bottom edge
        /// of a horizontal one, and the ref area shrinks by its width. A zero splitter width or an
        /// already collapsed area returns an empty rectangle and leaves the area unchanged.
        /// </summary>
        private Rectangle CalcSplitterRect(int splitterWidth, ref Rectangle tabGroupArea, bool isVerticalTabGroup)
        {
            if (splitterWidth == 0)
                return System.Drawing.Rectangle.Empty;

            Rectangle baseTabGroupArea = tabGroupArea;
            if (isVerticalTabGroup)
            {
                if (tabGroupArea.Width == 0)
                    return System.Drawing.Rectangle.Empty;

                tabGroupArea.Width -= splitterWidth;
                return new Rectangle(baseTabGroupArea.Right - splitterWidth, baseTabGroupArea.Top,
                    splitterWidth, baseTabGroupArea.Height);
            }
            else
            {
                if (tabGroupArea.Height == 0)
                    return System.Drawing.Rectangle.Empty;

                tabGroupArea.Height -= splitterWidth;
                return new Rectangle(baseTabGroupArea.Left, baseTabGroupArea.Bottom - splitterWidth,
                    baseTabGroupArea.Width, splitterWidth);
            }
        }

        #endregion //RecalculateTabGroupInfo/s

        /// <summary>
        /// A null group stands for the top level, so the manager's own orientation decides.
        /// </summary>
        private bool IsInVerticalGroup(MdiTabGroup tabGroup)
        {
            Orientation parentOrientation = tabGroup == null ? this.manager.Orientation : tabGroup.ParentOrientation;
            return parentOrientation == Orientation.Vertical;
        }

        internal void DirtyMdiClientLocation()
        {
            this.mdiClientLocationDirty = true;
        }

        /// <summary>
        /// A change of extent can move every group's origin, so all entries are invalidated rather
        /// than one.
        /// </summary>
        internal void DirtyTabGroupExtent()
        {
            this.DirtyAllTabGroups();
        }

        /// <summary>
        /// Also sets the collection flag, so VerifyMetrics resyncs entries before recalculating;
        /// reading the property creates an empty dictionary if none exists.
        /// </summary>
        internal void DirtyAllTabGroups()
        {
            this.tabGroupCollectionDirty = true;
            foreach (TabGroupInfo info in this.TabGroupInfos.Values)
                info.Dirty = true;
        }

        /// <summary>
        /// A group without an entry means the collection is out of step, so everything is
        /// invalidated. Otherwise the group and, recursively, every descendant is marked, because
        /// child layouts sit inside the parent's area.
        /// </summary>
        internal void DirtyTabGroup(MdiTabGroup tabGroup)
        {
            // If we haven't been initialized, bail-out now.
            if (tabGroupInfos == null)
                return;

            if (!tabGroupInfos.Contains(tabGroup))
            {
                this.DirtyAllTabGroups();
                return;
            }

            TabGroupInfo tabGroupInfo = this.TabGroupInfos[tabGroup] as TabGroupInfo;
            tabGroupInfo.Dirty = true;

            if (tabGroup.HasTabGroups)
            {
                foreach (MdiTabGroup childTabGroup in tabGroup.TabGroups)
                    DirtyTabGroup(childTabGroup);
            }
        }

        /// <summary>
        /// Uses the parent's common extent as the second dimension.
        /// </summary>
        internal System.Drawing.Size CalcMaxAvailableTabGroupSize(MdiTabGroup tabGroup)
        {
            return this.CalcMaxAvailableTabGroupSize(tabGroup, this.manager.CalculateCommonExtent(tabGroup.Parent));
        }

        /// <summary>
        /// Gives the space a group offers before its tab strip is placed. Its extent and the common
        /// extent form the size; the splitter width is removed only when the splitter is allocated
        /// first, clamped at zero. Then the border widths are removed. Example: vertical group,
        /// extent 200, splitter 4 allocated first, width becomes 196.
        /// </summary>
        internal System.Drawing.Size CalcMaxAvailableTabGroupSize(MdiTabGroup tabGroup, int commonExtent)
        {
            int groupExtent = tabGroup.Extent;
            Infragistics.Win.UltraWinTabs.TabOrientation tabOrientation = tabGroup.SettingsResolved.TabOrientation;
            bool isVerticalGroup = this.IsInVerticalGroup(tabGroup);

            Size tabGroupSize;
            if (isVerticalGroup)
            {
                tabGroupSize = new Size(groupExtent, commonExtent);
            }
            else
            {
                tabGroupSize = new Size(commonExtent, groupExtent);
            }

            if (this.NeedsSplitter(tabGroup) &&
                AllocateSplitterRectBeforeTabGroup(tabOrientation, isVerticalGroup, this.manager))
            {
                int splitterWidth = this.manager.SplitterWidthResolved;
                if (isVerticalGroup)
                    tabGroupSize.Width = Math.Max(0, tabGroupSize.Width - splitterWidth);
                else
                    tabGroupSize.Height = Math.Max(0, tabGroupSize.Height - splitterWidth);
            }

            // We need to remove any borders that the tab group might be displaying.
            //
            tabGroupSize = this.RemoveTabGroupBorder( tabGroup, tabGroupSize );

            return tabGroupSize;
        }

        /// <summary>
        /// Border widths come from the group's border sides with the fixed raised-soft style, and
        /// are subtracted from both dimensions.
        /// </summary>
        private Size RemoveTabGroupBorder( MdiTabGroup tabGroup, Size tabGroupSize )
        {
            Border3DSide borderSide = this.GetTabGroupBorderSide( tabGroup );
            UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(
                TabGroupControlBorderStyle, borderSide );
            tabGroupSize.Width -= borderWidths.Left + borderWidths.Right;
            tabGroupSize.Height -= borderWidths.Top + borderWidths.Bottom;
            return tabGroupSize;
        }

        /// <summary>
        /// The last group in its parent collection gets no splitter, since nothing follows it to
        /// resize against. A zero splitter width, no groups at all, or a maximized group shown
        /// alone also mean no splitter.
        /// </summary>
        internal bool NeedsSplitter( MdiTabGroup tabGroup )
        {
            if ( this.manager.SplitterWidthResolved == 0 )
                return false;
            if ( !this.manager.HasTabGroups )
                return false;
            if ( null != this.manager.MaximizedTabGroup && this.manager.MaximizedTabGroupDisplayStyle == MaximizedMdiTabGroupDisplayStyle.ShowMaximizedGroupOnly )
                return false;
            if ( ( tabGroup.ParentCollection[ tabGroup.ParentCollection.Count - 1 ] ) == tabGroup )
                return false;

            return true;
        }

        /// <summary>
        /// The stored rectangle is relative, so it is shifted by the MDI client location before
        /// being returned.
        /// </summary>
        internal Rectangle GetTabGroupControlRectangle(MdiTabGroup tabGroup)
        {
            this.VerifyTabGroupMetrics( tabGroup );
            TabGroupInfo tabGroupInfo = this.TabGroupInfos[ tabGroup ] as TabGroupInfo;
            Rectangle tabGroupControlRect = tabGroupInfo.TabGroupControlRectangle;
            tabGroupControlRect.Offset( this.MdiClientLocation );
            return tabGroupControlRect;
        }

        internal Rectangle GetSplitterControlRectangle(MdiTabGroup tabGroup)
        {
            this.VerifyTabGroupMetrics(tabGroup);
            TabGroupInfo tabGroupInfo = this.TabGroupInfos[ tabGroup ] as TabGroupInfo;
            Rectangle splitterRect = tabGroupInfo.SplitterRectangle;
            splitterRect.Offset( this.MdiClientLocation );
            return splitterRect;
        }

        /// <summary>
        /// Unlike the other getters, this returns the form rectangle relative to the MDI client;
        /// GetTabGroupFormRect adds the offset.
        /// </summary>
        internal Rectangle GetFormPosition(MdiTabGroup tabGroup)
        {
            this.VerifyTabGroupMetrics(tabGroup);
            TabGroupInfo tabGroupInfo = this.TabGroupInfos[ tabGroup ] as TabGroupInfo;
            return tabGroupInfo.FormRectangle;
        }
        
        /// <summary>
        /// Left and right tab positions stack tabs along Y and count as vertical; all others count
        /// as horizontal.
        /// </summary>
        internal static bool IsVerticalTabOrientation(Infragistics.Win.UltraWinTabs.TabOrientation tabOrientation)
        {
            switch (tabOrientation)
            {
                case Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop:
                case Infragistics.Win.UltraWinTabs.TabOrientation.LeftBottom:
                case Infragistics.Win.UltraWinTabs.TabOrientation.RightTop:
                case Infragistics.Win.UltraWinTabs.TabOrientation.RightBottom:
                    return true;
                default:
                    return false;
            }
        }

        internal Rectangle GetTabGroupArea(MdiTabGroup tabGroup)
        {
            this.VerifyTabGroupMetrics(tabGroup);
            TabGroupInfo tabGroupInfo = this.TabGroupInfos[tabGroup] as TabGroupInfo;
            Rectangle tabGroupArea = tabGroupInfo.TabGroupArea;
            tabGroupArea.Offset(this.MdiClientLocation);
            return tabGroupArea;
        }

        /// <summary>
        /// A group draws a single border toward its next sibling only when no splitter is allocated
        /// before it, no group is maximized, and it is not last in its collection. A vertical group
        /// with top or bottom tabs gets a right border; a horizontal group with left or right tabs
        /// gets a bottom border. All other combinations get none.
        /// </summary>
        internal Border3DSide GetTabGroupBorderSide( MdiTabGroup tabGroup )
        {
            if ( null == tabGroup )
                return NoBorderSides;

            Infragistics.Win.UltraWinTabs.TabOrientation tabOrientation = tabGroup.SettingsResolved.TabOrientation;
            bool isVerticalGroup = this.IsInVerticalGroup(tabGroup);

            if ( this.NeedsSplitter( tabGroup) && AllocateSplitterRectBeforeTabGroup(
                tabOrientation, isVerticalGroup, this.manager ) )
            {
                return NoBorderSides;
            }

            if ( this.manager.IsActiveTabGroupMaximized )
                return NoBorderSides;
            if ( null == tabGroup.ParentCollection || 0 == tabGroup.ParentCollection.Count
                || tabGroup.ParentCollection[ tabGroup.ParentCollection.Count - 1 ] == tabGroup )
                return NoBorderSides;
            bool isVerticalTabOrientation = IsVerticalTabOrientation(tabOrientation);

            if ( isVerticalGroup && !isVerticalTabOrientation )
                return Border3DSide.Right;
            else if ( !isVerticalGroup && isVerticalTabOrientation )
                return Border3DSide.Bottom;

            return NoBorderSides;
        }

        /// <summary>
        /// When the splitter follows the tab strip, it lies beside the form area and is joined to
        /// it so that dropping on the splitter targets this group. When the splitter is allocated
        /// first, the form rectangle alone is used. A collapsed form area falls back to the
        /// splitter alone.
        /// </summary>
        internal Rectangle GetTabGroupDropRect(MdiTabGroup tabGroup)
        {
            Rectangle formRect = this.GetFormPosition( tabGroup );
            formRect.Offset( this.MdiClientLocation );

            if ( ! this.NeedsSplitter( tabGroup ) )
                return formRect;

            if ( formRect.IsEmpty )
                return this.GetSplitterControlRectangle( tabGroup );

            if ( AllocateSplitterRectBeforeTabGroup(tabGroup.SettingsResolved.TabOrientation, this.IsInVerticalGroup(tabGroup), this.manager) )
                return formRect;

            return Rectangle.Union( formRect, this.GetSplitterControlRectangle( tabGroup ) );
        }

        internal Rectangle GetTabGroupFormRect(MdiTabGroup tabGroup)
        {
            Rectangle formRect = this.GetFormPosition( tabGroup );
            formRect.Offset(this.MdiClientLocation);
            return formRect;
        }

        internal void RemoveUnusedTabGroups( )
        {
            this.ResyncTabGroupCollection( );
        }

        #region ResyncTabGroupCollection
        
        /// <summary>
        /// Returns false without changes when every current group already has an entry. Otherwise
        /// existing TabGroupInfo objects are reused in enumeration order and marked dirty, new ones
        /// are created for any extra groups, and surplus old ones are dropped. Reuse is by
        /// position, not by group, so reused entries carry no valid layout until recalculated.
        /// </summary>
        private bool ResyncTabGroupCollection()
        {
            if ( !this.IsResyncNeeded() )
                return false;

            TabGroupInfo[] infos = null;
            if ( null != tabGroupInfos && tabGroupInfos.Count > 0 )
            {
                infos = new TabGroupInfo[ this.TabGroupInfos.Count ];
                this.TabGroupInfos.Values.CopyTo( infos, 0 );
                this.TabGroupInfos.Clear();
            }

            int groupIndex = 0;
            foreach ( MdiTabGroup tabGroup in manager.TabGroups.GetNestedTabGroups( false ) )
            {
                TabGroupInfo info = null;
                if ( null != infos && groupIndex < infos.Length )
                {
                    info = infos[groupIndex];
                    info.Dirty = true;
                    groupIndex++;
                }
                else
                {
                    info = new TabGroupInfo();
                }
                this.TabGroupInfos.Add( tabGroup, info );
            }

            return true;
        }

        /// <summary>
        /// A mismatch between the entry count and the manager's group count forces a resync. So
        /// does any group from the nested enumeration that lacks an entry; zero groups and no
        /// dictionary both count as zero.
        /// </summary>
        private bool IsResyncNeeded()
        {
            int count = null == tabGroupInfos ? 0 : tabGroupInfos.Count;
            int numberOfGroups = this.manager.HasTabGroups ? this.manager.TabGroups.Count : 0;
            if ( numberOfGroups != count )
                return true;

            foreach ( MdiTabGroup tabGroup in manager.TabGroups.GetNestedTabGroups( false ) ) 
            {
                if ( !this.TabGroupInfos.Contains( tabGroup ) )
                    return true;
            }

            return false;
        }

        #endregion // ResyncTabGroupCollection

        #endregion // Private Methods

        #endregion // Methods
    }

    /// <summary>
    /// Layout record for one group; its rectangles are relative to the MDI client origin and are
    /// written together by RecalculateTabGroupInfo.
    /// </summary>
    internal class TabGroupInfo
    {
        /// <summary>
        /// Starts true, so a newly created entry is computed on first query.
        /// </summary>
        private bool dirty = true;
        private System.Drawing.Rectangle tabGroupArea = System.Drawing.Rectangle.Empty;
        private System.Drawing.Rectangle tabGroupControlRect = System.Drawing.Rectangle.Empty;
        private System.Drawing.Rectangle splitterRect = System.Drawing.Rectangle.Empty;
        private System.Drawing.Rectangle formRect = System.Drawing.Rectangle.Empty;

        internal TabGroupInfo()
        {
        }

        /// <summary>
        /// Full unclipped area of the group, before the splitter and tab strip are carved out.
        /// </summary>
        internal Rectangle TabGroupArea
        {
            get { return this.tabGroupArea; }
            set { this.tabGroupArea = value; }
        }

        internal System.Drawing.Rectangle TabGroupControlRectangle
        {
            get { return this.tabGroupControlRect; }
            set { this.tabGroupControlRect = value; }
        }

        internal Rectangle SplitterRectangle
        {
            get { return this.splitterRect; }
            set { this.splitterRect = value; }
        }

        /// <summary>
        /// What remains of the group area after the tab strip and splitter are removed.
        /// </summary>
        internal Rectangle FormRectangle
        {
            get { return this.formRect; }
            set { this.formRect = value; }
        }

        internal bool Dirty
        {
            get { return this.dirty; }
            set { this.dirty = value; }
        }
    }
}
