// Stand-in for the maker's library Infragistics.Shared (not the original): written from its callers only.
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// Holds strings that replace an assembly's resource strings.
	/// </summary>
	public class ResourceCustomizer
	{
		private Hashtable strings = new Hashtable();

		/// <summary>
		/// Replaces the resource string of the name; null removes the replacement.
		/// </summary>
		public void SetCustomizedString( string name, string customizedString )
		{
			if ( null == customizedString )
				this.strings.Remove( name );
			else
				this.strings[ name ] = customizedString;
		}

		/// <summary>
		/// Returns the replacement of the resource string of the name, or null.
		/// </summary>
		public string GetCustomizedString( string name )
		{
			return (string)this.strings[ name ];
		}
	}
}
