// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System.Collections;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A named role of the style: appearances by state and border style; unset values come from its base role.
	/// </summary>
	public class UIRole
	{
		private string name;
		private UIRole baseRole;
		private Hashtable appearances = new Hashtable();

		internal UIRole( string name, UIRole baseRole )
		{
			this.name = name;
			this.baseRole = baseRole;
		}

		/// <summary>The role's name.</summary>
		public string Name { get { return this.name; } }

		internal UIElementBorderStyle OwnBorderStyle { get; set; }

		/// <summary>The border style of the role or of its base roles.</summary>
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				if ( UIElementBorderStyle.Default != this.OwnBorderStyle || null == this.baseRole )
					return this.OwnBorderStyle;

				return this.baseRole.BorderStyle;
			}
		}

		/// <summary>The button style of the role: the component role's style.</summary>
		public UIElementButtonStyle GetButtonStyle( ComponentRole componentRole )
		{
			return null == componentRole ? UIElementButtonStyle.Default : componentRole.ButtonStyle;
		}

		/// <summary>
		/// Resolves the requested properties from the state's appearance of the role, then of its base roles.
		/// </summary>
		public void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state )
		{
			for ( UIRole role = this; null != role; role = role.baseRole )
			{
				object stored = role.appearances[ state ];
				if ( null != stored )
					AppearanceData.Merge( ref appearance, ref requestedProps, (AppearanceData)stored );
			}
		}

		internal void SetAppearance( RoleState state, AppearanceData appearance )
		{
			this.appearances[ state ] = appearance;
		}
	}
}
