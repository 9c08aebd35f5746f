using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Event arguments of the <see cref="SplitterBarControl.SplitterDragged"/> event.
	/// </summary>
	public class SplitterDraggedEventArgs : EventArgs
	{
		/// <summary>
		/// Both points are screen coordinates; LastPoint is the last point processed during the
		/// drag.
		/// </summary>
		private Point lastPoint;
		private Point startPoint;
		/// <summary>
		/// True when the drag ended through ESC or loss of mouse capture rather than a mouse up.
		/// </summary>
		private bool cancelled;

		/// <summary>
		/// Initializes a new instance of the <see cref="SplitterDraggedEventArgs"/> class.
		/// </summary>
		/// <param name="lastPoint">The last screen point of the drag.</param>
		/// <param name="startPoint">The screen point where the drag started.</param>
		/// <param name="cancelled">True if the drag was cancelled.</param>
		public SplitterDraggedEventArgs( Point lastPoint, Point startPoint, bool cancelled )
		{
			// If the mouse never moved, lastPoint matches the screen point where the drag began.
			this.lastPoint = lastPoint;
			this.startPoint = startPoint;
			this.cancelled = cancelled;
		}

		/// <summary>
		/// Returns the last screen point of the drag.
		/// </summary>
		public Point LastPoint
		{
			get { return this.lastPoint; }
		}

		/// <summary>
		/// Returns the screen point where the drag started.
		/// </summary>
		public Point StartPoint
		{
			get { return this.startPoint; }
		}

		/// <summary>
		/// Returns true if the drag was cancelled.
		/// </summary>
		public bool Cancelled
		{
			get { return this.cancelled; }
		}
	}
}
