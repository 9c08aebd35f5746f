using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabbedMdi;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace Infragistics.Win.UltraWinTabbedMdi.Tests
{
	// A shown MDI parent with an UltraTabbedMdiManager, as a program sets one up.
	internal sealed class TestMdi : IDisposable
	{
		internal readonly Form Parent = new Form();
		internal readonly UltraTabbedMdiManager Manager = new UltraTabbedMdiManager();

		internal TestMdi( params string[] titles )
		{
			this.Parent.IsMdiContainer = true;
			// A fixed 800 by 600 parent keeps the sizes and clamps in the tests the same on every
			// run.
			this.Parent.StartPosition = FormStartPosition.Manual;
			this.Parent.Bounds = new Rectangle( 0, 0, 800, 600 );
			this.Manager.MdiParent = this.Parent;
			this.Parent.Show();
			foreach ( string title in titles )
				this.AddChild( title );
		}

		internal MdiClient MdiClient
		{
			get
			{
				// Returns null only if the parent holds no MDI client.
				foreach ( Control control in this.Parent.Controls )
					if ( control is MdiClient )
						return (MdiClient)control;
				return null;
			}
		}

		internal Form AddChild( string title )
		{
			Form child = new Form();
			child.Text = title;
			child.MdiParent = this.Parent;
			child.Show();
			// The manager makes the tab for the child while messages are pumped.
			Pump();
			return child;
		}

		internal MdiTab Tab( string title )
		{
			// Searching every nested group finds tabs that were moved into nested groups. Returns
			// null once the form is closed.
			foreach ( MdiTabGroup tabGroup in this.Manager.TabGroups.GetNestedTabGroups( true ) )
				foreach ( MdiTab tab in tabGroup.Tabs )
					if ( tab.Text == title )
						return tab;
			return null;
		}

		// Calls a protected member the way WinForms calls it on a control.
		internal static object Call( object target, string method, params object[] args )
		{
			// The first type up the chain that declares the name wins, so protected members of
			// base classes are found too.
			for ( Type type = target.GetType(); null != type; type = type.BaseType )
			{
				MethodInfo info = type.GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly );
				if ( null != info )
					return info.Invoke( target, args );
			}

			// A renamed member makes the test fail here rather than pass without running.
			throw new MissingMethodException( method );
		}

		internal static void Pump()
		{
			// Handling one message can post others, so the loop runs a few times to let layout and
			// activation settle.
			for ( int i = 0; i < 5; i++ )
				Application.DoEvents();
		}

		public void Dispose()
		{
			this.Manager.Dispose();
			this.Parent.Dispose();
		}
	}
}
