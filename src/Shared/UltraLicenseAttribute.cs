/*
 * Supplies the fixed table of product entries that this component's license attribute reports as
 * licensed with it. The static constructor calls GetProducts once. GetProducts derives two-digit
 * code suffixes from a hard-coded version and builds thirty entries. The internal constructor only
 * forwards the component name to the base attribute, and GetLicensedWithProducts hands back the
 * stored table, so every instance of the attribute shares one array.
 */
using System;


namespace Infragistics.Shared
{
	/// <summary>
	/// Infragistics.Shared.UltraLicenseAttribute 
	/// </summary> 
	[AttributeUsage(AttributeTargets.Class)]
	internal sealed class UltraLicenseAttribute : UltraLicenseBaseAttribute
	{
		/// <summary>
		/// Only the static constructor assigns this. Every instance shares it and it is returned
		/// directly, so any change a caller makes to its elements is seen by all later callers.
		/// </summary>
		private static readonly UltraProductInfoBase[] products;
	
		/// <summary>
		/// The runtime runs this once, before the first instance is created or any static member is
		/// used, so the table exists before GetLicensedWithProducts can be called. If GetProducts
		/// threw here, every later use of the type would fail with a TypeInitializationException.
		/// </summary>
		static UltraLicenseAttribute()
		{
			products = GetProducts();
		}

		// --------------------------------------------------------------------------------------------
		private static UltraProductInfoBase[] GetProducts( )
		{
			// The version is parsed from a literal, not read from the assembly, so the codes
			// change only when this string is edited. Its four parts parse as major 17, minor 1,
			// build 20171 and revision 1008, and only the first two are used below.
			System.Version versionInfo = new System.Version("17.1.20171.1008");

			// In an unchecked context these casts keep only the low eight bits, so a part above
			// 255 would wrap.
			byte major = ( byte )versionInfo.Major;
			byte minor = ( byte )versionInfo.Minor;

			// Worked through: 17 * 2 + 1 = 35, then 35 - 23 + 14 = 26. Each step up in major
			// raises the value by two, and each step up in minor raises it by one.
			int minorStartVal = ( ( major ) * 2 + minor ) - 23 + 14;

			// Thirty entries in ten groups of three. Each product name appears in two groups that
			// differ only in their code. One prefix is followed by minorStartVal - 3 and the other
			// by minorStartVal, each formatted with "00", so here "52" + "23" gives "5223" and
			// "91" + "26" gives "9126". A value under ten would be zero-padded, as in "05", and
			// one over 99 would add a third digit. Within a group the entries differ by their
			// CLR2x, CLR3x or CLR4x path and Guid, and each path carries the same Guid in both
			// groups. Every entry passes true, ProductType.NetAdvantage and the same major and
			// minor. The declared size must equal the number of initializers or the code will not
			// compile, so adding an entry means changing the 30 too.
			UltraProductInfoBase[] products = new UltraProductInfoBase[30] {
				new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x", "52" + (minorStartVal - 3).ToString("00"),
									new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.NetAdvantage, major, minor  ),
									
				new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x", "52" + (minorStartVal - 3).ToString("00"),
									new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x", "52" + (minorStartVal - 3).ToString("00"),
									new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.NetAdvantage, major, minor ),
				
				new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR2x", "91" + (minorStartVal).ToString("00"),
									new Guid("{B61E6CFB-CDE6-4E42-9164-0FBCBAA8A7A9}"), true, ProductType.NetAdvantage, major, minor  ),
				
				new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR3x", "91" + (minorStartVal).ToString("00"),
									new Guid("{0D4F3CEC-1B84-4990-990B-8A4B8159A8B5}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("Infragistics Ultimate", @"Infragistics\NetAdvantage\CLR4x", "91" + (minorStartVal).ToString("00"),
									new Guid("{FF3F5058-C056-4108-A51A-C46E7473A380}"), true, ProductType.NetAdvantage, major, minor ),
				
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "53" + (minorStartVal - 3).ToString("00"),
									new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "53" + (minorStartVal - 3).ToString("00"),
									new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "53" + (minorStartVal - 3).ToString("00"),
									new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.NetAdvantage, major, minor ),
				
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR2x", "92" + (minorStartVal).ToString("00"),
									new Guid("{FCF31B8B-A325-4C88-9D25-889697B7902C}"),true, ProductType.NetAdvantage, major, minor  ),
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR3x", "92" + (minorStartVal).ToString("00"),
									new Guid("{5DEBFEDC-01EA-40c5-8E82-1BC473248E95}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("Infragistics Professional", @"Infragistics\NetAdvantage\Net\CLR4x", "92" + (minorStartVal).ToString("00"),
									new Guid("{1A49E383-3A27-4f13-BCEB-7D07AA077E01}"), true, ProductType.NetAdvantage, major, minor ),
				
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "54" + (minorStartVal - 3).ToString("00"),
                                    new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "54" + (minorStartVal - 3).ToString("00"),
                                    new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "54" + (minorStartVal - 3).ToString("00"),
                                    new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.NetAdvantage, major, minor ),

				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR2x", "93" + (minorStartVal).ToString("00"),
                                    new Guid("{65FF9BF3-D092-44AE-8DF9-7538186926DD}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR3x", "93" + (minorStartVal).ToString("00"),
                                    new Guid("{99BEC9DA-FA15-4a26-8095-EC3CF1DEFA2A}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("NetAdvantage Select", @"Infragistics\NetAdvantage\Net\Full\CLR4x", "93" + (minorStartVal).ToString("00"),
                                    new Guid("{0EAA6A3D-8E4F-40DA-9876-6BFAC3C9659D}"), true, ProductType.NetAdvantage, major, minor ),

				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "28" + (minorStartVal - 3).ToString("00"),
                                    new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "28" + (minorStartVal - 3).ToString("00"),
                                    new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "28" + (minorStartVal - 3).ToString("00"),
                                    new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.NetAdvantage, major, minor ),
				
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR2x", "48" + (minorStartVal).ToString("00"),
                                    new Guid("{39AE5830-084D-4b09-9C1F-57D29568324A}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR3x", "48" + (minorStartVal).ToString("00"),
                                    new Guid("{58C891AB-DD19-447f-A216-ACCC66E89C5D}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("Infragistics Windows Forms", @"Infragistics\NetAdvantage\Net\Self\WinForms\CLR4x", "48" + (minorStartVal).ToString("00"),
                                    new Guid("{BDA9BEE1-767F-4AB3-8BA2-A33CC3164FE4}"), true, ProductType.NetAdvantage, major, minor ),

				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "57" + (minorStartVal - 3).ToString("00"),
                                    new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "57" + (minorStartVal - 3).ToString("00"),
                                    new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "57" + (minorStartVal - 3).ToString("00"),
                                    new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.NetAdvantage, major, minor ),

				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR2x", "95" + (minorStartVal).ToString("00"),
                                    new Guid("{EC1C0DCF-1A52-4AE9-9CDC-CB3A9501AFDD}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR3x", "95" + (minorStartVal).ToString("00"),
                                    new Guid("{1F5E9CDC-67B7-456c-AF35-9D79D498BA0A}"), true, ProductType.NetAdvantage, major, minor ),
				new UltraProductInfo("NetAdvantage Win Client", @"Infragistics\NetAdvantage\Net\Full\WinForms\CLR4x", "95" + (minorStartVal).ToString("00"),
                                    new Guid("{54AF595E-C8B0-4a16-8CA0-B9E936A8231F}"), true, ProductType.NetAdvantage, major, minor ),
            };

			// Each call builds a new array, but only the static constructor calls this, so a
			// single table exists per type initialization.
			return products;
		}
		// --------------------------------------------------------------------------------------------

		#region Constructors

		internal UltraLicenseAttribute(string componentName) : base(componentName)
		{
		}

		#endregion //Constructors

        #region IUltraLicenseInfo Members

        /// <summary>
        /// Returns the table built at type initialization, not a copy, so every instance and every
        /// call gets the same array.
        /// </summary>
        public override UltraProductInfoBase[] GetLicensedWithProducts()
        {
            // Get the list of products licensed with this component.
            return products;
        }

        #endregion        
	}
}
