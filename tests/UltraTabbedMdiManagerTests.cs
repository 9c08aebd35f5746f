using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabs;
using Xunit;

namespace Infragistics.Win.UltraWinTabbedMdi.Tests
{
	public class UltraTabbedMdiManagerTests
	{
		[Fact]
		public void StartShowsEveryMdiChildAsATabOfTheFirstGroup()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two" ) )
			{
				MdiTabGroup tabGroup = mdi.Manager.TabGroups[ 0 ];
				Assert.Equal( 2, tabGroup.Tabs.Count );
				Assert.Same( mdi.Parent.MdiChildren[ 0 ], tabGroup.Tabs[ 0 ].Form );
				Assert.Same( mdi.Parent.MdiChildren[ 1 ], tabGroup.Tabs[ 1 ].Form );
				// The child shown last is the active tab.
				Assert.Same( tabGroup.Tabs[ 1 ], mdi.Manager.ActiveTab );
			}
		}

		[Fact]
		public void LayoutPlacesStripsSplittersAndFormsAtTheRectanglesOfTheTabGroupManager()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two" ) )
			{
				Assert.NotNull( mdi.Tab( "Two" ).MoveToNewGroup( Orientation.Vertical ) );
				TestMdi.Pump();

				MdiTabGroupsCollection tabGroups = mdi.Manager.TabGroups;
				TabGroupInfoManager layout = mdi.Manager.TabGroupManager;
				Size client = mdi.MdiClient.ClientSize;
				// The root extents together cover the client width, splitters included.
				Assert.Equal( client.Width, tabGroups[ 0 ].Extent + tabGroups[ 1 ].Extent );

				foreach ( MdiTabGroup tabGroup in tabGroups )
				{
					Assert.Equal( layout.GetTabGroupControlRectangle( tabGroup ), tabGroup.TabGroupControl.Bounds );
					Assert.Equal( layout.GetFormPosition( tabGroup ), tabGroup.Tabs[ 0 ].Form.Bounds );
					// The strip is only as tall as its tab area.
					Assert.Equal( tabGroup.TabManager.TabAreaSize.Height, tabGroup.TabGroupControl.Height );
				}

				SplitterBarControl splitter = tabGroups[ 0 ].SplitterControl;
				Assert.Equal( layout.GetSplitterControlRectangle( tabGroups[ 0 ] ), splitter.Bounds );
				Assert.Equal( Orientation.Vertical, splitter.Orientation );
				// Only a group with a sibling after it has a splitter.
				Assert.Null( tabGroups[ 1 ].SplitterControl );

				// The layout follows the MDI client: the extents scale to its new width.
				mdi.Parent.Width += 200;
				TestMdi.Pump();
				Assert.Equal( mdi.MdiClient.ClientSize.Width, tabGroups[ 0 ].Extent + tabGroups[ 1 ].Extent );
				Assert.Equal( layout.GetFormPosition( tabGroups[ 1 ] ), tabGroups[ 1 ].Tabs[ 0 ].Form.Bounds );
			}
		}

		[Fact]
		public void TabOrientationPutsTheStripOnItsSideAndTheFormBesideIt()
		{
			using ( TestMdi mdi = new TestMdi( "One" ) )
			{
				MdiTabGroup tabGroup = mdi.Manager.TabGroups[ 0 ];
				Form form = tabGroup.Tabs[ 0 ].Form;
				// The strip is placed in parent coordinates, while form bounds are relative to the
				// MDI client.
				Rectangle client = new Rectangle( mdi.Manager.MdiClientLocation, mdi.MdiClient.ClientSize );

				tabGroup.Settings.TabOrientation = TabOrientation.LeftTop;
				MdiTabGroupControl strip = tabGroup.TabGroupControl;
				// With tabs on the side, the tab row's thickness is the tab area's width. With a
				// row of 24 and a client 784 wide, the form gets x 24 and width 760.
				int rowHeight = tabGroup.TabManager.TabAreaSize.Width;
				Assert.Equal( new Rectangle( client.Left, client.Top, rowHeight, client.Height ), strip.Bounds );
				Assert.Equal( new Rectangle( rowHeight, 0, client.Width - rowHeight, client.Height ), form.Bounds );

				tabGroup.Settings.TabOrientation = TabOrientation.RightTop;
				Assert.Equal( new Rectangle( client.Right - rowHeight, client.Top, rowHeight, client.Height ), strip.Bounds );
				Assert.Equal( new Rectangle( 0, 0, client.Width - rowHeight, client.Height ), form.Bounds );

				tabGroup.Settings.TabOrientation = TabOrientation.BottomLeft;
				// With tabs at the bottom, the thickness is the tab area's height again.
				rowHeight = tabGroup.TabManager.TabAreaSize.Height;
				Assert.Equal( new Rectangle( client.Left, client.Bottom - rowHeight, client.Width, rowHeight ), strip.Bounds );
				Assert.Equal( new Rectangle( 0, 0, client.Width, client.Height - rowHeight ), form.Bounds );
			}
		}

		[Fact]
		public void NewGroupsLieAlongTheParentOrNestAcrossItOnlyWhenAllowed()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two", "Three" ) )
			{
				UltraTabbedMdiManager manager = mdi.Manager;

				// The first split sets the manager's orientation.
				Assert.NotNull( mdi.Tab( "Three" ).MoveToNewGroup( Orientation.Horizontal ) );
				Assert.Equal( Orientation.Horizontal, manager.Orientation );

				// Across the parent orientation: only with nested tab groups, and never the last tab of a group.
				Assert.Null( mdi.Tab( "Two" ).MoveToNewGroup( Orientation.Vertical ) );
				Assert.Null( mdi.Tab( "Three" ).MoveToNewGroup( Orientation.Horizontal ) );
				manager.AllowNestedTabGroups = DefaultableBoolean.True;
				// Two's group becomes the container for both the new nested group and the nested
				// group that holds One.
				MdiTabGroup container = mdi.Tab( "Two" ).TabGroup;
				MdiTabGroup nested = mdi.Tab( "Two" ).MoveToNewGroup( Orientation.Vertical );
				TestMdi.Pump();

				Assert.Same( container, nested.Parent );
				Assert.Equal( 2, container.TabGroups.Count );
				// A container holds only groups, so it has no strip of its own.
				Assert.False( container.HasTabs );
				Assert.Null( container.TabGroupControl );
				Assert.Same( mdi.Tab( "One" ).TabGroup, container.TabGroups[ 0 ] );
				Assert.Equal( Orientation.Vertical, nested.ParentOrientation );

				// The nested groups lie side by side in the container's area, less its splitter.
				Rectangle one = mdi.Tab( "One" ).Form.Bounds;
				Rectangle two = mdi.Tab( "Two" ).Form.Bounds;
				Assert.Equal( one.Top, two.Top );
				// A nested group's extent includes the splitter after it.
				Assert.Equal( mdi.Tab( "One" ).TabGroup.Extent, one.Width + manager.SplitterWidthResolved );
				Assert.Equal( manager.CalculateCommonExtent( null ), container.TabGroups[ 0 ].Extent + container.TabGroups[ 1 ].Extent );
				Assert.True( manager.HasNestedTabGroups );
			}
		}

		[Fact]
		public void MaximizedTabGroupTakesTheExtentOfItsSiblings()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two" ) )
			{
				UltraTabbedMdiManager manager = mdi.Manager;
				mdi.Tab( "Two" ).MoveToNewGroup( Orientation.Vertical );
				MdiTabGroup first = manager.TabGroups[ 0 ];
				MdiTabGroup second = manager.TabGroups[ 1 ];
				int width = mdi.MdiClient.ClientSize.Width;

				manager.MaximizedTabGroup = first;
				// With the default display style, the maximized group takes the whole width and
				// its sibling drops to zero with no splitter.
				Assert.Equal( width, first.Extent );
				Assert.Equal( 0, second.Extent );
				Assert.Equal( width, first.TabGroupControl.Width );
				Assert.False( second.TabGroupControl.Visible );
				Assert.Null( first.SplitterControl );

				manager.MaximizedTabGroupDisplayStyle = MaximizedMdiTabGroupDisplayStyle.ShowAllGroups;
				// When all groups are shown, each sibling keeps the minimum extent and the
				// maximized group takes the rest.
				Assert.Equal( manager.MinimumTabGroupExtent, second.Extent );
				Assert.Equal( width - manager.MinimumTabGroupExtent, first.Extent );
				Assert.True( second.TabGroupControl.Visible );
				Assert.NotNull( first.SplitterControl );

				manager.MaximizedTabGroup = null;
				Assert.Equal( width, first.Extent + second.Extent );
				// Restoring gives the sibling back more than the minimum.
				Assert.True( second.Extent > manager.MinimumTabGroupExtent );

				// Groups nested side by side in the other root group are hidden with it, and come back where they were.
				manager.MaximizedTabGroupDisplayStyle = MaximizedMdiTabGroupDisplayStyle.ShowMaximizedGroupOnly;
				manager.AllowNestedTabGroups = DefaultableBoolean.True;
				// One is activated so that the new child joins One's group, and splitting that
				// group nests inside the first root.
				mdi.Tab( "One" ).Activate();
				mdi.AddChild( "Three" );
				mdi.Tab( "Three" ).MoveToNewGroup( Orientation.Horizontal );
				manager.Orientation = Orientation.Horizontal;
				MdiTabGroup nestedOne = mdi.Tab( "One" ).TabGroup;
				MdiTabGroup nestedThree = mdi.Tab( "Three" ).TabGroup;
				Rectangle nestedBounds = nestedThree.TabGroupControl.Bounds;
				Assert.True( nestedOne.TabGroupControl.Visible && nestedThree.TabGroupControl.Visible );

				manager.MaximizedTabGroup = second;
				Assert.False( nestedOne.TabGroupControl.Visible );
				Assert.False( nestedThree.TabGroupControl.Visible );
				// Hiding a group leaves its tab active.
				Assert.Same( mdi.Tab( "Three" ), manager.ActiveTab );
				// The maximized group's form lies in front of the hidden one, since a lower child
				// index is nearer the front.
				Assert.True( mdi.MdiClient.Controls.GetChildIndex( mdi.Tab( "Two" ).Form ) < mdi.MdiClient.Controls.GetChildIndex( mdi.Tab( "Three" ).Form ) );

				manager.MaximizedTabGroup = null;
				Assert.True( nestedOne.TabGroupControl.Visible && nestedThree.TabGroupControl.Visible );
				// Restored groups come back at exactly the bounds they had.
				Assert.Equal( nestedBounds, nestedThree.TabGroupControl.Bounds );
			}
		}

		[Fact]
		public void ClosingTheLastFormOfAGroupRemovesItAndItsNeighbourFillsTheSpace()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two", "Three" ) )
			{
				UltraTabbedMdiManager manager = mdi.Manager;
				manager.AllowNestedTabGroups = DefaultableBoolean.True;
				mdi.Tab( "Two" ).MoveToNewGroup( Orientation.Vertical );
				mdi.Tab( "Three" ).MoveToNewGroup( Orientation.Horizontal );
				MdiTabGroup container = manager.TabGroups[ 0 ];
				Assert.True( container.HasTabGroups );

				// The nested group of One goes: its container takes One back and fills its own space again.
				MdiTabGroup nestedOne = mdi.Tab( "One" ).TabGroup;
				mdi.Tab( "One" ).Form.Close();
				TestMdi.Pump();
				// The nested group left empty is disposed, not kept.
				Assert.True( nestedOne.Disposed );
				Assert.False( container.HasTabGroups );
				Assert.Same( container, mdi.Tab( "Three" ).TabGroup );
				Assert.Equal( manager.TabGroupManager.GetFormPosition( container ), mdi.Tab( "Three" ).Form.Bounds );

				// A root group goes: the other root takes the whole width and no splitter is left.
				mdi.Tab( "Two" ).Form.Close();
				TestMdi.Pump();
				Assert.Single( manager.TabGroups );
				Assert.Equal( mdi.MdiClient.ClientSize.Width, container.Extent );
				Assert.Equal( mdi.MdiClient.ClientSize.Width, container.TabGroupControl.Width );
				// Once it has no sibling after it, the remaining root loses its splitter.
				Assert.Null( container.SplitterControl );
				Assert.Same( mdi.Tab( "Three" ), manager.ActiveTab );
			}
		}

		[Fact]
		public void StripClicksActivateTabsAndTheCloseButtonClosesTheSelectedForm()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two", "Three" ) )
			{
				mdi.Tab( "Three" ).MoveToNewGroup( Orientation.Vertical );
				TestMdi.Pump();
				MdiTabGroup first = mdi.Manager.TabGroups[ 0 ];
				MdiTabGroupControl firstStrip = first.TabGroupControl;
				MdiTabGroupControl secondStrip = mdi.Manager.TabGroups[ 1 ].TabGroupControl;

				// A tab activates its form; the empty strip of an inactive group activates its selected tab.
				Click( firstStrip, 5 );
				Assert.Same( mdi.Tab( "One" ), mdi.Manager.ActiveTab );
				Assert.Same( mdi.Tab( "One" ), first.SelectedTab );
				Click( secondStrip, secondStrip.Width / 2 );
				Assert.Same( mdi.Tab( "Three" ), mdi.Manager.ActiveTab );

				// The close button at the end of the strip closes the group's selected form.
				Click( firstStrip, firstStrip.ClientSize.Width - 2 - firstStrip.Height / 2 );
				Assert.Null( mdi.Tab( "One" ) );
				// After the close, the next tab becomes selected.
				Assert.Same( mdi.Tab( "Two" ), first.SelectedTab );
			}
		}

		[Fact]
		public void ContextMenuOffersOnlyTheNewGroupsThatCanBeMade()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two" ) )
			{
				UltraTabbedMdiManager manager = mdi.Manager;
				ContextMenu menu = manager.TabContextMenu;
				// The tests below reach these items by index, with the separator at 1.
				Assert.Equal( new[] { "&Close", "-", "New Hori&zontal Tab Group", "New &Vertical Tab Group" },
					new[] { menu.MenuItems[ 0 ].Text, menu.MenuItems[ 1 ].Text, menu.MenuItems[ 2 ].Text, menu.MenuItems[ 3 ].Text } );

				MdiTabGroupControl strip = manager.TabGroups[ 0 ].TabGroupControl;
				// With two tabs in one group, both new-group items are enabled.
				Assert.Equal( new[] { true, true, true }, RightClick( strip ) );

				// New Vertical Tab Group moves the selected tab.
				menu.MenuItems[ 3 ].PerformClick();
				TestMdi.Pump();
				Assert.Equal( 2, manager.TabGroups.Count );
				Assert.Same( mdi.Tab( "Two" ), manager.TabGroups[ 1 ].SelectedTab );

				// A group of one tab offers no new group; nesting across the roots is not allowed.
				Assert.Equal( new[] { true, false, false }, RightClick( manager.TabGroups[ 1 ].TabGroupControl ) );

				// Close closes the selected form of the right-clicked group.
				menu.MenuItems[ 0 ].PerformClick();
				TestMdi.Pump();
				Assert.Null( mdi.Tab( "Two" ) );
			}
		}

		[Fact]
		public void MnemonicActivatesTheMatchingTabOfTheGroupWhenMnemonicsAreUsed()
		{
			using ( TestMdi mdi = new TestMdi( "&Alpha", "&Delta", "&Beta" ) )
			{
				MdiTabGroupControl strip = mdi.Manager.TabGroups[ 0 ].TabGroupControl;
				// The lower-case key still matches the capital letter after the ampersand.
				Assert.True( (bool)TestMdi.Call( strip, "ProcessMnemonic", 'd' ) );
				TestMdi.Pump();
				Assert.Same( mdi.Tab( "&Delta" ), mdi.Manager.ActiveTab );
				// An unmatched key returns false, so it is not consumed.
				Assert.False( (bool)TestMdi.Call( strip, "ProcessMnemonic", 'x' ) );

				mdi.Manager.UseMnemonics = false;
				Assert.False( (bool)TestMdi.Call( strip, "ProcessMnemonic", 'a' ) );
				Assert.Same( mdi.Tab( "&Delta" ), mdi.Manager.ActiveTab );
			}
		}

		private static void Click( MdiTabGroupControl strip, int x )
		{
			// Half the strip's height keeps the click inside the tab row.
			TestMdi.Call( strip, "OnMouseDown", new MouseEventArgs( MouseButtons.Left, 1, x, strip.Height / 2, 0 ) );
			TestMdi.Call( strip, "OnMouseUp", new MouseEventArgs( MouseButtons.Left, 1, x, strip.Height / 2, 0 ) );
			TestMdi.Pump();
		}

		// Right-clicks the strip. The menu shows modally: a call posted from another thread reads the enabled items and hides it.
		private static bool[] RightClick( MdiTabGroupControl strip )
		{
			ContextMenu menu = strip.TabGroup.Manager.TabContextMenu;
			bool[] enabled = null;
			ThreadPool.QueueUserWorkItem( delegate
			{
				// The wait lets the menu open first. A call that ran before the menu opened would
				// have nothing to hide.
				Thread.Sleep( 100 );
				strip.BeginInvoke( (MethodInvoker)delegate
				{
					enabled = new[] { menu.MenuItems[ 0 ].Enabled, menu.MenuItems[ 2 ].Enabled, menu.MenuItems[ 3 ].Enabled };
					TestMdi.Call( menu, "Hide" );
				} );
			} );

			// This call does not return until the posted call hides the menu.
			TestMdi.Call( strip, "OnMouseUp", new MouseEventArgs( MouseButtons.Right, 1, strip.Width - 40, strip.Height / 2, 0 ) );
			TestMdi.Pump();
			// Stays null if the posted call never ran.
			return enabled;
		}
	}
}
