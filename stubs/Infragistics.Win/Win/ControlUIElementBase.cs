// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The element that fills a control: it draws the control and routes its mouse to the elements.
	/// </summary>
	public abstract class ControlUIElementBase : UIElement
	{
		private const int TouchScalePercent = 150;

		private Control control;
		private IUltraControl ultraControl;
		private UIElement captureElement;
		private UIElement elementUnderMouse;

		/// <summary>
		/// Creates the element of the control; the ultra control styles it.
		/// </summary>
		protected ControlUIElementBase( Control control, IUltraControl ultraControl ) : base( null )
		{
			this.control = control;
			this.ultraControl = ultraControl;
		}

		/// <summary>The control the element fills.</summary>
		public override Control Control { get { return this.control; } }

		internal IUltraControl UltraControlInternal { get { return this.ultraControl; } }

		internal UIElement CaptureElement { get { return this.captureElement; } }

		/// <summary>True when a touch provider has put the control's form in touch mode.</summary>
		public bool AreTouchMetricsEnabled
		{
			get { return Touch.UltraTouchProvider.IsTouchEnabled( this.control ); }
		}

		/// <summary>
		/// Returns the extent enlarged for touch mode, plus the padding.
		/// </summary>
		public int AdjustForTouchMode( int extent, bool adjustByWidth, int padding )
		{
			if ( this.AreTouchMetricsEnabled )
				extent = extent * TouchScalePercent / 100;

			return extent + padding;
		}

		/// <summary>
		/// Returns the size enlarged for touch mode.
		/// </summary>
		public Size AdjustForTouchMode( Size size )
		{
			return new Size( this.AdjustForTouchMode( size.Width, true, 0 ), this.AdjustForTouchMode( size.Height, false, 0 ) );
		}

		/// <summary>
		/// Draws the control's elements over the invalid area.
		/// </summary>
		public void Draw( Graphics graphics, Rectangle invalidRect, bool doubleBuffer, AlphaBlendMode alphaBlendMode )
		{
			this.Rect = this.control.ClientRectangle;
			this.VerifyChildElements();

			using ( DrawCache drawCache = new DrawCache() )
			{
				if ( !doubleBuffer || this.Rect.IsEmpty )
				{
					this.DrawElement( graphics, invalidRect, alphaBlendMode, drawCache );
					return;
				}

				using ( BufferedGraphics buffer = BufferedGraphicsManager.Current.Allocate( graphics, this.Rect ) )
				{
					this.DrawElement( buffer.Graphics, invalidRect, alphaBlendMode, drawCache );
					buffer.Render( graphics );
				}
			}
		}

		/// <summary>
		/// Takes the mouse capture from the element that holds it.
		/// </summary>
		public void TerminateCapture()
		{
			UIElement element = this.captureElement;
			if ( null == element )
				return;

			this.captureElement = null;
			this.control.Capture = false;
			element.RaiseCaptureAborted();
		}

		internal void SetCapture( UIElement element )
		{
			this.captureElement = element;
			this.control.Capture = true;
		}

		internal void ProcessMouseDown( MouseEventArgs e )
		{
			this.VerifyChildElements();
			UIElement element = this.ElementFromPoint( e.Location ) ?? this;
			UIElement capture = null;
			element.RaiseMouseDown( e, ref capture );
			if ( null != capture )
				this.SetCapture( capture );
		}

		internal void ProcessMouseMove( MouseEventArgs e )
		{
			this.VerifyChildElements();
			UIElement element = this.captureElement;
			if ( null == element )
			{
				element = this.ElementFromPoint( e.Location );
				if ( element != this.elementUnderMouse )
				{
					if ( null != this.elementUnderMouse )
						this.elementUnderMouse.RaiseMouseEnterLeave( false );
					if ( null != element )
						element.RaiseMouseEnterLeave( true );
					this.elementUnderMouse = element;
				}

				if ( null == element )
					return;
			}

			element.RaiseMouseMove( e );
			this.control.Cursor = element.ResolveCursor( e.Location ) ?? Cursors.Default;
		}

		internal void ProcessMouseUp( MouseEventArgs e )
		{
			UIElement element = this.captureElement ?? this.ElementFromPoint( e.Location );
			if ( null != this.captureElement )
			{
				this.captureElement = null;
				this.control.Capture = false;
			}

			if ( null != element )
				element.RaiseMouseUp( e );
		}

		internal void ProcessMouseLeave()
		{
			if ( null != this.elementUnderMouse && null == this.captureElement )
			{
				this.elementUnderMouse.RaiseMouseEnterLeave( false );
				this.elementUnderMouse = null;
			}
		}

		internal void ProcessCaptureLost()
		{
			// The capture goes before the mouse up arrives too: only a capture still held after the
			// pending messages were handled was lost.
			if ( null == this.captureElement || !this.control.IsHandleCreated )
				return;

			this.control.BeginInvoke( new MethodInvoker( delegate
			{
				if ( null != this.captureElement && !this.control.Capture )
					this.TerminateCapture();
			} ) );
		}
	}
}
