// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// A provider that puts the controls of a form in touch mode.
	/// </summary>
	public interface ITouchProvider
	{
		/// <summary>The form whose controls the provider serves.</summary>
		Control ContainingControl { get; }

		/// <summary>True when touch mode is on.</summary>
		bool Enabled { get; }
	}

	/// <summary>
	/// A component that turns touch mode on for the controls of its containing control.
	/// </summary>
	public class UltraTouchProvider : Component, ITouchProvider
	{
		private static ArrayList providers = new ArrayList();
		private static int listVersion;

		private Control containingControl;
		private bool enabled = true;

		/// <summary>The form whose controls the provider serves.</summary>
		public Control ContainingControl
		{
			get { return this.containingControl; }
			set
			{
				if ( this.containingControl == value )
					return;

				Control old = this.containingControl;
				this.containingControl = value;
				if ( null == old )
					providers.Add( this );
				else if ( null == value )
					providers.Remove( this );

				listVersion++;
				this.NotifyControls( old, true );
				this.NotifyControls( value, true );
			}
		}

		/// <summary>True when touch mode is on.</summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if ( this.enabled == value )
					return;

				this.enabled = value;
				this.NotifyControls( this.containingControl, false );
			}
		}

		/// <summary>True when an enabled provider serves the form of the control.</summary>
		public static bool IsTouchEnabled( Control control )
		{
			Control form = control.FindForm();
			foreach ( ITouchProvider provider in providers )
			{
				if ( provider.Enabled && null != form && provider.ContainingControl == form )
					return true;
			}

			return false;
		}

		/// <summary>Unregisters the provider.</summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				this.ContainingControl = null;

			base.Dispose( disposing );
		}

		private void NotifyControls( Control parent, bool registration )
		{
			if ( null == parent )
				return;

			foreach ( Control control in parent.Controls )
			{
				UltraControlBase ultraControl = control as UltraControlBase;
				if ( null != ultraControl && registration )
					ultraControl.NotifyTouchProviderRegistrationChanged( this, listVersion );
				else if ( null != ultraControl )
					ultraControl.NotifyTouchProviderStateChange();

				this.NotifyControls( control, registration );
			}
		}
	}
}
