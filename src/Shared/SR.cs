/*
 * Looks up strings and other resources by name through one lazily created loader that holds a
 * ResourceManager for each configured base name. String lookups first ask a resource customizer
 * for an override, unless the uncustomized variants are used. They then fall back to the managers
 * in order and may format the result with arguments. Object lookups skip the customizer. A missing
 * string comes back empty and a missing object comes back null.
 */
namespace Infragistics.Shared 
{
	using System;
	using System.Resources;
	using System.Reflection;
	using System.Threading;
	using System.Globalization;
	using System.Windows.Forms;

	internal sealed class SR
	{
		/// <summary>
		/// GetLoader creates this on first use, and every static lookup then shares it.
		/// </summary>
		static SR loader = null;
		System.Resources.ResourceManager[] resources = null;

		private SR()
		{
			string baseName			= @"Infragistics.Win.UltraWinTabbedMdi.strings";
			// Splitting on semicolons allows several base names. Empty parts are skipped, so
			// "a;;b" gives two managers, and the counting pass keeps the array free of null slots.
			string[] splitBaseNames = baseName.Split(';');
			int arraySize = 0;

			foreach (string baseNameVar in splitBaseNames)
			{
				if (baseNameVar != null && baseNameVar.Length > 0)
					arraySize++;
			}

			resources = new ResourceManager[arraySize];

			Assembly executingAssembly	= GetType().Assembly;  
			
			int resourceNdx=0;

			foreach (string baseNameVar in splitBaseNames)
			{
				if (baseNameVar != null && baseNameVar.Length > 0)
					resources[resourceNdx++] = new ResourceManager(baseNameVar, executingAssembly);  						
			}
		}

		/// <summary>
		/// Checks, locks on the SR type and checks again, so threads that race on first use build
		/// only one loader.
		/// </summary>
		private static SR GetLoader()
		{
 			if (loader == null) 
			{
 				Type type = typeof(SR);
 				System.Threading.Monitor.Enter(type);
 				try 
				{
 					if (loader == null) 
						loader = new SR();
 				}
 				finally 
				{
 					Monitor.Exit(type);
 				}
 			}

			return loader;
		}

		public static string GetString(string name) 
		{
			return GetString(null, name, null);
		}

		public static string GetString(string name, params object[] args) 
		{
			return GetString(null, name, args);
		}

		public static string GetString(CultureInfo culture, string name) 
		{
			return GetString(culture, name, null);
		}

		public static string GetString(CultureInfo culture, string name, params object[] args) 
		{
			return GetStringHelper(true, culture, name, args);
		}

		private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args) 
		{
			string resourceString = null;
			// A non-null customized string wins and skips the resource managers; null means there
			// is no override.
			if (allowCustomizedStrings)
				resourceString = global::ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

			if (resourceString == null)
			{
				SR sys = GetLoader();
				if (sys == null)
					return string.Empty;		
				resourceString = sys.GetString(name, culture);

				if (resourceString == null)
					resourceString = String.Empty;
			}

			// Formatting happens only with at least one argument and a string longer than two
			// characters. "{0}" (three characters) is formatted but "ab" is not, and a format
			// failure leaves the string unformatted.
			if (args != null && args.Length > 0 && resourceString.Length > 2) 
			{
				// can't fix certain strings that contain {0}, like Picker's MinMaxErrorMessage
				try 
				{
					resourceString = String.Format((IFormatProvider)null, resourceString, args);
				}
				catch
				{			
				}
			}

			return resourceString;
		}				

		/// <summary>
		/// The first manager in base-name order that has the name wins; a null culture lets
		/// ResourceManager use the current UI culture.
		/// </summary>
		private string GetString(string name, CultureInfo culture)
		{
			for (int i=0; i < resources.Length; i++)
			{
				string s = resources[i].GetString(name, culture);
				if (s != null)
					return s;
			}
			return null;	
		}		

		// Methods corresponding to GetString that do NOT allow the strings to be customized.

		public static string GetUncustomizedString(string name) 
		{
			return GetUncustomizedString(null, name, null);
		}

		public static string GetUncustomizedString(string name, params object[] args) 
		{
			return GetUncustomizedString(null, name, args);
		}

		public static string GetUncustomizedString(CultureInfo culture, string name) 
		{
			return GetUncustomizedString(culture, name, null);
		}

		public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args) 
		{
			return GetStringHelper(false, culture, name, args);
		}
            
		//==== Non-string resources =====================================
        
		public static Object GetObject(string name) 
		{
			return GetObject(null, name);
		}

		public static Object GetObject(CultureInfo culture, string name) 
		{
			SR sys = GetLoader();
			if (sys == null)
				return null;
			return sys.GetObject(name, culture);
		}

		private object GetObject(string name, CultureInfo culture) 
		{
			for (int i=0; i < resources.Length; i++)
			{
				object o = resources[i].GetObject(name, culture);
				if (o != null)
					return o;
			}
			return null;	
		}
	}
}
