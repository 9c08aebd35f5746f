// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Shows a drag image in a small borderless topmost window that follows the drag.
	/// </summary>
	public class DragDropIndicatorManager : IDisposable
	{
		private Point offset;
		private Control control;
		private IndicatorForm form;

		/// <summary>
		/// Creates the indicator of a drag of the elements of the control; the offset moves the image from the drag point.
		/// </summary>
		public DragDropIndicatorManager( Point offset, UIElement[] elements, Orientation orientation, Control control, int indicatorCount )
		{
			this.offset = offset;
			this.control = control;
		}

		/// <summary>Sets the image the indicator shows.</summary>
		public void InitializeDragIndicator( Bitmap bitmap )
		{
			this.form = new IndicatorForm();
			this.form.BackgroundImage = bitmap;
			this.form.Size = bitmap.Size;
		}

		/// <summary>Shows the image at the screen point.</summary>
		public void ShowDragIndicator( Point location )
		{
			location.Offset( this.offset );
			this.form.Location = location;
			if ( !this.form.Visible )
				this.form.Show( this.control.FindForm() );
		}

		/// <summary>Hides the image.</summary>
		public void HideDragIndicator()
		{
			if ( null != this.form )
				this.form.Hide();
		}

		/// <summary>Closes the indicator window.</summary>
		public void Dispose()
		{
			if ( null != this.form )
				this.form.Dispose();

			this.form = null;
		}

		private class IndicatorForm : Form
		{
			internal IndicatorForm()
			{
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.TopMost = true;
			}

			protected override bool ShowWithoutActivation { get { return true; } }
		}
	}
}
