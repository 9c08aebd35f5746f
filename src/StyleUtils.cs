/*
 * Describes the tabbed MDI manager's styling roles and custom style properties as flat object
 * tables, builds role definitions and property descriptors from them, and caches resolved style
 * values. Role records have five fields and property records six, and both are read by stride
 * arithmetic, so each enum value must equal the position of its record. Manager-level values are
 * cached in the manager's ComponentRole under CustomProperty and CachedProperty indexes, which
 * share one index range. Tab-group values are resolved here and stored in each MdiTabGroup's own
 * PropertyCache. Reads check the cache first and compute and store on a miss, and
 * DirtyCachedPropertyVals empties both caches so the next read recomputes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;


namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Helper class for for roling
	/// </summary>
	internal class StyleUtils
	{
		/// <summary>
		/// Component role name for UltraTabbedMdi since it has default states.
		/// </summary>
		internal const string UltraTabbedMdiManagerRoleName = "UltraTabbedMdiManager";

		#region Role Constants

		/// <summary>
		/// Number of consecutive array slots that make up one role record in GetRoleInfo. Record k
		/// starts at k * 5, so the 18 records fill 90 slots.
		/// </summary>
		internal const int ROLES_STEP = 5;

		/// <summary>
		/// Offsets of each field inside a role record, added to k * ROLES_STEP. For example, the
		/// base role name of record 11 (SplitterBarVert) sits at 11 * 5 + 2 = 57.
		/// </summary>
		internal const int ROLES_ROLE_ENUM = 0;
		internal const int ROLES_ROLE_NAME = 1;
		internal const int ROLES_BASE_ROLE_NAME = 2;
		internal const int ROLES_STATES = 3;
		internal const int ROLES_SUPPORTED_PROPS = 4;
		#endregion // Role Constants
			
		#region Prop Constants

		/// <summary>
		/// Number of consecutive array slots that make up one property record in
		/// GetCustomPropertiesInfo. Record i starts at i * 6.
		/// </summary>
		internal const int PROPS_STEP = 6;

		/// <summary>
		/// Offsets of each field inside a property record. For example, the name of HotTrack (value
		/// 1) is read from 1 * 6 + 0 = 6.
		/// </summary>
		internal const int PROPS_PROP_NAME = 0;
		internal const int PROPS_PROP_TYPE = 1;
		internal const int PROPS_PROP_DEFAULT = 2;
		internal const int PROPS_PROP_CONVERTER = 3;
		internal const int PROPS_PROP_CONSTRAINT = 4;
		internal const int PROPS_PROP_DESC = 5;
		#endregion // Prop Constants	
			
		#region CachedProps
		/// <summary>
		/// Own member enumeraion because StyleUtilities.CachedPropertyPurposeType
		/// enumeration comes with unncessary fields such as BaseColor, BackColor and
		/// ForeColor.
		/// </summary>
		internal enum CachedProperty
		{
			/// <summary>
			/// Starts at 3 so that it follows CustomProperty.LastValue (2). Both enums are cast to
			/// int and used as indexes into the same ComponentRole cache, so overlapping values
			/// would make two properties share one slot.
			/// </summary>
			BorderSplitter = 3,

			/// <summary>
			/// Marks the highest index in this enum and serves as the boundary for adding members.
			/// </summary>
			LastValue = BorderSplitter,
		}

		/// <summary>
		/// Each value is both a cache index in the ComponentRole and the record number in
		/// GetCustomPropertiesInfo, so the order must match that table.
		/// </summary>
		internal enum CustomProperty
		{
			TabStyle = 0,
			HotTrack = 1,
			ViewStyle = 2,

			/// <summary>
			/// OutputUnsetCachedProps compares indexes against this value to decide whether an
			/// index names a CustomProperty or a CachedProperty.
			/// </summary>
			LastValue = ViewStyle,
		}

		/// <summary>
		/// Each value equals the position of its record in GetRoleInfo and is passed as an int to
		/// ComponentRole.GetRole, so inserting or reordering members means changing the table in
		/// step.
		/// </summary>
		internal enum Role
		{
			TabItemVertLeft = 0,
			TabItemVertRight = 1,
			TabItemHorzTop = 2,
			TabItemHorzBottom = 3,
			TabItemAreaVertLeft = 4,
			TabItemAreaVertRight = 5,
			TabItemAreaHorzTop = 6,
			TabItemAreaHorzBottom = 7,
			TabClientAreaVert = 8,
			TabClientAreaHorz = 9,
			SplitterBar = 10,
			SplitterBarVert = 11,
			SplitterBarHorz = 12,
			CloseButton = 13,
			TabItemCloseButton = 14,
			SelectedTabItemCloseButton = 15,
			HeaderAreaCloseButton = 16,
			TabListButton = 17,
		}

		#endregion // CachedProps

		#region Count

		/// <summary>
		/// Number of members of TabGroupCachedProperty, which is 3. It is computed from the enum at
		/// type initialization, so it stays correct when members are added.
		/// </summary>
		internal static readonly int TabGroupCachePropertyCount;

		#endregion // Count

		#region Static Constructor

		static StyleUtils()
		{
			// Enum.GetValues returns one entry per declared member, so any alias member would also
			// be counted.
			TabGroupCachePropertyCount = System.Enum.GetValues(typeof(TabGroupCachedProperty)).Length;
		}

		#endregion // Static Constructor

		#region Constructor
		/// <summary>
		/// The private constructor prevents instances, because every member is static.
		/// </summary>
		private StyleUtils(){}
		#endregion // Constructor
			
		#region CacheBorderStylePropertyValue
		/// <summary>
		/// Re-caches a property with a specified control value
		/// </summary>
		internal static object CacheBorderStylePropertyValue( UltraTabbedMdiManager manager, CachedProperty prop, Role role, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal )
		{
			// The role's own border style is used as the style-level value. A missing role or
			// component role yields UIElementBorderStyle.Default.
			UIElementBorderStyle style = GetRoleBorderStyle(manager, role);
			
			return CachePropertyValue(manager, prop, style, controlVal, UIElementBorderStyle.Default, resolveVal);

		}
		#endregion // CacheBorderStylePropertyValue

		#region CacheButtonStylePropertyValue
		internal static object CacheButtonStylePropertyValue( UltraTabbedMdiManager manager, CachedProperty prop, Role role, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal )
		{
			UIRole uiRole = GetRole(manager, role);
			// The button style comes from the resolved UIRole in the context of the manager's
			// component role. Without a role the value falls back to Default, which is also the
			// default value passed on, so no style-level value counts.
			UIElementButtonStyle style = null != uiRole ? uiRole.GetButtonStyle(manager.ComponentRole) : UIElementButtonStyle.Default;

			return CachePropertyValue(manager, prop, style, controlVal, UIElementButtonStyle.Default, resolveVal);
		}

		/// <summary>
		/// Indexes into each MdiTabGroup's PropertyCache. These values are separate from the
		/// CustomProperty and CachedProperty indexes held by the manager's ComponentRole.
		/// </summary>
		internal enum TabGroupCachedProperty
		{
			TabStyle,
			TabButtonStyle,
			ButtonStyle
		}
		internal static object CacheButtonStylePropertyValue( MdiTabGroup tabGroup, TabGroupCachedProperty cacheProp, Role roleId, object controlVal, object fallbackVal )
		{
			// tabGroup.Manager may be null here, because the lookup below then finds no component
			// role and GetRoleButtonStyle returns Default.
			return CachePropertyValue( tabGroup, cacheProp, GetRoleButtonStyle( tabGroup.Manager, roleId ), controlVal, UIElementButtonStyle.Default, fallbackVal );
		}

		#endregion // CacheButtonStylePropertyValue

		#region CacheUnresolvedPropertyValue

		/// <summary>
		/// Re-caches a property with a specified control value.  The resolved 
		/// value will always be the controlVal
		/// </summary>
		internal static object CacheUnresolvedPropertyValue( UltraTabbedMdiManager manager, CustomProperty prop, object defVal )
		{
			// Passes defVal as the control, default and resolve value alike. The style value is
			// still read from the component role by name, and without a component role
			// ResolveValueHelper returns defVal unchanged.
			return CachePropertyValue( manager, prop, defVal, defVal, defVal );
		}
		/// <summary>
		/// Re-caches a property with a specified control value with the resolve value set to fallback val.
		/// </summary>
		internal static object CacheUnresolvedPropertyValue( UltraTabbedMdiManager manager, CachedProperty prop, object styleVal, object defVal )
		{
			// Uses the given style value but passes defVal as the control, default and resolve
			// value, so no separate fallback replaces the default.
			return CachePropertyValue( manager, prop, styleVal, defVal, defVal, defVal );
		}

		#endregion // CacheUnresolvedPropertyValue

		#region CachePropertyValue

		internal static object CachePropertyValue( UltraTabbedMdiManager manager, CachedProperty prop, object styleValue, object controlVal, object defVal, object resolveVal )
		{
			// With a component role the value is cached under the CachedProperty index. Without
			// one nothing is stored and the value is only resolved locally.
			ComponentRole role = GetComponentRole( manager );

			if (null != role)
			{
				return role.CachePropertyValue( styleValue, controlVal, defVal, resolveVal, (int)prop );
			}
			else return ResolveValueHelper( controlVal, defVal, resolveVal );
		}
		#region ResolveValueHelper
		/// <summary>
		/// Returns resolveVal only when val equals defVal by Equals and defVal and resolveVal are
		/// not the same object reference. Otherwise it returns val. For example,
		/// CacheUnresolvedPropertyValue passes one object for all three arguments, so val always
		/// comes back unchanged. The style value plays no part here, because this path runs only
		/// when there is no component role.
		/// </summary>
		private static object ResolveValueHelper( object val, object defVal, object resolveVal )
		{
			if ( defVal != resolveVal && Equals( val, defVal ) )
				return resolveVal;

			return val;
		}
		#endregion // ResolveValueHelper
		
		/// <summary> 
		/// Returned value is the same as value cached in the style
		/// </summary>
		internal static object CachePropertyValue( UltraTabbedMdiManager manager, CustomProperty prop, object styleValue, object controlVal, object defVal, object resolveVal )
		{
			ComponentRole role = GetComponentRole( manager );

			if (null != role)
			{
				return role.CachePropertyValue( styleValue, controlVal, defVal, resolveVal, (int)prop );
			}
			else return ResolveValueHelper( controlVal, defVal, resolveVal );
		}
		
		/// <summary> 
		/// Returned value is the same as value cached in the style
		/// </summary>
		internal static object CachePropertyValue( UltraTabbedMdiManager manager, CustomProperty prop, object controlVal, object defVal, object resolveVal )
		{
			// Like the overload above, but the style-level value is looked up from the component
			// role by the custom property's registered name. It stays null when the role does not
			// define that property.
			ComponentRole role = GetComponentRole( manager );

			if (null != role)
			{
				string name = GetCustomPropertyName(prop);
						
				object styleValue = null;
				if (role.HasProperty(name))
				{
					styleValue = role.GetProperty(name);
				}

				return role.CachePropertyValue( styleValue, controlVal, defVal, resolveVal, (int)prop );
			}
			else return ResolveValueHelper( controlVal, defVal, resolveVal );
		}


		/// <summary>
		/// Returned value is the same as value cached in the style
		/// </summary>
		internal static object CachePropertyValue( MdiTabGroup tabGroup, TabGroupCachedProperty prop, StyleUtils.CustomProperty property, object controlVal, object defVal, object fallbackVal )
		{
			object styleValue = null;

			// A tab group without a manager gets a null style value, and GetResolutionOrder(null)
			// then gives ResolutionOrder.ControlOnly.
			ComponentRole role = null != tabGroup.Manager ? tabGroup.Manager.ComponentRole : null;
			if ( null != role )
			{
				string name = GetCustomPropertyName( property );
				if ( role.HasProperty( name ) )
				{
					styleValue = role.GetProperty( name );
				}
			}

			return CachePropertyValue( tabGroup, prop, styleValue, controlVal, defVal, fallbackVal );
		}

		#region CachePropertyValue
		
		/// <summary>
		/// Resolves the value with the manager's resolution order and stores it in the tab group's
		/// own cache, not in the component role. The resolved value is returned so that callers can
		/// use it right away.
		/// </summary>
		internal static object CachePropertyValue( MdiTabGroup tabGroup, TabGroupCachedProperty prop, object styleVal, object controlVal, object defVal, object fallbackVal )
		{
			object resolvedValue = StyleUtilities.CalculateResolvedValue( GetResolutionOrder( tabGroup.Manager ), styleVal, controlVal, defVal, fallbackVal );
			tabGroup.PropertyCache.CachePropertyValue( (int)prop, resolvedValue );

			return resolvedValue;

		}
		#endregion // CachePropertyValue

		#endregion // CachePropertyValue

		#region OutputUnsetCachedProps
		/// <summary>
		/// Calls are compiled only in DEBUG builds. The method lists every cache index other than
		/// the one being set that has no value yet.
		/// </summary>
		[Conditional("DEBUG")]
		internal static void OutputUnsetCachedProps( ComponentRole role, int indexBeingSet )
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			object val = null;
			// Every index below PropertiesCacheCount is checked. Indexes 0 to 2 are labelled as
			// CustomProperty and higher ones as CachedProperty, matching the shared index range.
			for ( int i = 0; i < role.PropertiesCacheCount; i++ )
			{
				if ( i != indexBeingSet )
				{
					if ( !role.GetCachedProperty( i, out val ) )
					{
						if ( sb.Length > 0 )
							sb.Append( ", " );

						object name = (i <= (int)CustomProperty.LastValue ? (object)(CustomProperty)i : (CachedProperty)i );
						sb.Append( name );
					}
				}
			}

			if ( sb.Length > 0 )
			{
				// The index being set is always labelled as a CachedProperty, even when it is
				// below 3.
				System.Diagnostics.Debug.WriteLine( String.Format( 
					"Cached the value for the property '{0}' before these may not be cached: {1}.", 
					(CachedProperty)indexBeingSet, sb ) );
			}
		}
		#endregion // OutputUnsetCachedProps

		#region CalculateBorderStyle
		/// <summary>
		/// On a cache miss the role's BorderStyle is cached with a null control value and Default
		/// for both default and resolve, so role is dereferenced then and must not be null. The
		/// cached style value is then resolved against this call's controlVal and fallback without
		/// changing the cache. Without a component role nothing is cached, cachedVal is null, and
		/// the order is ControlOnly.
		/// </summary>
		internal static UIElementBorderStyle CalculateBorderStyle( MdiTab tab, UIRole role, CachedProperty property, UIElementBorderStyle controlVal, UIElementBorderStyle fallback )
		{
			UltraTabbedMdiManager manager = tab.Manager;
			object cachedVal;
			if ( !GetCachedPropertyVal( manager, property, out cachedVal ) )
				cachedVal = CachePropertyValue( manager, property, role.BorderStyle, null, UIElementBorderStyle.Default, UIElementBorderStyle.Default );

			return (UIElementBorderStyle)StyleUtilities.CalculateResolvedValue( GetResolutionOrder( manager ), cachedVal, controlVal, UIElementBorderStyle.Default, fallback );
		}
		#endregion // CalculateBorderStyle

		#region CalculateButtonStyle
		/// <summary>
		/// Same get-or-cache pattern as CalculateBorderStyle, using the role's button style in the
		/// context of the manager's component role.
		/// </summary>
		internal static UIElementButtonStyle CalculateButtonStyle( MdiTab tab, UIRole role, CachedProperty property, UIElementButtonStyle controlVal, UIElementButtonStyle fallback )
		{
			UltraTabbedMdiManager manager = tab.Manager;
			object cachedVal;
			if ( !GetCachedPropertyVal( manager, property, out cachedVal ) )
				cachedVal = CachePropertyValue( manager, property, role.GetButtonStyle( manager.ComponentRole ), null, UIElementButtonStyle.Default, UIElementButtonStyle.Default );

			return (UIElementButtonStyle)StyleUtilities.CalculateResolvedValue( GetResolutionOrder( manager ), cachedVal, controlVal, UIElementButtonStyle.Default, fallback );
		}
		#endregion // CalculateButtonStyle

		#region DirtyCachedPropertyVals
		/// <summary>
		/// Clears the manager-level cache and every nested tab group's cache, so the next Calculate
		/// or GetCachedPropertyVal call recomputes and stores each value again. A null manager is
		/// allowed and does nothing.
		/// </summary>
		internal static void DirtyCachedPropertyVals( UltraTabbedMdiManager manager )
		{
			ComponentRole role = GetComponentRole( manager );
			if ( null != role )
				role.ClearCachedPropertyValues();

			if ( null != manager )
			{
				// Clear the cached property caches on the tab groups.
				// 
				foreach ( MdiTabGroup group in manager.TabGroups.GetNestedTabGroups( false ) )
					group.PropertyCache.ClearCachedPropertyValues();
			}
		}
		#endregion // DirtyCachedPropertyVals

		#region GetButtonStyle
		/// <summary>
		/// Returns Default when there is no manager or no component role, so callers never need a
		/// null check.
		/// </summary>
		internal static UIElementButtonStyle GetButtonStyle( UltraTabbedMdiManager manager )
		{
			if ( null == manager || null == manager.ComponentRole )
				return UIElementButtonStyle.Default;

			return manager.ComponentRole.ButtonStyle;
		}
		#endregion // GetButtonStyle

		#region GetCachedPropertyVal

		#region GetCachedPropertyVal( MdiTabGroup, TabGroupCachedProperty, out object )

		/// <summary>
		/// Gets the cached property value.
		/// </summary>
		/// <returns>Returns false if the value has not been cached.</returns>
		internal static bool GetCachedPropertyVal( MdiTabGroup tabGroup, TabGroupCachedProperty prop, out object val )
		{
			// tabGroup is dereferenced directly and must not be null.
			return tabGroup.PropertyCache.GetCachedProperty( (int)prop, out val );
		}

		#endregion // GetCachedPropertyVal( MdiTabGroup, TabGroupCachedProperty, out object )

		#region GetCachedPropertyVal( UltraTabbedMdiManager, CustomProperty, out object )

		/// <summary>
		/// Gets the cached property value.
		/// </summary>
		/// <returns>Returns false if the value has not been cached.</returns>
		internal static bool GetCachedPropertyVal( UltraTabbedMdiManager manager, CustomProperty prop, out object val )
		{
			return GetCachedPropertyVal( manager, (int)prop, out val );
		}

		#endregion // GetCachedPropertyVal( UltraTabbedMdiManager, CustomProperty, out object )

		#region GetCachedPropertyVal( UltraTabbedMdiManager, CachedProperty, out object )

		/// <summary>
		/// Gets the cached property value.
		/// </summary>
		/// <returns>Returns false if the value has not been cached.</returns>
		internal static bool GetCachedPropertyVal( UltraTabbedMdiManager manager, CachedProperty prop, out object val )
		{
			return GetCachedPropertyVal( manager, (int)prop, out val );
		}

		#endregion // GetCachedPropertyVal( UltraTabbedMdiManager, CachedProperty, out object )

		#region GetCachedPropertyVal( UltraTabbedMdiManager, int, out object )


		/// <summary>
		/// Shared by the typed overloads. Without a component role, val is null and the result is
		/// false, so callers treat this as a cache miss.
		/// </summary>
		private static bool GetCachedPropertyVal( UltraTabbedMdiManager manager, int prop, out object val )
		{
			ComponentRole role = GetComponentRole( manager );
			if (null != role)
			{
				return role.GetCachedProperty( prop, out val );
			}

			val = null;
			return false;
		}
		#endregion // GetCachedPropertyVal( UltraTabbedMdiManager, int, out object )

		#region GetCachedPropertyVal( UltraTabbedMdiManager, CustomProperty, object, object, object )

		/// <summary>
		/// Returns the cached value, or computes it on a miss, stores it and returns it. Without a
		/// component role the value is recomputed by ResolveValueHelper on every call, because
		/// there is nowhere to cache it.
		/// </summary>
		internal static object GetCachedPropertyVal( UltraTabbedMdiManager manager, CustomProperty prop, object controlVal, object defVal, object resolveVal )
		{
			object cachedVal;
			if ( !GetCachedPropertyVal( manager, prop, out cachedVal ) )
				cachedVal = CachePropertyValue( manager, prop, controlVal, defVal, resolveVal );

			return cachedVal;
		}


		#endregion // GetCachedPropertyVal( UltraTabbedMdiManager, CustomProperty, object, object, object )

		#endregion // GetCachedPropertyVal

		#region GetComponentRole
		
		internal static ComponentRole GetComponentRole( ISupportAppStyling stylableObject )
		{
			if (null == stylableObject)
				return null;

			return stylableObject.ComponentRole;
		}

		#endregion // GetComponentRole

		#region GetCustomProperty

		/// <summary>
		/// Reads the name field by stride. For example, ViewStyle (2) reads slot 2 * 6 + 0 = 12,
		/// which is "ViewStyle". An enum value beyond the table throws IndexOutOfRangeException.
		/// </summary>
		internal static string GetCustomPropertyName( CustomProperty prop )
		{
			object[] props = GetCustomPropertiesInfo();
			return (string)props[(int)prop * PROPS_STEP + PROPS_PROP_NAME];
		}
		#endregion // GetCustomProperty

		#region GetCustomPropertiesInfo

		private static object[] GetCustomPropertiesInfo()
		{
			// A new array is built on every call. Each record holds the name, the value type, the
			// default value, the converter, the constraint and a resource key for the description.
			// The converter and constraint are null in all three records.
			object[] info = new object[] { 
										 // MdiTab 
										 "TabStyle",					typeof( Infragistics.Win.UltraWinTabs.TabStyle),	Infragistics.Win.UltraWinTabs.TabStyle.Default,
										 null, null, "LD_MdiTabGroupSettings_P_TabStyle",
										 "HotTrack",					typeof( DefaultableBoolean ),			DefaultableBoolean.Default,	null, null, "LD_MdiTabSettings_P_HotTrack",
										 "ViewStyle",					typeof( ViewStyle ),					ViewStyle.Default, 
										 null, null, "LD_UltraTabbedMdiManager_P_ViewStyle",
									 };
			return info;
		}
		#endregion // GetCustomPropertiesInfo

		#region GetResolutionOrder

		internal static ResolutionOrder GetResolutionOrder( UltraTabbedMdiManager manager )
		{
			// A missing manager or component role means that only control settings apply.
			if ( null == manager || null == manager.ComponentRole )
				return ResolutionOrder.ControlOnly;

			return manager.ComponentRole.ResolutionOrder;
		}
		#endregion // GetResolutionOrder

		#region GetResolutionOrderInfo
		internal static ResolutionOrderInfo GetResolutionOrderInfo( UltraTabbedMdiManager manager )
		{
			return new ResolutionOrderInfo( GetResolutionOrder( manager ) );
		}
		#endregion // GetResolutionOrderInfo

		#region GetRoleBorderStyle
		internal static UIElementBorderStyle GetRoleBorderStyle( UltraTabbedMdiManager manager, Role eRole )
		{
			UIRole role = StyleUtils.GetRole(manager, eRole);
			if (null == role)
				return UIElementBorderStyle.Default;

			return role.BorderStyle;
		}
		#endregion // GetRoleBorderStyle

		#region GetRoleButtonStyle
		internal static UIElementButtonStyle GetRoleButtonStyle( UltraTabbedMdiManager manager, Role eRole )
		{
			UIRole role = StyleUtils.GetRole(manager, eRole);
			if (null == role)
				return UIElementButtonStyle.Default;

			// The button style is requested with a null component role here, whereas
			// CacheButtonStylePropertyValue(manager, ...) passes manager.ComponentRole.
			return role.GetButtonStyle((ComponentRole)null);
		}
		#endregion // GetRoleButtonStyle
			
		#region GetRoleInfo
		
		private static object[] GetRoleInfo()
		{
			// A new array is built on every call. Each record holds the Role value, the role name,
			// the base role name, the supported states and the supported properties. Some base
			// names refer to other records here, such as "MdiSplitterBar" and "MdiCloseButton".
			object[] roleInfo = new object[] { 
												 // the first element is id that identifies that we're separating each set
												 // of role info with.
												 Role.TabItemVertLeft,					"MdiTabItemVerticalLeft",			"TabItemVerticalLeft",					new RoleState[]{ RoleState.Normal, RoleState.HotTrack, RoleState.Active, RoleState.Selected },	SupportedRoleProperties.StandardImage,
												 Role.TabItemVertRight,					"MdiTabItemVerticalRight",			"TabItemVerticalRight",					new RoleState[]{ RoleState.Normal, RoleState.HotTrack, RoleState.Active, RoleState.Selected },	SupportedRoleProperties.StandardImage,
												 Role.TabItemHorzTop,					"MdiTabItemHorizontalTop",			"TabItemHorizontalTop",					new RoleState[]{ RoleState.Normal, RoleState.HotTrack, RoleState.Active, RoleState.Selected },	SupportedRoleProperties.StandardImage,
												 Role.TabItemHorzBottom,				"MdiTabItemHorizontalBottom",		"TabItemHorizontalBottom",				new RoleState[]{ RoleState.Normal, RoleState.HotTrack, RoleState.Active, RoleState.Selected },	SupportedRoleProperties.StandardImage,
												 Role.TabItemAreaVertLeft,				"MdiTabItemAreaVerticalLeft",		"TabItemAreaVerticalLeft",				new RoleState[]{ RoleState.Normal },											SupportedRoleProperties.None,
												 Role.TabItemAreaVertRight,				"MdiTabItemAreaVerticalRight",		"TabItemAreaVerticalRight",				new RoleState[]{ RoleState.Normal },											SupportedRoleProperties.None,
												 Role.TabItemAreaHorzTop,				"MdiTabItemAreaHorizontalTop",		"TabItemAreaHorizontalTop",				new RoleState[]{ RoleState.Normal },											SupportedRoleProperties.None,
												 Role.TabItemAreaHorzBottom,			"MdiTabItemAreaHorizontalBottom",	"TabItemAreaHorizontalBottom",			new RoleState[]{ RoleState.Normal },											SupportedRoleProperties.None,
												 Role.TabClientAreaVert,				"MdiTabClientAreaVertical",			"TabClientAreaVertical",				new RoleState[]{ RoleState.Normal },											SupportedRoleProperties.None,
												 Role.TabClientAreaHorz,				"MdiTabClientAreaHorizontal",		"TabClientAreaHorizontal",				new RoleState[]{ RoleState.Normal },											SupportedRoleProperties.None,
												 Role.SplitterBar,						"MdiSplitterBar",					"SplitterBar",							new RoleState[]{ RoleState.Normal },											SupportedRoleProperties.Image,
												 Role.SplitterBarVert,					"MdiSplitterBarVertical",			"MdiSplitterBar",						new RoleState[]{ RoleState.Normal },											SupportedRoleProperties.None,
												 Role.SplitterBarHorz,					"MdiSplitterBarHorizontal",			"MdiSplitterBar",						new RoleState[]{ RoleState.Normal },											SupportedRoleProperties.None,
												 Role.CloseButton,						"MdiCloseButton",					"TabCloseButton",						new RoleState[]{ RoleState.Normal, RoleState.HotTrack, RoleState.Disabled },	SupportedRoleProperties.None,
												 Role.TabItemCloseButton,				"MdiTabItemCloseButton",			"MdiCloseButton",						new RoleState[]{ RoleState.Normal, RoleState.HotTrack, RoleState.Disabled },	SupportedRoleProperties.None,
												 Role.SelectedTabItemCloseButton,		"MdiSelectedTabItemCloseButton",	"MdiTabItemCloseButton",				new RoleState[]{ RoleState.Normal, RoleState.HotTrack, RoleState.Disabled },	SupportedRoleProperties.None,
												 Role.HeaderAreaCloseButton,			"MdiHeaderAreaCloseButton",			"MdiCloseButton",						new RoleState[]{ RoleState.Normal, RoleState.HotTrack, RoleState.Disabled },	SupportedRoleProperties.None,
												 Role.TabListButton,					"MdiTabListButton",					"TabListButton",						new RoleState[]{ RoleState.Normal, RoleState.HotTrack, RoleState.Disabled },	SupportedRoleProperties.None,
											 };
			return roleInfo;
		}
		
		#endregion // GetRoleInfo

		#region GetRole
		internal static UIRole GetRole(MdiTab tab, Role role)
		{
			ResolutionOrderInfo resOrder;
			// The resolution order is computed and discarded. This overload is for callers that
			// only need the role.
			return GetRole(tab, role, out resOrder);

		}
		internal static UIRole GetRole(MdiTab tab, Role role, out ResolutionOrderInfo resOrder)
		{
			// Delegates through the tab's manager, so tab must not be null.
			return GetRole(tab.Manager, role, out resOrder);

		}
		internal static UIRole GetRole(IUltraControl ultraControl, Role role)
		{
			ResolutionOrderInfo resOrder;
			return GetRole(ultraControl, role, out resOrder);
		}
		internal static UIRole GetRole(IUltraControl ultraControl, Role role, out ResolutionOrderInfo resOrder)
		{
			ComponentRole componentRole = GetComponentRole(ultraControl);
			if (null == componentRole)
			{
				// With no component role the caller gets a null UIRole and ControlOnly, so it can
				// resolve using control values alone.
				resOrder = new ResolutionOrderInfo(ResolutionOrder.ControlOnly);
				return null;
			}

			resOrder = componentRole.GetResolutionOrderInfo();

			// The Role enum value is the index into the component role's roles.
			return componentRole.GetRole((int)role);
		}
		#endregion // GetRole

		#region GetRoleNames
		internal static string[] GetRoleNames()
		{
			object[] roleInfo = GetRoleInfo();
			// Integer division gives 18 roles for the 90-slot table. A partial trailing record
			// would be dropped from the count but still visited by the loop.
			int numRoles = roleInfo.Length / ROLES_STEP;
			string[] roleNames = new string[numRoles];

			for ( int k = 0; k * ROLES_STEP < roleInfo.Length; k++ )
			{
				string name = (string)roleInfo[k * ROLES_STEP + ROLES_ROLE_NAME];

				roleNames[k] = name;
			}

			return roleNames;
		}
		#endregion // GetRoleNames

		#region GetCustomProperties
		/// <summary>
		/// Builds one AppStyleProperty per six-slot record, setting its default value and
		/// constraint from the record and looking up its description text with SR.GetString using
		/// the stored key.
		/// </summary>
		internal static AppStyleProperty[] GetCustomProperties()
		{
			object[] rProps = GetCustomPropertiesInfo();
			ArrayList props = new ArrayList();

			for ( int i = 0; i * PROPS_STEP < rProps.Length; i++ )
			{
				string name = (string)rProps[PROPS_STEP * i + PROPS_PROP_NAME];
				Type type = (Type)rProps[PROPS_STEP * i + PROPS_PROP_TYPE];
				object defVal = rProps[PROPS_STEP * i + PROPS_PROP_DEFAULT];
				AppStylePropertyConverter converter = (AppStylePropertyConverter)rProps[PROPS_STEP * i + PROPS_PROP_CONVERTER];
				ValueConstraint constraint = (ValueConstraint)rProps[PROPS_STEP * i + PROPS_PROP_CONSTRAINT];
				string desc = (string)rProps[PROPS_STEP * i + PROPS_PROP_DESC];
				
				AppStyleProperty prop = new AppStyleProperty( name, type, converter );
				prop.DefaultValue = defVal;
				prop.Constraint = constraint;
				prop.Description = SR.GetString(desc);

				props.Add( prop );
			}
	
			// ToArray with the element type is needed to get a typed array from the untyped
			// ArrayList.
			return (AppStyleProperty[])props.ToArray(typeof(AppStyleProperty));
		}
		#endregion // GetCustomProperties

		#region GetRoleDefinitions
		internal static UIRoleDefinition[] GetRoleDefinitions()
		{
			ArrayList roleDefinitions = new ArrayList();		
			object[] roleInfo = GetRoleInfo();

			// Walks the role table by record. The state array of each record is folded into one
			// flags value, for example Normal | HotTrack | Disabled for the close button roles.
			for ( int i = 0; i * ROLES_STEP < roleInfo.Length; i++ )
			{
				string name = (string)roleInfo[i * ROLES_STEP + ROLES_ROLE_NAME];
				string baseRole = (string)roleInfo[i * ROLES_STEP + ROLES_BASE_ROLE_NAME];
				RoleState[] states = (RoleState[])roleInfo[i * ROLES_STEP + ROLES_STATES];
				SupportedRoleProperties propIDs = (SupportedRoleProperties)roleInfo[i * ROLES_STEP + ROLES_SUPPORTED_PROPS];
				RoleState statesFlags = RoleState.None;
				for ( int j = 0; j < states.Length; j++ )
					statesFlags |= states[j];

				roleDefinitions.Add( new UIRoleDefinition( name, baseRole, statesFlags, propIDs ) );
			}
            
			return (UIRoleDefinition[])roleDefinitions.ToArray(typeof(UIRoleDefinition));
		}
		#endregion // GetRoleDefinitions
		
		#region GetRoleState

		/// <summary>
		/// Maps a tab appearance resolution phase to the role state used for styling. The Tab and
		/// Final phases, and any phase not listed, map to Normal.
		/// </summary>
		internal static RoleState GetRoleState( MdiTab.AppearanceResolutionPhase phase )
		{
			switch (phase)
			{
				case MdiTab.AppearanceResolutionPhase.Tab:
					return RoleState.Normal;
				case MdiTab.AppearanceResolutionPhase.Selected:
					return RoleState.Selected;
				case MdiTab.AppearanceResolutionPhase.Active:
					return RoleState.Active;
				case MdiTab.AppearanceResolutionPhase.HotTrack:
					return RoleState.HotTrack;
				case MdiTab.AppearanceResolutionPhase.Final:
					return RoleState.Normal;
				default:
					return RoleState.Normal;
			}
		}
		#endregion // GetRoleState

		#region GetViewStyle
		/// <summary>
		/// stylableObj is dereferenced directly and must not be null. An explicit style value other
		/// than Default is returned as is. Otherwise the component role's general ViewStyle is
		/// translated to the unqualified ViewStyle enum, which differs from the AppStyling enum
		/// being switched on. Without a component role the result is null.
		/// </summary>
		internal static object GetViewStyle( ISupportAppStyling stylableObj, CustomProperty viewStyleProp )
		{
			ComponentRole componentRole = stylableObj.ComponentRole;
			object styleValue = null;
			if (null != componentRole)
			{
				string name = GetCustomPropertyName(viewStyleProp);
						
				if (componentRole.HasProperty(name))
				{
					styleValue = componentRole.GetProperty(name);
				}

				if (null == styleValue || Equals(styleValue, ViewStyle.Default))
				{

					// Office2007 and Windows7 both map to Office2007. Any other value leaves
					// styleValue as it was, either null or Default.
					switch (componentRole.ViewStyle)
					{
						case Infragistics.Win.AppStyling.ViewStyle.Office2003:
							styleValue = ViewStyle.Office2003;
							break;
						case Infragistics.Win.AppStyling.ViewStyle.Office2007:
						case Infragistics.Win.AppStyling.ViewStyle.Windows7:
							styleValue = ViewStyle.Office2007;
							break;
						case Infragistics.Win.AppStyling.ViewStyle.VisualStudio2005:
							styleValue = ViewStyle.VisualStudio2005;
							break;
						case Infragistics.Win.AppStyling.ViewStyle.Standard:
							styleValue = ViewStyle.Standard;
							break;
					}

				}
			}

			return styleValue;
		}
		#endregion // GetViewStyle
	}
}
