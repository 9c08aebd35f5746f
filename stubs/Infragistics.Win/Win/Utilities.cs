// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Helpers shared by the controls.
	/// </summary>
	public class Utilities
	{
		private Utilities()
		{
		}

		/// <summary>
		/// True when the property is still requested.
		/// </summary>
		public static bool ShouldSetAppearanceProperty( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, AppearancePropFlags prop )
		{
			return prop == ( requestedProps & prop );
		}

		/// <summary>
		/// True when the code runs fully trusted and so may assert permissions.
		/// </summary>
		public static bool CanAssert
		{
			get { return AppDomain.CurrentDomain.IsFullyTrusted; }
		}

		/// <summary>
		/// Adds a filter that sees the application's messages.
		/// </summary>
		public static void AddMessageFilter( IMessageFilter filter )
		{
			Application.AddMessageFilter( filter );
		}

		/// <summary>
		/// Removes a filter added with AddMessageFilter.
		/// </summary>
		public static void RemoveMessageFilter( IMessageFilter filter )
		{
			Application.RemoveMessageFilter( filter );
		}
	}
}
