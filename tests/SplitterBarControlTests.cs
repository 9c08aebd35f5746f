using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabbedMdi;
using Xunit;

namespace Infragistics.Win.UltraWinTabbedMdi.Tests
{
	public class SplitterBarControlTests
	{
		[Fact]
		public void DraggingTheSplitterMovesTheDraggedDistanceFromOneGroupToTheNext()
		{
			using ( TestMdi mdi = TwoGroups() )
			{
				MdiTabGroup first = mdi.Manager.TabGroups[ 0 ];
				MdiTabGroup second = mdi.Manager.TabGroups[ 1 ];
				// Dragging 100 to the right moves 100 from the second group to the first, so the
				// sum of the two extents stays the same.
				int firstExtent = first.Extent, secondExtent = second.Extent;

				Drag( first.SplitterControl, 100 );

				Assert.Equal( firstExtent + 100, first.Extent );
				Assert.Equal( secondExtent - 100, second.Extent );
				// The second group's form is laid out again at its new position before the drag
				// returns.
				Assert.Equal( mdi.Manager.TabGroupManager.GetFormPosition( second ), second.Tabs[ 0 ].Form.Bounds );

				// A drag started in code from any point of the bar takes it by its centre, so it does not jump.
				SplitterBarControl splitter = first.SplitterControl;
				SplitterMoveEventArgs move = null;
				splitter.SplitterMove += delegate( object sender, SplitterMoveEventArgs e ) { move = e; };
				Element( splitter ).StartDrag( splitter.PointToScreen( new Point( 0, 10 ) ) );
				Element( splitter ).EndDrag( true );
				// No mouse move happens between the start and end of this drag, so the split
				// rectangle is still the bar's own screen rectangle.
				Assert.Equal( splitter.RectangleToScreen( splitter.ClientRectangle ), move.SplitRectangle );
			}
		}

		[Fact]
		public void DragStopsAtTheMinimumExtentOfEitherGroup()
		{
			using ( TestMdi mdi = TwoGroups() )
			{
				MdiTabGroup first = mdi.Manager.TabGroups[ 0 ];
				MdiTabGroup second = mdi.Manager.TabGroups[ 1 ];
				SplitterBarControl splitter = first.SplitterControl;
				int minimum = mdi.Manager.MinimumTabGroupExtent;

				SplitterMoveEventArgs move = null;
				splitter.SplitterMove += delegate( object sender, SplitterMoveEventArgs e ) { move = e; };
				// This is how far the bar can move before the second group drops below the minimum
				// extent.
				int room = second.Extent - minimum;
				Rectangle start = splitter.RectangleToScreen( splitter.ClientRectangle );
				// 5000 is far wider than the 800-pixel parent, so only the clamp can decide where
				// the bar stops.
				Drag( splitter, 5000 );
				// The reported rectangle stops at the clamp, not under the mouse.
				Assert.Equal( start.X + room, move.SplitRectangle.X );
				// A vertical bar still shows the vertical-split cursor when it is held at its
				// limit.
				Assert.Same( Cursors.VSplit, move.DragCursor );
				Assert.Equal( minimum, second.Extent );

				// A drag the other way is clamped by the first group's minimum in the same way.
				Drag( first.SplitterControl, -5000 );
				Assert.Equal( minimum, first.Extent );
			}
		}

		[Fact]
		public void EscapeOrACancellingSplitterDraggingHandlerLeavesTheGroupsAsTheyWere()
		{
			using ( TestMdi mdi = TwoGroups() )
			{
				MdiTabGroup first = mdi.Manager.TabGroups[ 0 ];
				SplitterBarControl splitter = first.SplitterControl;
				int extent = first.Extent;

				bool cancelled = false;
				splitter.SplitterDragged += delegate( object sender, SplitterDraggedEventArgs e ) { cancelled = e.Cancelled; };
				TestMdi.Call( splitter, "OnMouseDown", new MouseEventArgs( MouseButtons.Left, 1, 1, 10, 0 ) );
				// The mouse moves 80 pixels across the bar, from x 1 to x 81.
				TestMdi.Call( splitter, "OnMouseMove", new MouseEventArgs( MouseButtons.Left, 0, 81, 10, 0 ) );
				Message escape = Message.Create( splitter.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero );
				IMessageFilter element = (IMessageFilter)TestMdi.Call( splitter, "get_ControlUIElement" );
				// The element's message filter has to take the Escape key during the drag, or the
				// mouse-up below would apply it.
				Assert.True( element.PreFilterMessage( ref escape ) );
				TestMdi.Call( splitter, "OnMouseUp", new MouseEventArgs( MouseButtons.Left, 1, 81, 10, 0 ) );
				Assert.True( cancelled );
				Assert.Equal( extent, first.Extent );

				// This handler stays attached, so every later drag is refused before it starts.
				splitter.SplitterDragging += delegate( object sender, CancelEventArgs e ) { e.Cancel = true; };
				Drag( splitter, 80 );
				Assert.Equal( extent, first.Extent );
			}
		}

		[Fact]
		public void SplittersThatMeetBreakTheirBordersWhereTheyIntersect()
		{
			using ( TestMdi mdi = new TestMdi( "One", "Two", "Three" ) )
			{
				// Nesting has to be allowed first, or the horizontal split inside a vertical root
				// is refused.
				mdi.Manager.AllowNestedTabGroups = DefaultableBoolean.True;
				mdi.Tab( "Three" ).MoveToNewGroup( Orientation.Vertical );
				mdi.Tab( "Two" ).MoveToNewGroup( Orientation.Horizontal );
				TestMdi.Pump();

				SplitterBarControl vertical = mdi.Manager.TabGroups[ 0 ].SplitterControl;
				SplitterBarControl horizontal = mdi.Manager.TabGroups[ 0 ].TabGroups[ 0 ].SplitterControl;
				Assert.Equal( Orientation.Horizontal, horizontal.Orientation );
				// The horizontal bar ends where the vertical bar begins, so the two bars meet at
				// its left edge.
				Assert.Equal( vertical.Left, horizontal.Right );

				// Each holds the overlap of the other, widened by a pixel, in its own coordinates.
				Rectangle crossing = new Rectangle( 0, horizontal.Top - vertical.Top - 1, 1, horizontal.Height + 2 );
				Assert.Equal( new object[] { crossing }, vertical.IntersectionList.ToArray() );
				// The horizontal bar's entry is its last column and is not widened.
				Assert.Equal( new object[] { new Rectangle( horizontal.Width - 1, 0, 1, horizontal.Height ) }, horizontal.IntersectionList.ToArray() );

				// The vertical bar leaves its leading edge to the strip that ends where it begins.
				Assert.Equal( Border3DSide.Right, Element( vertical ).BorderSides );
				Assert.Equal( Border3DSide.Top | Border3DSide.Bottom, Element( horizontal ).BorderSides );

				// Its left border is drawn above the crossing and broken across it.
				AppearanceData appearance = new AppearanceData();
				AppearancePropFlags requested = AppearancePropFlags.BackColor;
				// This is the colour the bar shows where no border is drawn.
				mdi.Manager.ResolveSplitterAppearance( ref appearance, ref requested, Orientation.Vertical );
				using ( Bitmap bitmap = new Bitmap( vertical.Width, vertical.Height ) )
				{
					vertical.DrawToBitmap( bitmap, new Rectangle( Point.Empty, vertical.Size ) );
					// This is the middle row of the crossing, which lies clear of its widened
					// ends.
					int middle = crossing.Top + crossing.Height / 2;
					Assert.Equal( appearance.BackColor.ToArgb(), bitmap.GetPixel( 0, middle ).ToArgb() );
					Assert.Equal( appearance.BackColor.ToArgb(), bitmap.GetPixel( 1, middle ).ToArgb() );
					Assert.NotEqual( appearance.BackColor.ToArgb(), bitmap.GetPixel( 0, crossing.Top / 2 ).ToArgb() );
				}
			}
		}

		/// <summary>
		/// Two groups side by side, split by one vertical bar on the first group.
		/// </summary>
		private static TestMdi TwoGroups()
		{
			TestMdi mdi = new TestMdi( "One", "Two" );
			mdi.Tab( "Two" ).MoveToNewGroup( Orientation.Vertical );
			// Lets the new group's layout finish before the tests read extents.
			TestMdi.Pump();
			return mdi;
		}

		private static SplitterControlUIElement Element( SplitterBarControl splitter )
		{
			// The UI element is not public, so it is reached through its getter.
			return (SplitterControlUIElement)TestMdi.Call( splitter, "get_ControlUIElement" );
		}

		// Drags the splitter by the distance across it, through the control's mouse events.
		private static void Drag( SplitterBarControl splitter, int distance )
		{
			// This point is inside the bar. On a vertical bar, a distance of 100 ends the drag at
			// (101, 10).
			Point start = new Point( 1, 10 );
			Point end = Orientation.Vertical == splitter.Orientation ? new Point( start.X + distance, start.Y ) : new Point( start.X, start.Y + distance );
			TestMdi.Call( splitter, "OnMouseDown", new MouseEventArgs( MouseButtons.Left, 1, start.X, start.Y, 0 ) );
			TestMdi.Call( splitter, "OnMouseMove", new MouseEventArgs( MouseButtons.Left, 0, end.X, end.Y, 0 ) );
			TestMdi.Call( splitter, "OnMouseUp", new MouseEventArgs( MouseButtons.Left, 1, end.X, end.Y, 0 ) );
			// Lets the layout that follows the drag finish before the caller asserts.
			TestMdi.Pump();
		}
	}
}
