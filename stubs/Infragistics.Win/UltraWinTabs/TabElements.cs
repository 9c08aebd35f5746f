// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The tab strip: a row of tabs from the first visible one, then the scroll and close buttons.
	/// </summary>
	internal class TabAreaUIElement : UIElement
	{
		private TabManager manager;
		private int firstVisibleIndex;
		private TabScrollButtonUIElement scrollButton;
		private TabCloseButtonUIElement closeButton;

		/// <summary>Creates the tab strip of the manager inside the parent.</summary>
		internal TabAreaUIElement( UIElement parent, TabManager manager ) : base( parent )
		{
			this.manager = manager;
			this.scrollButton = new TabScrollButtonUIElement( this );
			this.closeButton = new TabCloseButtonUIElement( this );
		}

		internal TabManager Manager { get { return this.manager; } }

		/// <summary>Lays out the visible tabs along the orientation, then the buttons at the end.</summary>
		protected override void PositionChildElements()
		{
			List<UIElement> oldElements = new List<UIElement>( this.ChildElements );
			this.ChildElements.Clear();

			ITabProvider provider = this.manager.Provider;
			int rowHeight = this.manager.RowHeight;
			int end = this.manager.IsVertical ? this.Rect.Height : this.Rect.Width;
			bool closeButtonShown = TabCloseButtonLocation.TabArea == provider.CloseButtonLocation;
			if ( closeButtonShown )
				end -= rowHeight;

			bool scrollButtonShown = ScrollButtonTypes.NextPrevious == this.manager.ScrollButtonTypesResolved;
			if ( scrollButtonShown )
				end -= 2 * rowHeight;
			else
				this.firstVisibleIndex = 0;

			this.firstVisibleIndex = Math.Max( 0, Math.Min( this.firstVisibleIndex, provider.Tabs.Count - 1 ) );
			int offset = 0;
			int index = 0;
			foreach ( ITabItem item in provider.Tabs )
			{
				if ( index++ < this.firstVisibleIndex )
					continue;

				int length = this.manager.GetTabLength( item );
				if ( offset + length > end )
					break;

				UIElement element = oldElements.Find( old => old is TabItemUIElement && ( (TabItemUIElement)old ).Item == item ) ?? new TabItemUIElement( this, item );
				element.Rect = this.Span( offset, length );
				this.ChildElements.Add( element );
				offset += length;
			}

			if ( scrollButtonShown )
			{
				this.scrollButton.Rect = this.Span( end, 2 * rowHeight );
				this.ChildElements.Add( this.scrollButton );
			}

			if ( closeButtonShown )
			{
				this.closeButton.Rect = this.Span( end + ( scrollButtonShown ? 2 * rowHeight : 0 ), rowHeight );
				this.ChildElements.Add( this.closeButton );
			}
		}

		/// <summary>Moves the first visible tab back or forward by one, keeping the last tab reachable.</summary>
		internal void Scroll( bool next )
		{
			this.firstVisibleIndex = next ? Math.Min( this.firstVisibleIndex + 1, this.manager.Provider.Tabs.Count - 1 ) : Math.Max( 0, this.firstVisibleIndex - 1 );
			this.DirtyChildElements();
		}

		private Rectangle Span( int offset, int length )
		{
			Rectangle rect = this.Rect;
			return this.manager.IsVertical
				? new Rectangle( rect.X, rect.Y + offset, rect.Width, length )
				: new Rectangle( rect.X + offset, rect.Y, length, rect.Height );
		}
	}

	/// <summary>
	/// One tab of the strip.
	/// </summary>
	internal class TabItemUIElement : UIElement
	{
		private TabAreaUIElement area;
		private ITabItem item;
		private bool mouseOver;

		/// <summary>Creates the element of the tab inside the tab strip.</summary>
		internal TabItemUIElement( TabAreaUIElement area, ITabItem item ) : base( area )
		{
			this.area = area;
			this.item = item;
		}

		internal ITabItem Item { get { return this.item; } }

		private ITabProvider Provider { get { return this.area.Manager.Provider; } }

		/// <summary>A line for flat tabs, a soft raised border otherwise.</summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return TabStyle.Flat == this.Provider.TabStyle ? UIElementBorderStyle.Solid : UIElementBorderStyle.RaisedSoft; }
			set { base.BorderStyle = value; }
		}

		/// <summary>The three sides away from the content.</summary>
		public override Border3DSide BorderSides
		{
			get
			{
				switch ( this.Provider.TabOrientation )
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						return Border3DSide.Left | Border3DSide.Bottom | Border3DSide.Right;
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						return Border3DSide.Left | Border3DSide.Top | Border3DSide.Bottom;
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						return Border3DSide.Right | Border3DSide.Top | Border3DSide.Bottom;
					default:
						return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right;
				}
			}
		}

		/// <summary>Resolves the tab's appearance in its selected and hot-tracked state, then the strip's.</summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ITabProvider provider = this.Provider;
			this.item.ResolveAppearance( ref appearance, ref requestedProps, this.item == provider.SelectedTabItem, provider.HotTrack && this.mouseOver );
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>Draws the text centred with its mnemonic, turned for vertical strips.</summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.RectInsideBorders;
			if ( !this.area.Manager.IsVertical )
			{
				TextRenderer.DrawText( drawParams.Graphics, this.item.Text, Control.DefaultFont, rect, drawParams.AppearanceData.ForeColor, TabManager.TextFlags );
				return;
			}

			Graphics graphics = drawParams.Graphics;
			GraphicsState state = graphics.Save();
			using ( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
			using ( SolidBrush brush = new SolidBrush( drawParams.AppearanceData.ForeColor ) )
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				format.HotkeyPrefix = HotkeyPrefix.Show;
				graphics.TranslateTransform( rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f );
				graphics.RotateTransform( 90 );
				graphics.DrawString( this.item.Text, Control.DefaultFont, brush, new RectangleF( -rect.Height / 2f, -rect.Width / 2f, rect.Height, rect.Width ), format );
			}

			graphics.Restore( state );
		}

		/// <summary>Selects the tab on a left click.</summary>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			if ( MouseButtons.Left != e.Button )
				return false;

			this.Provider.SelectedTabItem = this.item;
			this.area.Invalidate();
			return true;
		}

		/// <summary>Hot-tracks the tab.</summary>
		protected override void OnMouseEnter()
		{
			this.mouseOver = true;
			this.Invalidate();
		}

		/// <summary>Ends the hot-tracking of the tab.</summary>
		protected override void OnMouseLeave()
		{
			this.mouseOver = false;
			this.Invalidate();
		}

		/// <summary>The tab's own accessible object.</summary>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return this.item.AccessibilityObject;
		}
	}

	/// <summary>
	/// The buttons that scroll the tab strip to the previous and the next tab.
	/// </summary>
	public class TabScrollButtonUIElement : UIElement
	{
		private TabAreaUIElement area;

		/// <summary>Creates the scroll buttons of the tab strip.</summary>
		internal TabScrollButtonUIElement( TabAreaUIElement area ) : base( area )
		{
			this.area = area;
		}

		/// <summary>Draws the previous and next arrows.</summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			bool vertical = this.area.Manager.IsVertical;
			Rectangle rect = this.Rect;
			Size half = vertical ? new Size( rect.Width, rect.Height / 2 ) : new Size( rect.Width / 2, rect.Height );
			Point nextLocation = vertical ? new Point( rect.X, rect.Y + half.Height ) : new Point( rect.X + half.Width, rect.Y );
			using ( SolidBrush brush = new SolidBrush( drawParams.AppearanceData.ForeColor ) )
			{
				drawParams.Graphics.FillPolygon( brush, Arrow( new Rectangle( rect.Location, half ), vertical, false ) );
				drawParams.Graphics.FillPolygon( brush, Arrow( new Rectangle( nextLocation, half ), vertical, true ) );
			}
		}

		/// <summary>Scrolls back on a left click in the first half, forward in the second.</summary>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			if ( MouseButtons.Left != e.Button )
				return false;

			Rectangle rect = this.Rect;
			this.area.Scroll( this.area.Manager.IsVertical ? e.Y >= rect.Y + rect.Height / 2 : e.X >= rect.X + rect.Width / 2 );
			return true;
		}

		/// <summary>A push button that scrolls forward.</summary>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new TabButtonAccessibleObject( this, "Scroll", delegate { this.area.Scroll( true ); } );
		}

		private static Point[] Arrow( Rectangle rect, bool vertical, bool next )
		{
			Point center = new Point( rect.X + rect.Width / 2, rect.Y + rect.Height / 2 );
			int size = Math.Max( 2, Math.Min( rect.Width, rect.Height ) / 4 );
			int tip = next ? size / 2 : -size / 2;
			return vertical
				? new Point[] { new Point( center.X - size, center.Y - tip ), new Point( center.X + size, center.Y - tip ), new Point( center.X, center.Y + tip ) }
				: new Point[] { new Point( center.X - tip, center.Y - size ), new Point( center.X - tip, center.Y + size ), new Point( center.X + tip, center.Y ) };
		}
	}

	/// <summary>
	/// The button at the end of the tab strip that closes the selected tab.
	/// </summary>
	public class TabCloseButtonUIElement : UIElement
	{
		private TabAreaUIElement area;

		/// <summary>Creates the close button of the tab strip.</summary>
		internal TabCloseButtonUIElement( TabAreaUIElement area ) : base( area )
		{
			this.area = area;
		}

		/// <summary>Draws an X.</summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			Rectangle rect = this.Rect;
			Point center = new Point( rect.X + rect.Width / 2, rect.Y + rect.Height / 2 );
			int size = Math.Min( rect.Width, rect.Height ) / 6;
			using ( Pen pen = new Pen( drawParams.AppearanceData.ForeColor, 2 ) )
			{
				drawParams.Graphics.DrawLine( pen, center.X - size, center.Y - size, center.X + size, center.Y + size );
				drawParams.Graphics.DrawLine( pen, center.X - size, center.Y + size, center.X + size, center.Y - size );
			}
		}

		/// <summary>Tells the provider the button was clicked when the left button goes up over it.</summary>
		protected override bool OnMouseUp( MouseEventArgs e )
		{
			if ( MouseButtons.Left != e.Button || !this.Rect.Contains( e.Location ) )
				return false;

			this.area.Manager.Provider.OnCloseButtonClick();
			return true;
		}

		/// <summary>A push button that closes.</summary>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new TabButtonAccessibleObject( this, "Close", delegate { this.area.Manager.Provider.OnCloseButtonClick(); } );
		}
	}

	/// <summary>
	/// The accessible object of a button of the tab strip.
	/// </summary>
	internal class TabButtonAccessibleObject : AccessibleObject
	{
		private UIElement element;
		private string name;
		private MethodInvoker action;

		/// <summary>Creates the accessible button of the element that does the action.</summary>
		internal TabButtonAccessibleObject( UIElement element, string name, MethodInvoker action )
		{
			this.element = element;
			this.name = name;
			this.action = action;
		}

		/// <summary>The button's name.</summary>
		public override string Name { get { return this.name; } }

		/// <summary>A push button.</summary>
		public override AccessibleRole Role { get { return AccessibleRole.PushButton; } }

		/// <summary>The control's accessible object.</summary>
		public override AccessibleObject Parent { get { return this.element.Control.AccessibilityObject; } }

		/// <summary>The button's rectangle on the screen.</summary>
		public override Rectangle Bounds { get { return this.element.Control.RectangleToScreen( this.element.Rect ); } }

		/// <summary>Does the button's action.</summary>
		public override void DoDefaultAction()
		{
			this.action();
		}
	}
}
