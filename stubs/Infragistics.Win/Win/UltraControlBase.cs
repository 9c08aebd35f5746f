// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// A control drawn and driven by its control element.
	/// </summary>
	public abstract class UltraControlBase : Control, IUltraControl
	{
		private int updateCount;

		/// <summary>
		/// Creates the control; it paints itself.
		/// </summary>
		protected UltraControlBase()
		{
			this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true );
		}

		/// <summary>The element that fills the control.</summary>
		protected abstract ControlUIElementBase ControlUIElement { get; }

		/// <summary>The role that styles the control; null when it is not styled.</summary>
		public virtual ComponentRole ComponentRole { get { return null; } }

		/// <summary>True between BeginUpdate and EndUpdate: the control does not paint.</summary>
		public bool IsUpdating { get { return this.updateCount > 0; } }

		/// <summary>Stops painting until EndUpdate.</summary>
		public void BeginUpdate()
		{
			this.updateCount++;
		}

		/// <summary>Resumes painting and repaints.</summary>
		public void EndUpdate()
		{
			this.updateCount--;
			if ( 0 == this.updateCount )
				this.Invalidate();
		}

		/// <summary>Draws the control element.</summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			if ( !this.IsUpdating )
				this.ControlUIElement.Draw( e.Graphics, e.ClipRectangle, true, AlphaBlendMode.Default );
		}

		/// <summary>Resizes the control element with the control.</summary>
		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			this.ControlUIElement.Rect = this.ClientRectangle;
			this.ControlUIElement.DirtyChildElements();
		}

		/// <summary>Routes the mouse down to the elements.</summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			this.ControlUIElement.ProcessMouseDown( e );
		}

		/// <summary>Routes the mouse move to the elements.</summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );
			this.ControlUIElement.ProcessMouseMove( e );
		}

		/// <summary>Routes the mouse up to the elements.</summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );
			this.ControlUIElement.ProcessMouseUp( e );
		}

		/// <summary>Tells the element under the mouse that the mouse left.</summary>
		protected override void OnMouseLeave( EventArgs e )
		{
			base.OnMouseLeave( e );
			this.ControlUIElement.ProcessMouseLeave();
		}

		/// <summary>Aborts the capture of an element when the control loses the mouse.</summary>
		protected override void OnMouseCaptureChanged( EventArgs e )
		{
			base.OnMouseCaptureChanged( e );
			this.ControlUIElement.ProcessCaptureLost();
		}

		/// <summary>Creates the control's accessible object.</summary>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new UltraControlAccessibleObject( this );
		}

		/// <summary>Called when a touch provider of the control's form is registered or unregistered.</summary>
		protected virtual void OnTouchProviderRegistrationChanged( Touch.ITouchProvider touchProvider, int touchProviderListVersion )
		{
			this.ControlUIElement.DirtyChildElements();
		}

		/// <summary>Called when a touch provider of the control's form is enabled or disabled.</summary>
		protected virtual void OnTouchProviderStateChange( bool invalidate )
		{
			if ( invalidate )
				this.ControlUIElement.DirtyChildElements();
		}

		internal void NotifyTouchProviderRegistrationChanged( Touch.ITouchProvider touchProvider, int touchProviderListVersion )
		{
			this.OnTouchProviderRegistrationChanged( touchProvider, touchProviderListVersion );
		}

		internal void NotifyTouchProviderStateChange()
		{
			this.OnTouchProviderStateChange( true );
		}

		/// <summary>
		/// The accessible object of an ultra control: its children are the control's child controls.
		/// </summary>
		public class UltraControlAccessibleObject : ControlAccessibleObject
		{
			/// <summary>Creates the accessible object of the control.</summary>
			public UltraControlAccessibleObject( UltraControlBase owner ) : base( owner )
			{
			}

			/// <summary>The number of child controls.</summary>
			public override int GetChildCount()
			{
				return this.Owner.Controls.Count;
			}

			/// <summary>The accessible object of a child control.</summary>
			public override AccessibleObject GetChild( int index )
			{
				return this.Owner.Controls[ index ].AccessibilityObject;
			}

			/// <summary>This object when the screen point is over the control, else null.</summary>
			public override AccessibleObject HitTest( int x, int y )
			{
				return this.Owner.RectangleToScreen( this.Owner.ClientRectangle ).Contains( x, y ) ? this : null;
			}
		}
	}
}
