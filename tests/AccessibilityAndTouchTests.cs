/*
 * Tests the tabbed MDI strip's accessible children, touch sizing and scroll button by building a
 * TestMdi with titled children, then checking the strip's AccessibleObject and the control
 * heights. Each test disposes what it creates through using blocks.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Touch;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabs;
using Xunit;

namespace Infragistics.Win.UltraWinTabbedMdi.Tests
{
	public class AccessibilityAndTouchTests
	{
		[Fact]
		public void TabGroupControlListsItsTabsAndCloseButtonAsAccessibleChildren()
		{
			using ( TestMdi mdi = new TestMdi( "&One", "Two", "Three" ) )
			{
				MdiTabGroupControl strip = mdi.Manager.TabGroups[ 0 ].TabGroupControl;
				AccessibleObject accessible = strip.AccessibilityObject;
				Assert.Equal( AccessibleRole.PageTabList, accessible.Role );
				// Three tabs plus the close button give four children; the ampersand in "&One" is
				// left out of the accessible name checked below.
				Assert.Equal( 4, accessible.GetChildCount() );

				Assert.Equal( new[] { "One", "Two", "Three", "Close" },
					new[] { accessible.GetChild( 0 ).Name, accessible.GetChild( 1 ).Name, accessible.GetChild( 2 ).Name, accessible.GetChild( 3 ).Name } );
				Assert.Equal( AccessibleRole.PageTab, accessible.GetChild( 0 ).Role );
				Assert.Equal( AccessibleRole.PushButton, accessible.GetChild( 3 ).Role );
				// An index past the last child yields null rather than throwing.
				Assert.Null( accessible.GetChild( 4 ) );
				Assert.Same( accessible, accessible.GetChild( 0 ).Parent );

				accessible.GetChild( 1 ).DoDefaultAction();
				TestMdi.Pump();
				Assert.Same( mdi.Tab( "Two" ), mdi.Manager.ActiveTab );
				Assert.Same( accessible.GetChild( 1 ), accessible.GetSelected() );
				Assert.Equal( AccessibleStates.Selected, accessible.GetChild( 1 ).State & AccessibleStates.Selected );
				Assert.Equal( (AccessibleStates)0, accessible.GetChild( 2 ).State & AccessibleStates.Selected );
			}
		}

		[Fact]
		public void TouchProviderMakesTheStripTallerAndTheFormShorter()
		{
			using ( TestMdi mdi = new TestMdi( "One" ) )
			using ( UltraTouchProvider touch = new UltraTouchProvider() )
			{
				MdiTabGroup tabGroup = mdi.Manager.TabGroups[ 0 ];
				int stripHeight = tabGroup.TabGroupControl.Height;
				int formHeight = mdi.Tab( "One" ).Form.Height;

				// IsTouchEnabled matches the provider's ContainingControl against each control's
				// FindForm result. Setting it registers the provider and notifies every
				// UltraControlBase beneath the old and new containers, which marks their elements
				// for repositioning.
				touch.ContainingControl = mdi.Parent;
				int grown = tabGroup.TabGroupControl.Height - stripHeight;
				Assert.True( grown > 0 );
				// The form shrinks by exactly the strip's growth, so together they keep their
				// total height.
				Assert.Equal( formHeight - grown, mdi.Tab( "One" ).Form.Height );

				// Disabling sends a state change to the same controls, and both heights must
				// return to their starting values.
				touch.Enabled = false;
				Assert.Equal( stripHeight, tabGroup.TabGroupControl.Height );
				Assert.Equal( formHeight, mdi.Tab( "One" ).Form.Height );
			}
		}

		[Fact]
		public void OverflowingTabsAddTheScrollButtonAheadOfTheCloseButton()
		{
			using ( TestMdi mdi = new TestMdi() )
			{
				mdi.Parent.Width = 300;
				// Six long titles on a 300 pixel wide parent cannot all fit, so the strip needs
				// next/previous scroll buttons.
				for ( int i = 0; i < 6; i++ )
					mdi.AddChild( "A rather long title " + i );

				MdiTabGroup tabGroup = mdi.Manager.TabGroups[ 0 ];
				Assert.Equal( ScrollButtonTypes.NextPrevious, tabGroup.TabManager.ScrollButtonTypesResolved );

				AccessibleObject accessible = tabGroup.TabGroupControl.AccessibilityObject;
				// Tabs fill indexes 0 to 5, then the scroll button, then the close button;
				// removing the close button leaves seven.
				Assert.Equal( 8, accessible.GetChildCount() );
				Assert.Equal( "Scroll", accessible.GetChild( 6 ).Name );
				Assert.Equal( "Close", accessible.GetChild( 7 ).Name );

				tabGroup.Settings.CloseButtonLocation = TabCloseButtonLocation.None;
				Assert.Equal( 7, accessible.GetChildCount() );
				Assert.Equal( "Scroll", accessible.GetChild( 6 ).Name );
				Assert.Null( accessible.GetChild( 7 ) );
			}
		}

		[Fact]
		public void HitTestFindsTheTabUnderTheScreenPoint()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two" ) )
			{
				MdiTabGroupControl strip = mdi.Manager.TabGroups[ 0 ].TabGroupControl;
				int firstTabWidth = TextRenderer.MeasureText( "One", Control.DefaultFont ).Width;
				// A point 20 pixels past the measured text of "One" is taken to fall on the second
				// tab, and half the strip height keeps it vertically inside.
				Point onSecondTab = strip.PointToScreen( new Point( firstTabWidth + 20, strip.Height / 2 ) );

				Assert.Same( mdi.Tab( "Two" ).AccessibilityObject, strip.AccessibilityObject.HitTest( onSecondTab.X, onSecondTab.Y ) );
				Point outside = strip.PointToScreen( new Point( -5, -5 ) );
				Assert.Null( strip.AccessibilityObject.HitTest( outside.X, outside.Y ) );
			}
		}
	}
}
