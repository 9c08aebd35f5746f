using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Event arguments of the <see cref="SplitterBarControl.SplitterMove"/> event.
	/// </summary>
	public class SplitterMoveEventArgs : EventArgs
	{
		private Rectangle splitRectangle;
		private Point currentPoint;
		private Point startPoint;
		/// <summary>
		/// DragCursor is not set by the constructor, so it stays null until a handler assigns one.
		/// </summary>
		private Cursor dragCursor;

		/// <summary>
		/// Initializes a new instance of the <see cref="SplitterMoveEventArgs"/> class.
		/// </summary>
		/// <param name="splitRectangle">The screen rectangle the splitter would take at the current point.</param>
		/// <param name="currentPoint">The current screen point of the mouse.</param>
		/// <param name="startPoint">The screen point where the drag started.</param>
		public SplitterMoveEventArgs( Rectangle splitRectangle, Point currentPoint, Point startPoint )
		{
			this.splitRectangle = splitRectangle;
			this.currentPoint = currentPoint;
			this.startPoint = startPoint;
		}

		/// <summary>
		/// Returns or sets the screen rectangle where the splitter is shown.
		/// </summary>
		public Rectangle SplitRectangle
		{
			get { return this.splitRectangle; }
			// Only the rectangle and the cursor can be changed by a handler; the two points stay
			// as the drag reported them.
			set { this.splitRectangle = value; }
		}

		/// <summary>
		/// Returns the current screen point of the mouse.
		/// </summary>
		public Point CurrentPoint
		{
			get { return this.currentPoint; }
		}

		/// <summary>
		/// Returns the screen point where the drag started.
		/// </summary>
		public Point StartPoint
		{
			get { return this.startPoint; }
		}

		/// <summary>
		/// Returns or sets the cursor shown while dragging.
		/// </summary>
		public Cursor DragCursor
		{
			get { return this.dragCursor; }
			set { this.dragCursor = value; }
		}
	}
}
