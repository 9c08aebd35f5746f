// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Resolved property values cached by index.
	/// </summary>
	public class PropertyCache
	{
		private object[] values;
		private bool[] cached;

		/// <summary>Creates a cache of the number of properties.</summary>
		public PropertyCache( int count )
		{
			this.values = new object[ count ];
			this.cached = new bool[ count ];
		}

		/// <summary>Caches a value.</summary>
		public void CachePropertyValue( int index, object value )
		{
			this.values[ index ] = value;
			this.cached[ index ] = true;
		}

		/// <summary>Gets a cached value; false when it is not cached.</summary>
		public bool GetCachedProperty( int index, out object value )
		{
			value = this.values[ index ];
			return this.cached[ index ];
		}

		/// <summary>Forgets every cached value.</summary>
		public void ClearCachedPropertyValues()
		{
			System.Array.Clear( this.values, 0, this.values.Length );
			System.Array.Clear( this.cached, 0, this.cached.Length );
		}
	}
}
