// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// A rectangular part of a control that positions its children, draws itself and handles the mouse.
	/// </summary>
	public abstract class UIElement : IDisposable
	{
		private UIElement parent;
		private Rectangle rect;
		private List<UIElement> childElements = new List<UIElement>();
		private bool childElementsDirty = true;
		private UIElementBorderStyle borderStyle;
		private AccessibleObject accessibilityInstance;

		/// <summary>
		/// Creates an element inside its parent.
		/// </summary>
		protected UIElement( UIElement parent )
		{
			this.parent = parent;
		}

		#region Properties

		/// <summary>The element this one sits in.</summary>
		public UIElement Parent { get { return this.parent; } }

		/// <summary>The control the element is drawn on.</summary>
		public virtual Control Control { get { return null == this.parent ? null : this.parent.Control; } }

		/// <summary>The element of the whole control.</summary>
		public ControlUIElementBase ControlElement
		{
			get
			{
				UIElement element = this;
				while ( null != element.parent )
					element = element.parent;

				return element as ControlUIElementBase;
			}
		}

		/// <summary>The component that styles the control's elements.</summary>
		public IUltraControl UltraControl
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;
				return null == controlElement ? null : controlElement.UltraControlInternal;
			}
		}

		/// <summary>The element's rectangle in the control's client coordinates.</summary>
		public Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				if ( this.rect == value )
					return;

				this.rect = value;
				this.childElementsDirty = true;
			}
		}

		/// <summary>The rectangle less the borders.</summary>
		public Rectangle RectInsideBorders
		{
			get
			{
				UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths( this.BorderStyle, this.BorderSides );
				return new Rectangle( this.rect.X + widths.Left, this.rect.Y + widths.Top,
					Math.Max( 0, this.rect.Width - widths.Left - widths.Right ),
					Math.Max( 0, this.rect.Height - widths.Top - widths.Bottom ) );
			}
		}

		/// <summary>The elements inside this one; the last one is on top.</summary>
		public List<UIElement> ChildElements { get { return this.childElements; } }

		/// <summary>True when the element and its control accept input.</summary>
		public virtual bool Enabled
		{
			get { return null == this.parent ? null != this.Control && this.Control.Enabled : this.parent.Enabled; }
		}

		/// <summary>The style of the element's borders.</summary>
		public virtual UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; }
		}

		/// <summary>The sides the borders are drawn on.</summary>
		public virtual Border3DSide BorderSides { get { return Border3DSide.All; } }

		/// <summary>The application style role the element's appearance comes from, or null.</summary>
		public virtual UIRole UIRole { get { return null; } }

		/// <summary>True when the element has an area that resizes something.</summary>
		public virtual bool Adjustable { get { return false; } }

		/// <summary>True when the element holds the mouse capture.</summary>
		public bool HasCapture
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;
				return null != controlElement && controlElement.CaptureElement == this;
			}
		}

		/// <summary>The accessible object of the element, or null when it has none.</summary>
		public AccessibleObject AccessibilityInstance
		{
			get
			{
				if ( null == this.accessibilityInstance )
					this.accessibilityInstance = this.CreateAccessibilityInstance();

				return this.accessibilityInstance;
			}
		}

		#endregion // Properties

		#region Virtual methods

		/// <summary>True when the point is in the element's adjustable area.</summary>
		public virtual bool PointInAdjustableArea( Point point )
		{
			return false;
		}

		/// <summary>The cursor over the adjustable area, or null.</summary>
		public virtual Cursor GetAdjustableCursor( Point point )
		{
			return null;
		}

		/// <summary>Creates the accessible object of the element; null when it has none.</summary>
		protected virtual AccessibleObject CreateAccessibilityInstance()
		{
			return null;
		}

		/// <summary>Positions the child elements inside the rectangle.</summary>
		protected virtual void PositionChildElements()
		{
		}

		/// <summary>
		/// Resolves the requested appearance: the element's role first, then its parent, then the control's colours.
		/// </summary>
		protected virtual void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UIRole role = this.UIRole;
			if ( null != role )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			if ( null != this.parent )
			{
				this.parent.InitAppearance( ref appearance, ref requestedProps );
				return;
			}

			Control control = this.Control;
			if ( null == control )
				return;

			AppearanceData controlColors = new AppearanceData();
			controlColors.BackColor = control.BackColor;
			controlColors.ForeColor = control.ForeColor;
			AppearanceData.Merge( ref appearance, ref requestedProps, controlColors );
		}

		/// <summary>Fills the rectangle with the back colour.</summary>
		protected virtual void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			if ( drawParams.AppearanceData.BackColor.IsEmpty )
				return;

			using ( SolidBrush brush = new SolidBrush( drawParams.AppearanceData.BackColor ) )
				drawParams.Graphics.FillRectangle( brush, this.rect );
		}

		/// <summary>Draws the borders.</summary>
		protected virtual void DrawBorders( ref UIElementDrawParams drawParams )
		{
			drawParams.DrawBorders( this.BorderStyle, this.BorderSides, this.rect );
		}

		/// <summary>Draws the content over the back colour.</summary>
		protected virtual void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>Called when the mouse goes down on the element; returns true when it handled it.</summary>
		protected virtual bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			return false;
		}

		/// <summary>Called when the mouse goes up on the element; returns true when it handled it.</summary>
		protected virtual bool OnMouseUp( MouseEventArgs e )
		{
			return false;
		}

		/// <summary>Called when the mouse moves over the element or while it has capture.</summary>
		protected virtual void OnMouseMove( MouseEventArgs e )
		{
		}

		/// <summary>Called when the mouse enters the element.</summary>
		protected virtual void OnMouseEnter()
		{
		}

		/// <summary>Called when the mouse leaves the element.</summary>
		protected virtual void OnMouseLeave()
		{
		}

		/// <summary>Called when the element loses the mouse capture.</summary>
		protected virtual void OnCaptureAborted()
		{
		}

		/// <summary>Releases the element and its children.</summary>
		public virtual void Dispose()
		{
			foreach ( UIElement child in this.childElements )
				child.Dispose();

			this.childElements.Clear();
		}

		#endregion // Virtual methods

		#region Methods

		/// <summary>Gives the mouse capture to the element.</summary>
		public void CaptureMouseForElement( UIElement element )
		{
			this.ControlElement.SetCapture( element );
		}

		/// <summary>Marks the children for repositioning and repaints the element.</summary>
		public void DirtyChildElements()
		{
			this.childElementsDirty = true;
			this.Invalidate();
		}

		/// <summary>Repaints the element.</summary>
		public void Invalidate()
		{
			Control control = this.Control;
			if ( null != control )
				control.Invalidate( this.rect );
		}

		/// <summary>Returns the first element of the type inside this one.</summary>
		public UIElement GetDescendant( Type type )
		{
			this.VerifyChildElements();
			foreach ( UIElement child in this.childElements )
			{
				if ( type.IsInstanceOfType( child ) )
					return child;

				UIElement descendant = child.GetDescendant( type );
				if ( null != descendant )
					return descendant;
			}

			return null;
		}

		/// <summary>Returns the accessible object of the innermost element at the screen point that has one.</summary>
		public AccessibleObject HitTest( int x, int y )
		{
			this.VerifyChildElements();
			UIElement element = this.ElementFromPoint( this.Control.PointToClient( new Point( x, y ) ) );
			while ( null != element && null == element.AccessibilityInstance )
				element = element.parent;

			return null == element ? null : element.AccessibilityInstance;
		}

		internal void VerifyChildElements()
		{
			if ( this.childElementsDirty )
			{
				this.childElementsDirty = false;
				this.PositionChildElements();
			}

			foreach ( UIElement child in this.childElements )
				child.VerifyChildElements();
		}

		internal UIElement ElementFromPoint( Point point )
		{
			if ( !this.rect.Contains( point ) )
				return null;

			for ( int i = this.childElements.Count - 1; i >= 0; i-- )
			{
				UIElement element = this.childElements[ i ].ElementFromPoint( point );
				if ( null != element )
					return element;
			}

			return this;
		}

		internal void DrawElement( Graphics graphics, Rectangle invalidRect, AlphaBlendMode alphaBlendMode, DrawCache drawCache )
		{
			if ( this.rect.IsEmpty || !this.rect.IntersectsWith( invalidRect ) )
				return;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requested = AppearancePropFlags.AllRender;
			this.InitAppearance( ref appearance, ref requested );

			if ( AlphaBlendMode.Disabled == alphaBlendMode && !appearance.BackColor.IsEmpty )
				appearance.BackColor = Color.FromArgb( 255, appearance.BackColor );

			UIElementDrawParams drawParams = new UIElementDrawParams( graphics, appearance, invalidRect, drawCache );
			this.DrawBackColor( ref drawParams );
			this.DrawBorders( ref drawParams );
			this.DrawForeground( ref drawParams );

			foreach ( UIElement child in this.childElements )
				child.DrawElement( graphics, invalidRect, alphaBlendMode, drawCache );
		}

		internal Cursor ResolveCursor( Point point )
		{
			Cursor cursor = this.Adjustable && this.PointInAdjustableArea( point ) ? this.GetAdjustableCursor( point ) : null;
			if ( null != cursor )
				return cursor;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requested = AppearancePropFlags.Cursor;
			this.InitAppearance( ref appearance, ref requested );
			return appearance.Cursor;
		}

		internal bool RaiseMouseDown( MouseEventArgs e, ref UIElement captureMouseForElement )
		{
			bool adjustableArea = this.Adjustable && this.PointInAdjustableArea( e.Location );
			for ( UIElement element = this; null != element; element = element.parent )
			{
				if ( element.OnMouseDown( e, adjustableArea && element == this, ref captureMouseForElement ) )
					return true;
			}

			return false;
		}

		internal void RaiseMouseUp( MouseEventArgs e )
		{
			for ( UIElement element = this; null != element; element = element.parent )
			{
				if ( element.OnMouseUp( e ) )
					return;
			}
		}

		internal void RaiseMouseMove( MouseEventArgs e )
		{
			this.OnMouseMove( e );
		}

		internal void RaiseMouseEnterLeave( bool enter )
		{
			if ( enter )
				this.OnMouseEnter();
			else
				this.OnMouseLeave();
		}

		internal void RaiseCaptureAborted()
		{
			this.OnCaptureAborted();
		}

		#endregion // Methods
	}
}
