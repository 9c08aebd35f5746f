// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The appearance properties an element is drawn with.
	/// </summary>
	[Flags]
	public enum AppearancePropFlags
	{
		/// <summary>Back colour.</summary>
		BackColor = 1,
		/// <summary>Fore colour.</summary>
		ForeColor = 2,
		/// <summary>Border colour.</summary>
		BorderColor = 4,
		/// <summary>Base colour of 3D borders.</summary>
		BorderColor3DBase = 8,
		/// <summary>Cursor.</summary>
		Cursor = 16,
		/// <summary>Every property that drawing uses.</summary>
		AllRender = BackColor | ForeColor | BorderColor | BorderColor3DBase,
	}

	/// <summary>
	/// Resolved appearance values; an empty colour or a null cursor is unset.
	/// </summary>
	public struct AppearanceData
	{
		/// <summary>Back colour.</summary>
		public Color BackColor;
		/// <summary>Fore colour.</summary>
		public Color ForeColor;
		/// <summary>Border colour.</summary>
		public Color BorderColor;
		/// <summary>Base colour of 3D borders.</summary>
		public Color BorderColor3DBase;
		/// <summary>Cursor.</summary>
		public Cursor Cursor;

		/// <summary>
		/// Copies the properties that are both requested and set in the source, and removes them from the request.
		/// </summary>
		public static void Merge( ref AppearanceData target, ref AppearancePropFlags requested, AppearanceData source )
		{
			if ( Take( ref requested, AppearancePropFlags.BackColor, !source.BackColor.IsEmpty ) )
				target.BackColor = source.BackColor;
			if ( Take( ref requested, AppearancePropFlags.ForeColor, !source.ForeColor.IsEmpty ) )
				target.ForeColor = source.ForeColor;
			if ( Take( ref requested, AppearancePropFlags.BorderColor, !source.BorderColor.IsEmpty ) )
				target.BorderColor = source.BorderColor;
			if ( Take( ref requested, AppearancePropFlags.BorderColor3DBase, !source.BorderColor3DBase.IsEmpty ) )
				target.BorderColor3DBase = source.BorderColor3DBase;
			if ( Take( ref requested, AppearancePropFlags.Cursor, null != source.Cursor ) )
				target.Cursor = source.Cursor;
		}

		private static bool Take( ref AppearancePropFlags requested, AppearancePropFlags prop, bool isSet )
		{
			if ( !isSet || 0 == ( requested & prop ) )
				return false;

			requested &= ~prop;
			return true;
		}
	}
}
