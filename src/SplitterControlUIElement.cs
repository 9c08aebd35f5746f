using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using System.Drawing.Drawing2D;
using System.Security;
using System.Security.Permissions;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	#region SpliterControlUIElement Class

	/// <summary>
	/// Represent the UIElement for a SplitterBarControl.
	/// </summary>
	public class SplitterControlUIElement : ControlUIElementBase, IMessageFilter
	{
		#region Private Variables

		/// <summary>
		/// WM_KEYDOWN has the same value as WM_KEYFIRST, so the range check and the key-down check
		/// overlap at that message.
		/// </summary>
		private const int WM_KEYFIRST = 0x0100;
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_KEYLAST = 0x0108;

		/// <summary>
		/// The mouse position relative to the element's top-left when the drag began;
		/// ProcessDragPoint subtracts it so the grab point stays under the cursor.
		/// </summary>
		private Point offset = Point.Empty;
		/// <summary>
		/// The last screen point handled by ProcessDragPoint, used to skip repeated points and
		/// reported as LastPoint when the drag ends.
		/// </summary>
		private Point lastPoint = Point.Empty;
		/// <summary>
		/// The screen point where the drag began, passed to both SplitterMove and SplitterDragged.
		/// </summary>
		private Point startPoint = Point.Empty;
		private Cursor lastDragCursor;
		private bool isDragging;
		/// <summary>
		/// Tracks filter registration so hooking and unhooking are each done at most once.
		/// </summary>
		private bool messageFilterAdded;
		
		/// <summary>
		/// These exist only during a drag: created in InitiateDrag and released by
		/// DisposeDragResources.
		/// </summary>
		private DragDropIndicatorManager dragDropIndicatorManager;
		private Bitmap dragPreviewBitmap;

		#endregion //Private Variables

		#region Constructor

		///////////////////////////////////////////////////////////////////////////////////
		///<summary>
		/// Constructor
		///</summary>
		/// <remarks>
		/// <para class="body">This element is typically created by the framework.</para>
		/// </remarks>
		///////////////////////////////////////////////////////////////////////////////////
		public SplitterControlUIElement(SplitterBarControl splitterBarControl)
			: this(splitterBarControl, splitterBarControl)
		{
		}

		///////////////////////////////////////////////////////////////////////////////////
		///<summary>
		/// Constructor
		///</summary>
		/// <remarks>
		/// <para class="body">This element is typically created by the framework.</para>
		/// </remarks>
		///////////////////////////////////////////////////////////////////////////////////
		public SplitterControlUIElement(SplitterBarControl splitterBarControl, IUltraControl ultraControl)
			: base(splitterBarControl, ultraControl)
		{
		}

		#endregion // Constructor

		#region Base Overrides

		#region DrawBorders

		/// <summary>
		/// Draws the border of the element.
		/// </summary>
		/// <param name="drawParams">Draw parameters for the element.</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			// We need to change the way we draw borders if we have 
			// intersections.
			//
			if (this.SplitterControl.HasIntersections)
			{
				// With intersections, two-line styles are drawn edge by edge with corner patches,
				// while Solid, Inset and Raised need one line per edge. Any other style falls
				// through to the clipped simple path.
				switch (BorderStyle)
				{
					case UIElementBorderStyle.InsetSoft:
					case UIElementBorderStyle.RaisedSoft:
					case UIElementBorderStyle.Dotted:
					case UIElementBorderStyle.Dashed:
					case UIElementBorderStyle.Etched:
						DrawComplexSplitterBorders(ref drawParams);
						return;
					case UIElementBorderStyle.Solid:
					case UIElementBorderStyle.Inset:
					case UIElementBorderStyle.Raised:
						DrawSimpleIntersectedSplitterBorders(ref drawParams);
						return;
				}
			}

			this.DrawSimpleSplitterBorders(ref drawParams);
		}

		#endregion DrawBorders

		#region GetAdjustableCursor

		/// <summary>
		/// Returns the adjustable/resizing cursor for the element at the specified point.
		/// </summary>
		/// <returns>Returns the adjustable/resizing cursor for the element if it has an adjustable area. Returns null if the element has no adjustable area.</returns>
		/// <remarks>
		/// <p class="body">The calling method must confirm that the specified point is, in fact, within the adjustable area of the instance. Otherwise, the results are undefined.</p>
		/// </remarks>
		public override Cursor GetAdjustableCursor(Point point)
		{
			// if we are currently dragging return the last cursor
			//
			if (this.isDragging &&
				this.lastDragCursor != null)
			{
				// While dragging, the cursor from the last SplitterMove handler is used; otherwise
				// null reports no adjustable cursor.
				return this.lastDragCursor;
			}

			return null;
		}

		#endregion GetAdjustableCursor

		#region BorderStyle

		/// <summary>
		/// Specifies the type of border that should be drawn for the UIElement. Use the UIElement's BorderSides property to restrict which sides the border is drawn on.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// The control's BorderStyle wins, and the value stored through the setter is read
				// only when no SplitterBarControl is attached.
				if (this.SplitterControl != null)
					return this.SplitterControl.BorderStyle;

				return base.BorderStyle;
			}
			set
			{
				base.BorderStyle = value;
			}
		}

		#endregion // BorderStyle

		#region BorderSides

		/// <summary>
		/// Specifies the borders to be drawn for the element. This is a bitwise flag combination of any of <see cref="Border3DSide"/> members:Left, Top, Right and Bottom.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// SuppressLeadingEdge drops the left or top edge, keeping only the trailing
				// border.
				if (this.SplitterControl.SuppressLeadingEdge)
				{
					return IsVertical
						? Border3DSide.Right
						: Border3DSide.Bottom;
				}
				else
				{
					return IsVertical 
						? Border3DSide.Left | Border3DSide.Right
						: Border3DSide.Top | Border3DSide.Bottom;
				}
			}
		}

		#endregion // BorderSides

		#region Adjustable

		/// <summary>
		/// Indicates whether the element has an adjustable (resizable) area. Called by the framework to determine whether the adjustable cursor should be changed when it moves over this element.
		/// </summary>
		public override bool Adjustable 
		{
			get 
			{
				return this.Enabled;
			}
		}

		#endregion // Adjustable

		#region PointInAdjustableArea

		/// <summary>
		/// Returns true if the specified point is within an adjustable area. Called by the framework to determine whether the adjustable cursor should be changed when it moves over this element.
		/// </summary>
		/// <param name="point">Point to check</param>
		/// <returns>True if the specified point is within an adjustable area</returns>
		public override bool PointInAdjustableArea(Point point)
		{
			return this.Rect.Contains(point);
		}

		#endregion // PointInAdjustableArea

		#region OnMouseDown

		///////////////////////////////////////////////////////////////////////////////////
		///<summary>
		/// Determines the initial state of the element
		///</summary>
		///<param name="e">Mouse event arguments</param>
		///<param name="adjustableArea">True if the mouse is over an adjustable area of the UIElement</param>
		///<param name="captureMouseForElement">Set to the UIElement if needs capture</param>
		///<returns>True if the state has changed</returns>
		/// <remarks>
		/// <para class="body">The base class BorderUIElement does not have custom initial state, it only handles
		/// mouse over state through UIState.Hot, in that case returns base class implementation</para>
		/// </remarks>
		///////////////////////////////////////////////////////////////////////////////////
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Only a left-button press that InitiateDrag accepts takes capture. A cancelled
			// SplitterDragging or an already running drag falls through to base handling.
			if (e.Button == MouseButtons.Left &&
				this.InitiateDrag(new Point(e.X, e.Y), false))
			{
				captureMouseForElement = this;
				return true;	
			}

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		#endregion // OnMouseDown

		#region OnCaptureAborted

		///////////////////////////////////////////////////////////////////////////////////
		///<summary>
		/// Called when the UIElement loses [mouse] capture
		///</summary>
		/// <remarks>
		/// <para class="body">When the CaptureAborted method is called the UIElement should check for state changes
		/// that have accumulated while it didn't have mouse capture and act accordingly, like transition to normal state.</para>
		/// </remarks>
		///////////////////////////////////////////////////////////////////////////////////
		protected override void OnCaptureAborted()
		{
			// Losing capture ends the drag as cancelled; ProcessEndDrag returns early when no drag
			// is running, so a repeated end does nothing.
			base.OnCaptureAborted();
			this.ProcessEndDrag(true);
		}

		#endregion // OnCaptureAborted

		#region OnMouseMove
		///////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// OnMouseMove handler to process drag & drop
		/// </summary>
		///<param name="e">Mouse event arguments</param>
		/////////////////////////////////////////////////////////////////////////////////// 
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Process drag & drop in OnMouseMove.
			//
			if (this.HasCapture)
			{
				// Drag points are processed only while this element holds capture.
				this.ProcessDragPoint(new Point(e.X, e.Y));
			}
			base.OnMouseMove(e);
		}
		#endregion //OnMouseMove


		#region OnMouseUp

		/// <summary>
		/// OnMouseUp
		/// </summary>
		/// <param name="e">The event arguments</param>
		/// <returns>True if the state of the element has changed; otherwise false</returns>
		protected override bool OnMouseUp(MouseEventArgs e)
		{
			// A mouse up ends the drag as not cancelled, whereas ESC and capture loss pass true.
			if (this.isDragging)
			{
				this.ProcessEndDrag(false);
			}

			return base.OnMouseUp(e);
		}

		#endregion // OnMouseUp

		#region InitAppearance

		/// <summary>
		/// Initializes an appearance using the element state to resolve the values
		/// </summary>
		/// <remarks>
		/// <p class="body">The base class method resolves the appearance from its associate controls
		/// subobject. Derived classes need to override this method to resolve the appearance for the
		/// correct state, and, if they return a UI role, the appearance for the role.</p>
		/// </remarks>
		/// <param name="appearance">Appearance structure being initialized</param>
		/// <param name="requestedProps">The miminum set of requested properties</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The control's appearance is resolved first. The cursor flag is then cleared so base
			// does not resolve the cursor again.
			this.SplitterControl.ResolveAppearance(ref appearance, ref requestedProps);

			if (Utilities.ShouldSetAppearanceProperty(ref appearance, ref requestedProps, AppearancePropFlags.Cursor))
			{
				appearance.Cursor = this.SplitterControl.CurrentSplitterCursor;
				requestedProps = requestedProps & ~AppearancePropFlags.Cursor;
			}

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion // InitAppearance

		#endregion //Base Overrides

		#region Properties

		#region SplitterControl

		/// <summary>
		/// Associated splitter control.
		/// </summary>
		public SplitterBarControl SplitterControl
		{
			// This is null when the element is hosted by another control type; members other than
			// BorderStyle dereference it directly.
			get{ return this.Control as SplitterBarControl; }
		}
		#endregion //SplitterControl

		#region IsDragging
		internal bool IsDragging 
		{
			get { return this.isDragging; }
		}
		#endregion //IsDragging

		#region IsVertical
		private bool IsVertical
		{
			get { return this.SplitterControl.Orientation == Orientation.Vertical; }
		}
		#endregion //IsVertical

		// Overrode UIRole so users can style splitters.
		//
		#region UIRole
		/// <summary>
		/// Returns or sets a value that identifies the role of this object. The <see cref="UIElement.UIRole"/> can be used to associate an <see cref="Appearance"/> with this object through the <see cref="UltraControlBase.UIRoles"/> collection defined by the control associated with this object.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> If the <see cref="UIRole"/> has a value and a corresponding role is defined in the <see cref="UltraControlBase.UIRoles"/> collection, the appearances for this object are resolved through that role's associated appearance. If no role is defined, the standard appearance resolution process is used.</para>
		/// </remarks>
		public override UIRole UIRole
		{
			get
			{
				// The role follows orientation, so vertical and horizontal splitters can be styled
				// separately.
				return StyleUtils.GetRole(this.UltraControl, IsVertical ? StyleUtils.Role.SplitterBarVert : StyleUtils.Role.SplitterBarHorz);
			}
		}
		#endregion //UIRole

		#endregion //Properties

		#region Methods

		#region InitiateDrag
		/// <summary>
		/// Starts a drag at clientPt, in client coordinates. Returns false when a drag is already
		/// running or a SplitterDragging handler cancels. With initializeCursorPosition the grab
		/// point becomes the element's center and the system cursor is moved there.
		/// </summary>
		private bool InitiateDrag(Point clientPt, bool initializeCursorPosition)
		{
			if (this.isDragging)
				return false;

			CancelEventArgs eventArgs = new CancelEventArgs();
			this.SplitterControl.InvokeEvent(SplitterBarEventIds.SplitterDragging, eventArgs);

			if (eventArgs.Cancel)
				return false;

			if (initializeCursorPosition)
			{
				Rectangle rect = this.Rect;

				// For example, a 6x200 vertical element at (100,0) gives an offset of (3,100) and
				// moves the cursor to client point (103,100).
				offset = new Point(rect.Width / 2, rect.Height / 2);

				// now move hte cursor over the drag center rect so the initial point will match
				clientPt = new Point(rect.X + offset.X, rect.Y + offset.Y);
				Cursor.Position = this.Control.PointToScreen(clientPt);
			}
			else
			{
				Rectangle rect = this.Rect;
				// The grab point is kept relative to the element, so the splitter does not jump to
				// the cursor when the drag starts.
				offset = new Point(clientPt.X - rect.X, clientPt.Y - rect.Y);
			}



			// This is taken after any cursor repositioning, so the start point matches where the
			// cursor actually is.
			this.startPoint = this.Control.PointToScreen(clientPt);
			// This is cleared so the ProcessDragPoint call below is not skipped as a repeat of the
			// previous drag's last point.
			this.lastPoint = Point.Empty;

			// make sure everything has been painted before we take a snapshot of the control
			this.Control.Update();


			this.dragDropIndicatorManager = new DragDropIndicatorManager(
				Point.Empty, // The drag image is already taking the mouse offset into account so no offset here.
				new UIElement[] { this }, 
				this.SplitterControl.Orientation, 
				this.Control, 
				1);

			this.dragDropIndicatorManager.InitializeDragIndicator(this.CreateDragPreviewImage());
			
			// The first SplitterMove is raised before isDragging is set, so handlers see
			// IsDragging false during this first move.
			this.ProcessDragPoint(clientPt);


			this.isDragging = true;

			// The filter is hooked only after isDragging is set, because PreFilterMessage passes
			// every message through while it is false.
			this.HookMessageFilter();

			return true;
		}
		#endregion //InitiateDrag

		#region HookMessageFilter
		/// <summary>
		/// Registers this element as an application message filter so keys can be intercepted
		/// during the drag. A SecurityException is swallowed, leaving the drag without ESC handling
		/// and messageFilterAdded false.
		/// </summary>
		private void HookMessageFilter()
		{
			if (this.messageFilterAdded)
				return;

			try
			{
				SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				if (Utilities.CanAssert)
					permission.Assert();

				Utilities.AddMessageFilter(this);
				// The flag is set only after the filter was actually added, so the unhook never
				// removes a filter that was never registered.
				this.messageFilterAdded = true;
			}
			catch (SecurityException)
			{
			}
		}
		#endregion //HookMessageFilter

		#region UnhookMessageFilter
		/// <summary>
		/// Mirrors HookMessageFilter; the flag is cleared only when removal succeeds.
		/// </summary>
		private void UnhookMessageFilter()
		{
			if (!this.messageFilterAdded)
				return;

			try
			{
				SecurityPermission permission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				if (Utilities.CanAssert)
					permission.Assert();

				Utilities.RemoveMessageFilter(this);
				this.messageFilterAdded = false;
			}
			catch (SecurityException)
			{
			}
		}
		#endregion //UnhookMessageFilter

		#region IMessageFilter
		/// <summary>
		/// During a drag, an ESC key-down cancels it, and every message in the keyboard range is
		/// consumed so no control reacts to keystrokes mid-drag. Outside a drag, all messages pass.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		bool System.Windows.Forms.IMessageFilter.PreFilterMessage(ref Message m)
		{
			if (!this.isDragging)
				return false;

			if (m.Msg >= WM_KEYFIRST && m.Msg <= WM_KEYLAST)
			{
				// ESC = cancel drag
				//
				if (m.Msg == WM_KEYDOWN && m.WParam.ToInt64() == (long)Keys.Escape)
				{
					// EndDrag is used rather than ProcessEndDrag so mouse capture is released as
					// well.
					this.EndDrag(true);
				}
				// Swallow all other keyboard messages
				//
				return true;
			}

			return false;
		}
		#endregion //IMessageFilter

		#region ProcessDragPoint
		/// <summary>
		/// Takes client coordinates and moves the splitter only along its drag axis. For example,
		/// with a screen rect at X=300, offset.X=3 and the mouse at client X=53, the intended X is
		/// 300 + (53 - 3) = 350.
		/// </summary>
		private void ProcessDragPoint(Point clientPt)
		{
			Point dragImageLocationScreenPt = this.Control.PointToScreen(clientPt);

			// An unchanged screen point raises no SplitterMove and does no repaint, so repeated
			// mouse moves cost nothing.
			if (dragImageLocationScreenPt == this.lastPoint)
				return;

			Rectangle intendedDraggerScreenRect = this.Control.RectangleToScreen(this.Rect);
			if (this.IsVertical)
			{
				intendedDraggerScreenRect.X += clientPt.X - this.offset.X;
			}
			else
			{
				intendedDraggerScreenRect.Y += clientPt.Y - this.offset.Y;
			}

			SplitterMoveEventArgs splitterMoveArgs = new SplitterMoveEventArgs(intendedDraggerScreenRect, dragImageLocationScreenPt, this.startPoint);

			// Handlers may change SplitRectangle and DragCursor, so the indicator and cursor
			// follow the handler's values rather than the intended rectangle.
			this.SplitterControl.InvokeEvent(SplitterBarEventIds.SplitterMove, splitterMoveArgs);

			// set the cursor to be used while we drag
			//
			this.lastDragCursor = splitterMoveArgs.DragCursor;

			this.dragDropIndicatorManager.ShowDragIndicator( splitterMoveArgs.SplitRectangle.Location );

			// This is updated only after a processed move, and ProcessEndDrag reports it as the
			// final point.
			this.lastPoint = dragImageLocationScreenPt;
		}
		#endregion //ProcessDragPoint

		#region ProcessEndDrag
		/// <summary>
		/// Runs at most once per drag; later calls return at the isDragging check. State, the
		/// message filter and the indicator are all cleared before SplitterDragged, so handlers see
		/// a finished drag.
		/// </summary>
		private void ProcessEndDrag(bool cancelled)
		{
			if (this.isDragging == false)
				return;

			this.isDragging = false;

			this.UnhookMessageFilter();

			// clear teh cached drag cursor
			//
			this.lastDragCursor = null;


			this.DisposeDragResources();

			// force any of our affected ui elements to repaint
			//
			this.DirtyChildElements();

			// If the mouse never moved, lastPoint is still the point recorded by InitiateDrag's
			// first ProcessDragPoint.
			SplitterDraggedEventArgs e = new SplitterDraggedEventArgs(this.lastPoint, this.startPoint, cancelled);

			this.SplitterControl.InvokeEvent(SplitterBarEventIds.SplitterDragged, e);

		}

		#endregion //ProcessEndDrag

		#region DragPreviewImage Methods

		/// <summary>
		/// Any previous bitmap is disposed first. The returned bitmap stays owned by this element
		/// until DisposeDragResources.
		/// </summary>
		private Bitmap CreateDragPreviewImage()
		{
			this.DisposeDragPreviewImage();

			Rectangle rect = this.Rect;

			this.dragPreviewBitmap = new Bitmap(rect.Size.Width, rect.Size.Height);

			using (Graphics g = Graphics.FromImage(this.dragPreviewBitmap))
			{
				using (HatchBrush hatchBrush = new HatchBrush(HatchStyle.Percent50, SystemColors.Window))
				{
					g.FillRectangle(hatchBrush, rect);
				}
			}

			return this.dragPreviewBitmap;
		}

		private void DisposeDragPreviewImage()
		{
			if (this.dragPreviewBitmap != null)
				this.dragPreviewBitmap.Dispose();
		}

		private void DisposeDragDropIndicatorManager()
		{
			if (null != this.dragDropIndicatorManager)
			{
				// The indicator is hidden before disposal so it is removed from the screen.
				this.dragDropIndicatorManager.HideDragIndicator();
				this.dragDropIndicatorManager.Dispose();
				this.dragDropIndicatorManager = null;
			}
		}

		private void DisposeDragResources()
		{
			// The manager is disposed before the bitmap it was initialized with.
			this.DisposeDragDropIndicatorManager();
			this.DisposeDragPreviewImage();
		}
		#endregion //DragPreviewImage Methods

		#region DrawSimpleSplitterBorders

		/// <summary>
		/// Intersections are cut out of the clip so border lines are not painted across crossing
		/// splitters. The original clip is restored in finally even if drawing throws.
		/// </summary>
		private void DrawSimpleSplitterBorders(ref UIElementDrawParams drawParams)
		{
			Region clip = null;

			if (this.SplitterControl.HasIntersections)
			{
				// Graphics.Clip returns a copy, which is restored and then disposed here.
				clip = drawParams.Graphics.Clip;

				foreach ( Rectangle rect in this.SplitterControl.IntersectionList )
					drawParams.Graphics.ExcludeClip(rect);
			}

			try
			{
				Rectangle rect = this.Rect;

				// This lengthens the rect 2 pixels past each end, e.g. a 6x200 vertical rect at
				// Y=0 becomes 6x204 at Y=-2.
				if (this.IsVertical)
					rect.Inflate(0, 2);
				else
					rect.Inflate(2, 0);

				drawParams.DrawBorders(this.BorderStyle, this.BorderSides, rect);
			}
			finally
			{
				if (clip != null)
				{
					drawParams.Graphics.Clip = clip;
					clip.Dispose();
				}
			}
		}
		#endregion DrawSimpleSplitterBorders

		#region DrawSimpleIntersectedSplitterBorders

		/// <summary>
		/// Draws each long edge as segments broken at the intersections flush with that edge. For
		/// example, a vertical rect spanning Y 0..200 with a 6-high intersection at Y=80 on the
		/// left edge draws Y 0..80, then the remainder from Y 86 to 200.
		/// </summary>
		private void DrawSimpleIntersectedSplitterBorders(ref UIElementDrawParams drawParams)
		{
			Rectangle[] intersections = this.SplitterControl.HasIntersections
				? (Rectangle[])this.SplitterControl.IntersectionList.ToArray(typeof(Rectangle))
				: null;

			// Sorting by X then Y makes intersections on one edge come in increasing order, which
			// the segment cutting relies on.
			Array.Sort(intersections, new RectangleComparer());

			Color borderColor = drawParams.AppearanceData.BorderColor;

			// fall back to the fore color when no border color was specified
			//
			if (borderColor.IsEmpty)
				borderColor = drawParams.AppearanceData.ForeColor;

			Graphics g = drawParams.Graphics;
			Pen outerPen;

			// since we're just drawing lines for the intersections, we don't want to restrict
			// ourselves to the splitter rect but only to the borders themselves. so we'll have
			// two rectangles - one pointing to the start of the strand and the other the remainder
			// of the strand
			Rectangle rect = this.Rect;
			bool isVertical = this.SplitterControl.Orientation == Orientation.Vertical;

			switch (this.BorderStyle)
			{
				case UIElementBorderStyle.Solid:
					outerPen = drawParams.GetPen(DrawCache.PenType.Solid, borderColor);
					break;
				case UIElementBorderStyle.Inset:
					outerPen = drawParams.GetPen(DrawCache.PenType.Inset, borderColor);
					break;
				case UIElementBorderStyle.Raised:
					outerPen = drawParams.GetPen(DrawCache.PenType.Raised, borderColor);
					break;
				// Styles without a single-pen form draw nothing here.
				default:
					return;
			}

			// loop twice - first for top/left then for right/bottom
			//
			for (int i = 0; i < 2; i++)
			{
				// get the truncated rect that doesn't count the intersections strand
				//
				Rectangle rectClipped = rect;

				// This is the coordinate of the edge being drawn; only intersections whose
				// matching side equals it break this edge.
				int rectPos = isVertical
					? (i == 0 ? rectClipped.Left : rectClipped.Right)
					: (i == 0 ? rectClipped.Top : rectClipped.Bottom);

				// for each intersection, we need to draw a separate line so compare
				// each one to see if it's along the same border
				//
				foreach (Rectangle intersection in intersections)
				{
					int segment = isVertical 
						? (i == 0 ? intersection.Left : intersection.Right)
						: (i == 0 ? intersection.Top : intersection.Bottom);

					if (segment != rectPos)
						continue;

					Rectangle segmentRect = rectClipped;

					if (isVertical)
					{
						segmentRect.Height = intersection.Top - rectClipped.Top;
						rectClipped.Height -= segmentRect.Height + intersection.Height;
						rectClipped.Y = intersection.Bottom;
					}
					else
					{
						segmentRect.Width = intersection.Left - rectClipped.Left;
						rectClipped.Width -= segmentRect.Width + intersection.Width;
						rectClipped.X = intersection.Right;
					}

					DrawBorderLineHelper(g, segmentRect, outerPen, null, i == 0, isVertical);
				}

				// now draw the remainder of the border
				//
				DrawBorderLineHelper(g, rectClipped, outerPen, null, i == 0, isVertical);
			}
		}
		#endregion DrawSimpleIntersectedSplitterBorders

		#region DrawComplexSplitterBorders
		private void DrawComplexSplitterBorders(ref UIElementDrawParams drawParams)
		{
			Rectangle[] intersections = this.SplitterControl.HasIntersections
				? (Rectangle[])this.SplitterControl.IntersectionList.ToArray(typeof(Rectangle))
				: null;

			Array.Sort(intersections, new RectangleComparer());

			Color borderColor = drawParams.AppearanceData.BorderColor3DBase;

			if (borderColor.IsEmpty)
				borderColor = drawParams.AppearanceData.BackColor;

			Graphics g = drawParams.Graphics;
			Pen controlLightPen;
			Pen controlPen;
			Pen controlDarkPen;
			Pen controlDarkDarkPen;
			Pen outerLeftTopPen = null;
			Pen innerLeftTopPen = null;
			Pen outerRightBottomPen = null;
			Pen innerRightBottomPen = null;

			// Handle the control color specially because the 
			// GetPen method will convert it to buttonface after
			// determining it is not buttonshadow.
			//
			if (borderColor == SystemColors.Control)
			{
				controlLightPen = drawParams.GetPen(DrawCache.PenType.ControlLight, borderColor);
				controlPen = drawParams.GetPen(DrawCache.PenType.Control, borderColor);

				controlDarkPen = drawParams.GetPen(DrawCache.PenType.ControlDark, borderColor);
				controlDarkDarkPen = drawParams.GetPen(DrawCache.PenType.ControlDarkDark, borderColor);			
			}
			else
			{
				// For a non-Control base, light and dark both use Solid and the others DarkShadow,
				// so only two shades appear.
				controlLightPen = drawParams.GetPen(DrawCache.PenType.Solid, borderColor);
				controlPen = drawParams.GetPen(DrawCache.PenType.DarkShadow, borderColor);

				controlDarkPen = drawParams.GetPen(DrawCache.PenType.Solid, borderColor);
				controlDarkDarkPen = drawParams.GetPen(DrawCache.PenType.DarkShadow, borderColor);			
			}

			// since we're just drawing lines for the intersections, we don't want to restrict
			// ourselves to the splitter rect but only to the borders themselves. so we'll have
			// two rectangles - one pointing to the start of the strand and the other the remainder
			// of the strand
			Rectangle rect = this.Rect;
			bool isVertical = this.SplitterControl.Orientation == Orientation.Vertical;

			switch (this.BorderStyle)
			{
				case UIElementBorderStyle.Etched:
					outerLeftTopPen = controlLightPen;
					outerRightBottomPen = controlPen;
					innerLeftTopPen = controlPen;
					innerRightBottomPen = controlLightPen;
					break;
				case UIElementBorderStyle.InsetSoft:
					outerLeftTopPen = controlLightPen;
					outerRightBottomPen = controlPen;
					innerLeftTopPen = controlDarkPen;
					innerRightBottomPen = controlDarkDarkPen;
					break;
				case UIElementBorderStyle.Dotted:
					outerLeftTopPen = controlLightPen;
					outerRightBottomPen = controlPen;
					break;
				case UIElementBorderStyle.RaisedSoft:
					outerLeftTopPen = controlDarkDarkPen;
					outerRightBottomPen = controlDarkPen;
					innerLeftTopPen = controlPen;
					innerRightBottomPen = controlLightPen;
					break;
				case UIElementBorderStyle.Dashed:
					outerLeftTopPen = controlPen;
					outerRightBottomPen = controlLightPen;
					break;
				default:
					return;
			}

			// loop twice - first for top/left then for right/bottom
			//
			for (int i = 0; i < 2; i++)
			{
				// get the truncated rect that doesn't count the intersections strand
				//
				Rectangle rectClipped = rect;

				int rectPos = isVertical
					? (i == 0 ? rectClipped.Left : rectClipped.Right)
					: (i == 0 ? rectClipped.Top : rectClipped.Bottom);

				// for each intersection, we need to draw a separate line so compare
				// each one to see if it's along the same border
				//
				foreach (Rectangle intersection in intersections)
				{
					int segment = isVertical 
						? (i == 0 ? intersection.Left : intersection.Right)
						: (i == 0 ? intersection.Top : intersection.Bottom);

					if (segment != rectPos)
						continue;

					Rectangle segmentRect = rectClipped;

					if (isVertical)
					{
						segmentRect.Height = intersection.Top - rectClipped.Top;
						rectClipped.Height -= segmentRect.Height + intersection.Height;
						rectClipped.Y = intersection.Bottom;
					}
					else
					{
						segmentRect.Width = intersection.Left - rectClipped.Left;
						rectClipped.Width -= segmentRect.Width + intersection.Width;
						rectClipped.X = intersection.Right;
					}

					DrawBorderLineHelper( g, segmentRect, i == 0 ? outerLeftTopPen : outerRightBottomPen, 
								i == 0 ? innerLeftTopPen : innerRightBottomPen, i == 0, isVertical);
				}

				// now draw the remainder of the border
				//
				DrawBorderLineHelper( g, rectClipped, i == 0 ? outerLeftTopPen : outerRightBottomPen, 
					i == 0 ? innerLeftTopPen : innerRightBottomPen, i == 0, isVertical);
			}

			// we also need to draw the corners appropriately
			//
			foreach (Rectangle intersection in intersections)
			{
				// if the intersection is on the outer edges, then draw the outer/inner
				// corners for the edges that they belong.
				//
				if (isVertical && intersection.Left == rect.Left || 
					!isVertical && intersection.Top == rect.Top)
				{
					// Because && binds tighter than ||, a vertical splitter gets TopLeft and
					// BottomLeft at its left edge and TopRight and BottomRight at its right. A
					// horizontal one gets TopLeft and TopRight at its top and BottomLeft and
					// BottomRight at its bottom.
					DrawCornerHelper(g, Corners.TopLeft, intersection, outerLeftTopPen, 
						innerLeftTopPen, outerRightBottomPen, innerRightBottomPen);
				}

				if (isVertical && intersection.Right == rect.Right || 
					!isVertical && intersection.Bottom == rect.Bottom)
				{
					DrawCornerHelper(g, Corners.BottomRight, intersection, outerLeftTopPen,
						innerLeftTopPen, outerRightBottomPen, innerRightBottomPen);
				}

				if (isVertical && intersection.Left == rect.Left || 
					!isVertical && intersection.Bottom == rect.Bottom)
				{
					DrawCornerHelper(g, Corners.BottomLeft, intersection, outerLeftTopPen,
						innerLeftTopPen, outerRightBottomPen, innerRightBottomPen);
				}

				if (isVertical && intersection.Right == rect.Right ||
					!isVertical && intersection.Top == rect.Top)
				{
					DrawCornerHelper(g, Corners.TopRight, intersection, outerLeftTopPen,
						innerLeftTopPen, outerRightBottomPen, innerRightBottomPen);
				}
			}
		}
		#endregion DrawComplexSplitterBorders

		#region DrawCornerHelper
		/// <summary>
		/// corner may combine flags, and each set flag is drawn. Inner pens are null for Dotted and
		/// Dashed, so only outer pixels are drawn for them.
		/// </summary>
		private void DrawCornerHelper(Graphics g, Corners corner, Rectangle intersection,
			Pen outerLeftTopPen, Pen innerLeftTopPen, Pen outerRightBottomPen, Pen innerRightBottomPen)
		{
			/* draw the rectangle borders by drawing the outer and inner pens for
			 * the left/top edges and the outer & innner pens for the right/right edges
			 * this will look like this
			 *
			 *       [outer]     [outer]
			 *  
			 *  [outer][inner]
			 *        
			 *        [inner][outer]
			 *
			 *        [outer]     [outer]
			 */
			if ((corner & Corners.TopLeft) == Corners.TopLeft)
			{
				// left/top
				g.DrawLine(outerLeftTopPen, intersection.X - 1, intersection.Top,
					intersection.X, intersection.Top);

				if (innerLeftTopPen != null)
				{
					g.DrawLine(innerLeftTopPen, intersection.X + 1, intersection.Top - 1,
						intersection.X + 1, intersection.Top);
					g.DrawLine(innerLeftTopPen, intersection.X, intersection.Top + 1,
						intersection.X + 1, intersection.Top + 1);
				}
			}

			if ((corner & Corners.BottomRight) == Corners.BottomRight)
			{
				// right/bottom
				g.DrawLine(outerRightBottomPen, intersection.Right - 1, intersection.Bottom - 1,
					intersection.Right, intersection.Bottom - 1);

				if (innerRightBottomPen != null)
				{
					g.DrawLine(innerRightBottomPen, intersection.Right - 2, intersection.Bottom - 1,
						intersection.Right - 2, intersection.Bottom);
					g.DrawLine(innerRightBottomPen, intersection.Right - 2, intersection.Bottom - 2,
						intersection.Right - 1, intersection.Bottom - 2);
				}
			}

			if ((corner & Corners.BottomLeft) == Corners.BottomLeft)
			{
				// left/bottom
				g.DrawLine(outerLeftTopPen, intersection.X, intersection.Bottom - 1,
					intersection.X, intersection.Bottom);

				if (innerRightBottomPen != null)
				{
					g.DrawLine(innerRightBottomPen, intersection.X - 1, intersection.Bottom - 2,
						intersection.X, intersection.Bottom - 2);

					g.DrawLine(innerLeftTopPen, intersection.X + 1, intersection.Bottom - 2,
						intersection.X + 1, intersection.Bottom - 1);
				}
			}

			if ((corner & Corners.TopRight) == Corners.TopRight)
			{
				g.DrawLine(outerLeftTopPen, intersection.Right - 1, intersection.Top,
					intersection.Right, intersection.Top);

				if (innerRightBottomPen != null)
				{
					g.DrawLine(innerLeftTopPen, intersection.Right - 2, intersection.Top + 1,
						intersection.Right, intersection.Top + 1);

					g.DrawLine(innerRightBottomPen, intersection.Right - 2, intersection.Top - 1,
						intersection.Right - 2, intersection.Top);
				}
			}
		}
		#endregion DrawCornerHelper

		#region DrawBorderLineHelper
		/// <summary>
		/// Collapses rect to one edge line: near means left for vertical or top for horizontal. The
		/// far edge uses Right-1 or Bottom-1 because Rectangle.Right and Bottom are exclusive. For
		/// example, a vertical rect (10,0,6,200) gives the far line X=15 from Y 0 to 199, with the
		/// inner line at X=14.
		/// </summary>
		static private void DrawBorderLineHelper(Graphics g, Rectangle rect, Pen outerPen, Pen innerPen, bool near, bool isVertical)
		{
			Point p1 = rect.Location;
			Point p2 = new Point(rect.Right - 1, rect.Bottom - 1);

			if ((isVertical && near))
				p2.X = p1.X;
			else if (isVertical && !near)
				p1.X = p2.X;
			else if (!isVertical && near)
				p2.Y = p1.Y;
			else
				p1.Y = p2.Y;

			g.DrawLine(outerPen, p1, p2);

			if (innerPen != null)
			{
				// inflate by a pixel
				if (isVertical)
				{
					p1.X = p2.X = p1.X + (near ? 1 : -1);
				}
				else
				{
					p1.Y = p2.Y = p1.Y + (near ? 1 : -1);
				}

				g.DrawLine(innerPen, p1, p2);
			}
		}
		#endregion DrawBorderLineHelper

		#region StartDrag
		/// <summary>
		/// pt is in screen coordinates. The cursor is centered and capture taken only if the drag
		/// actually starts.
		/// </summary>
		internal void StartDrag(Point pt)
		{
			if (this.InitiateDrag(this.Control.PointToClient(pt), true))
			{
				this.CaptureMouseForElement(this);
			}
		}
		#endregion //StartDrag

		#region EndDrag
		/// <summary>
		/// The drag is ended first, and capture is released afterwards only if still held.
		/// </summary>
		internal void EndDrag(bool cancel)
		{
			this.ProcessEndDrag(cancel);

			if (this.HasCapture)
				this.ControlElement.TerminateCapture();
		}
		#endregion //EndDrag


		#endregion //Methods

		#region RectangleComparer Class

		private class RectangleComparer : IComparer
		{
			#region IComparer Members

			/// <summary>
			/// Orders rectangles by X, then Y. Intersections on one edge share that edge's
			/// coordinate, so the other axis puts them in order along the edge.
			/// </summary>
			int IComparer.Compare(object x, object y)
			{
				Rectangle r1 = (Rectangle)x;
				Rectangle r2 = (Rectangle)y;

				if (r1.X < r2.X) return -1;
				if (r1.X > r2.X) return 1;

				if (r1.Y < r2.Y) return -1;
				if (r1.Y > r2.Y) return 1;

				return 0;
			}

			#endregion
		}

		#endregion // RectangleComparer Class
	}
	#endregion SpliterControlUIElement Class
}
