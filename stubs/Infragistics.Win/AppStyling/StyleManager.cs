// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
// The style lives in memory: it is set through this class, not loaded from a style library file.
using System;
using System.Collections;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The application's style: role appearances and border styles, button style, component properties,
	/// resolution order and view style. Every change raises StyleChanged.
	/// </summary>
	public class StyleManager
	{
		private static Hashtable baseRoleNames = new Hashtable();
		private static Hashtable componentProperties = new Hashtable();
		private static Hashtable roles = new Hashtable();
		private static Hashtable propertyValues = new Hashtable();
		private static ResolutionOrder resolutionOrder;
		private static ViewStyle viewStyle;
		private static UIElementButtonStyle buttonStyle;

		private StyleManager()
		{
		}

		/// <summary>Occurs when the style changes.</summary>
		public static event EventHandler StyleChanged;

		/// <summary>Which of the control's and the style's values wins.</summary>
		public static ResolutionOrder ResolutionOrder
		{
			get { return resolutionOrder; }
			set { resolutionOrder = value; OnStyleChanged(); }
		}

		/// <summary>The style's overall look.</summary>
		public static ViewStyle ViewStyle
		{
			get { return viewStyle; }
			set { viewStyle = value; OnStyleChanged(); }
		}

		/// <summary>The style's button style.</summary>
		public static UIElementButtonStyle ButtonStyle
		{
			get { return buttonStyle; }
			set { buttonStyle = value; OnStyleChanged(); }
		}

		/// <summary>
		/// Registers a component's roles, with their base roles, and its custom properties.
		/// </summary>
		public static void Register( string componentName, UIRoleDefinition[] roleDefinitions, AppStyleProperty[] properties )
		{
			foreach ( UIRoleDefinition definition in roleDefinitions )
				baseRoleNames[ definition.Name ] = definition.BaseRoleName;

			Hashtable byName = new Hashtable();
			foreach ( AppStyleProperty property in properties )
				byName[ property.Name ] = property;

			componentProperties[ componentName ] = byName;
		}

		/// <summary>Sets the appearance of a role in a state; empty colours stay unset.</summary>
		public static void SetRoleAppearance( string roleName, RoleState state, AppearanceData appearance )
		{
			GetRole( roleName ).SetAppearance( state, appearance );
			OnStyleChanged();
		}

		/// <summary>Sets the border style of a role.</summary>
		public static void SetRoleBorderStyle( string roleName, UIElementBorderStyle borderStyle )
		{
			GetRole( roleName ).OwnBorderStyle = borderStyle;
			OnStyleChanged();
		}

		/// <summary>
		/// Sets a registered custom property of a component; null clears it.
		/// </summary>
		/// <exception cref="ArgumentException">The property is not registered or the value is not of its type.</exception>
		public static void SetComponentProperty( string componentName, string propertyName, object value )
		{
			Hashtable byName = (Hashtable)componentProperties[ componentName ];
			AppStyleProperty property = null == byName ? null : (AppStyleProperty)byName[ propertyName ];
			if ( null == property )
				throw new ArgumentException( "No component " + componentName + " registered the property " + propertyName + ".", "propertyName" );
			if ( null != value && !property.PropertyType.IsInstanceOfType( value ) )
				throw new ArgumentException( "The property " + propertyName + " takes values of " + property.PropertyType + ".", "value" );

			propertyValues[ componentName + "." + propertyName ] = value;
			OnStyleChanged();
		}

		/// <summary>Clears the whole style; registrations stay.</summary>
		public static void Reset()
		{
			roles.Clear();
			propertyValues.Clear();
			resolutionOrder = ResolutionOrder.Default;
			viewStyle = ViewStyle.Default;
			buttonStyle = UIElementButtonStyle.Default;
			OnStyleChanged();
		}

		internal static object GetComponentProperty( string componentName, string propertyName )
		{
			return propertyValues[ componentName + "." + propertyName ];
		}

		internal static UIRole GetRole( string roleName )
		{
			UIRole role = (UIRole)roles[ roleName ];
			if ( null == role )
			{
				string baseRoleName = (string)baseRoleNames[ roleName ];
				role = new UIRole( roleName, null == baseRoleName ? null : GetRole( baseRoleName ) );
				roles[ roleName ] = role;
			}

			return role;
		}

		private static void OnStyleChanged()
		{
			EventHandler handler = StyleChanged;
			if ( null != handler )
				handler( null, EventArgs.Empty );
		}
	}
}
