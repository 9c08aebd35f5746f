// Stand-in for the maker's library Infragistics.Shared (not the original): written from its callers only.
using System;
using System.Runtime.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// Helpers that write and read properties of serialized objects.
	/// </summary>
	public class Utils
	{
		private Utils()
		{
		}

		/// <summary>
		/// Writes a property value under its name.
		/// </summary>
		public static void SerializeProperty( SerializationInfo info, string name, object value )
		{
			info.AddValue( name, value );
		}

		/// <summary>
		/// Reads an entry as the given type; returns the default when the entry holds null.
		/// </summary>
		public static object DeserializeProperty( SerializationEntry entry, Type type, object defaultValue )
		{
			object value = entry.Value;
			if ( null == value )
				return defaultValue;

			if ( type.IsInstanceOfType( value ) )
				return value;

			if ( type.IsEnum )
				return Enum.ToObject( type, value );

			return Convert.ChangeType( value, type );
		}
	}
}
