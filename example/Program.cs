/*
 * Builds an MDI parent with four text-box children, lets an UltraTabbedMdiManager show them as
 * tabs, then splits them into groups by moving tabs before running the message loop.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabbedMdi;

namespace Example
{
	// An MDI parent whose four children are tabs in three tab groups: Alpha and Delta, Gamma below them, Beta beside both.
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();

			Form parent = new Form();
			parent.Text = "UltraTabbedMdiManager example";
			parent.IsMdiContainer = true;
			parent.Size = new System.Drawing.Size( 800, 600 );

			UltraTabbedMdiManager manager = new UltraTabbedMdiManager();
			manager.AllowNestedTabGroups = DefaultableBoolean.True;
			manager.MdiParent = parent;

			string[] titles = { "&Alpha", "&Beta", "&Gamma", "&Delta" };
			for ( int i = 0; i < titles.Length; i++ )
			{
				Form child = new Form();
				child.Text = titles[ i ];
				child.MdiParent = parent;
				// Substring(1) drops the leading ampersand, so "&Alpha" gives the text "This is
				// Alpha."
				child.Controls.Add( new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = "This is " + titles[ i ].Substring( 1 ) + "." } );
				child.Show();
			}

			MdiTabGroup first = manager.TabGroups[ 0 ];
			// Moving Beta out shifts the remaining tabs down, so on the next line index 1 refers
			// to Gamma, not Delta.
			first.Tabs[ 1 ].MoveToNewGroup( Orientation.Vertical );
			first.Tabs[ 1 ].MoveToNewGroup( Orientation.Horizontal );

			Application.Run( parent );
		}
	}
}
