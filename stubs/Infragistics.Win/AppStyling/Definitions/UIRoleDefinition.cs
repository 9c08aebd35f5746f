// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// Defines a role a component registers: its name, base role, states and supported properties.
	/// </summary>
	public class UIRoleDefinition
	{
		private string name;
		private string baseRoleName;

		/// <summary>Creates the definition of a role.</summary>
		public UIRoleDefinition( string name, string baseRoleName, RoleState states, SupportedRoleProperties supportedProperties )
		{
			this.name = name;
			this.baseRoleName = baseRoleName;
		}

		/// <summary>The role's name.</summary>
		public string Name { get { return this.name; } }

		/// <summary>The name of the role it takes unset values from.</summary>
		public string BaseRoleName { get { return this.baseRoleName; } }
	}
}
