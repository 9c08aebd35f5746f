using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Represents a group of <see cref="MdiTab"/> objects shown in one tab strip, or a group of nested tab groups.
	/// </summary>
	/// <seealso cref="MdiTabGroupsCollection"/>
	/// <seealso cref="UltraTabbedMdiManager.TabGroups"/>
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	[Serializable()]
	public class MdiTabGroup : KeyedSubObjectBase, ISerializable, ITabProvider
	{
		#region Private Members

		private UltraTabbedMdiManager manager;
		private MdiTabGroup parent;
		private MdiTabGroupsCollection tabGroups;
		private MdiTabsCollection tabs;
		private MdiTab selectedTab;
		private int extent;
		private MdiTabGroupSettings settings;
		private MdiTabGroupSettingsResolved settingsResolved;
		private PropertyCache propertyCache;
		private TabManager tabManager;
		private MdiTabGroupControl tabGroupControl;
		private SplitterBarControl splitterControl;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MdiTabGroup"/> class.
		/// </summary>
		public MdiTabGroup()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MdiTabGroup"/> class from serialized data.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context.</param>
		protected MdiTabGroup( SerializationInfo info, StreamingContext context )
		{
			// Entries are matched by name, so their order does not matter and unknown entries are
			// ignored. Only the nested groups' parent links are restored here; a root group's
			// manager must be set through Initialize.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Key":
						this.Key = (string)Utils.DeserializeProperty( entry, typeof( string ), null );
						break;
					case "Extent":
						this.extent = (int)Utils.DeserializeProperty( entry, typeof( int ), 0 );
						break;
					case "TabGroups":
						this.tabGroups = (MdiTabGroupsCollection)Utils.DeserializeProperty( entry, typeof( MdiTabGroupsCollection ), null );
						// The handler is hooked just as for the lazily created collection in
						// TabGroups, so changes in deserialized nested groups also raise TabGroups
						// notifications.
						this.tabGroups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						foreach ( MdiTabGroup tabGroup in this.tabGroups )
							tabGroup.parent = this;
						break;
					case "Tag":
						this.DeserializeTag( entry );
						break;
				}
			}
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Returns the manager of the tab group.
		/// </summary>
		public UltraTabbedMdiManager Manager
		{
			// Only a root group uses its own manager field. Nested groups always defer to their
			// parent, so moving a group under a different parent changes its manager.
			get { return null != this.parent ? this.parent.Manager : this.manager; }
		}

		/// <summary>
		/// Returns the tab group that contains this one, or null for a root tab group.
		/// </summary>
		public MdiTabGroup Parent
		{
			get { return this.parent; }
		}

		/// <summary>
		/// Returns the collection that holds the tab group.
		/// </summary>
		public MdiTabGroupsCollection ParentCollection
		{
			get
			{
				if ( null != this.parent )
					return this.parent.TabGroups;

				return null == this.manager ? null : this.manager.TabGroups;
			}
		}

		/// <summary>
		/// Returns the orientation in which the tab group and its siblings lie: Vertical side by side, Horizontal stacked.
		/// </summary>
		public Orientation ParentOrientation
		{
			get
			{
				// Orientation alternates by depth. Example: with a Vertical manager, root groups
				// lie side by side, their children stack, and the grandchildren lie side by side
				// again. Without a manager, Vertical is assumed.
				if ( null == this.parent )
					return null == this.manager ? Orientation.Vertical : this.manager.Orientation;

				return Orientation.Vertical == this.parent.ParentOrientation ? Orientation.Horizontal : Orientation.Vertical;
			}
		}

		/// <summary>
		/// Returns the index of the tab group in its parent collection, or -1.
		/// </summary>
		public int Index
		{
			get
			{
				MdiTabGroupsCollection parentCollection = this.ParentCollection;
				return null == parentCollection ? -1 : parentCollection.IndexOf( this );
			}
		}

		/// <summary>
		/// Returns the nested tab groups of the tab group.
		/// </summary>
		public MdiTabGroupsCollection TabGroups
		{
			get
			{
				if ( null == this.tabGroups )
				{
					this.tabGroups = new MdiTabGroupsCollection();
					this.tabGroups.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.tabGroups;
			}
		}

		/// <summary>
		/// Returns true if the tab group holds nested tab groups.
		/// </summary>
		public bool HasTabGroups
		{
			get { return null != this.tabGroups && this.tabGroups.Count > 0; }
		}

		/// <summary>
		/// Returns the tabs of the tab group.
		/// </summary>
		public MdiTabsCollection Tabs
		{
			get
			{
				if ( null == this.tabs )
					this.tabs = new MdiTabsCollection();

				return this.tabs;
			}
		}

		/// <summary>
		/// Returns true if the tab group holds tabs.
		/// </summary>
		public bool HasTabs
		{
			get { return null != this.tabs && this.tabs.Count > 0; }
		}

		/// <summary>
		/// Returns the selected tab of the tab group, the one whose form is in front.
		/// </summary>
		public MdiTab SelectedTab
		{
			get { return this.selectedTab; }
		}

		/// <summary>
		/// Returns or sets the width (side by side) or height (stacked) of the tab group. While a tab group is maximized, returns the extent it is shown with.
		/// </summary>
		[LocalizedDescription( "LD_MdiTabGroup_P_Extent" )]
		[LocalizedCategory( "LC_Layout" )]
		public int Extent
		{
			get
			{
				// Walks up from the maximized group until it reaches a sibling of this group. A
				// null result means no group is maximized, or the maximized one lies outside this
				// set of siblings, and the stored extent is returned.
				UltraTabbedMdiManager manager = this.Manager;
				MdiTabGroup branch = null == manager ? null : manager.MaximizedTabGroup;
				while ( null != branch && branch.Parent != this.parent )
					branch = branch.Parent;

				if ( null == branch )
					return this.extent;

				// The maximized sibling takes the siblings' combined stored extent, less the
				// minimum for each other sibling. Example: stored extents of 200, 300 and 100 with
				// a minimum of 50 give 500 to the maximized branch and 50 to each other, still 600
				// in all. With ShowMaximizedGroupOnly the minimum is 0, giving 600 and 0.
				int minimum = MaximizedMdiTabGroupDisplayStyle.ShowMaximizedGroupOnly == manager.MaximizedTabGroupDisplayStyle ? 0 : manager.MinimumTabGroupExtent;
				if ( branch != this )
					return minimum;

				int total = 0;
				foreach ( MdiTabGroup tabGroup in this.ParentCollection )
					total += tabGroup.extent;

				// Math.Max keeps the maximized branch at no less than the minimum when the
				// siblings' total is too small to leave it more.
				return Math.Max( minimum, total - minimum * ( this.ParentCollection.Count - 1 ) );
			}
			set
			{
				// The setter writes the stored extent, not the displayed one, and raises no
				// notification when the value is unchanged.
				if ( this.extent == value )
					return;

				this.extent = value;
				this.NotifyPropChange( TabbedMdiPropertyIds.Extent );
			}
		}

		/// <summary>
		/// Returns the settings of the tab group.
		/// </summary>
		[LocalizedDescription( "LD_MdiTabGroup_P_Settings" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public MdiTabGroupSettings Settings
		{
			get
			{
				if ( null == this.settings )
				{
					this.settings = new MdiTabGroupSettings();
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.settings;
			}
		}

		/// <summary>
		/// Returns the resolved settings of the tab group.
		/// </summary>
		[Browsable( false )]
		public MdiTabGroupSettingsResolved SettingsResolved
		{
			get
			{
				if ( null == this.settingsResolved )
					this.settingsResolved = new MdiTabGroupSettingsResolved( this );

				return this.settingsResolved;
			}
		}

		/// <summary>
		/// This is the raw stored extent, without the maximize adjustment and without change
		/// notification.
		/// </summary>
		internal int StoredExtent
		{
			get { return this.extent; }
			set { this.extent = value; }
		}

		internal PropertyCache PropertyCache
		{
			get
			{
				if ( null == this.propertyCache )
					this.propertyCache = new PropertyCache( StyleUtils.TabGroupCachePropertyCount );

				return this.propertyCache;
			}
		}

		internal TabManager TabManager
		{
			get
			{
				if ( null == this.tabManager )
					this.tabManager = new TabManager( this );

				return this.tabManager;
			}
		}

		internal MdiTabGroupControl TabGroupControl
		{
			get { return this.tabGroupControl; }
			set { this.tabGroupControl = value; }
		}

		internal SplitterBarControl SplitterControl
		{
			get { return this.splitterControl; }
			set { this.splitterControl = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A root group is given the manager with a null parent. A nested group is given its
		/// parent, after which its own manager field is not consulted.
		/// </summary>
		internal void Initialize( UltraTabbedMdiManager manager, MdiTabGroup parent )
		{
			this.manager = manager;
			this.parent = parent;
		}

		internal void SetSelectedTab( MdiTab tab )
		{
			if ( this.selectedTab == tab )
				return;

			this.selectedTab = tab;
			this.TabManager.Dirty( false, true, true );

			// The child ID is the tab's index in Tabs. This matches the accessible object, which
			// lists tabs first among its children.
			if ( null != this.tabGroupControl && null != tab )
				this.tabGroupControl.AccessibilityNotifyClientsInternal( AccessibleEvents.Selection, this.Tabs.IndexOf( tab ) );
		}

		/// <summary>
		/// Called when the settings or the nested tab groups change.
		/// </summary>
		/// <param name="propChange">Information about the property change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Settings changes invalidate the cached property values and the tab layout. Every
			// other sub-object change comes from the nested groups collection.
			if ( propChange.Source == this.settings )
			{
				this.PropertyCache.ClearCachedPropertyValues();
				this.TabManager.Dirty( true, true, true );
				this.NotifyPropChange( TabbedMdiPropertyIds.Settings, propChange );
			}
			else
				this.NotifyPropChange( TabbedMdiPropertyIds.TabGroups, propChange );
		}

		#endregion // Methods

		#region ISerializable

		/// <summary>
		/// Populates a SerializationInfo with the key, the extent, the nested tab groups and the tag.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			Utils.SerializeProperty( info, "Key", this.Key );
			Utils.SerializeProperty( info, "Extent", this.extent );

			// Nested groups are written only when present. An absent entry leaves the field null,
			// and the TabGroups getter then creates an empty collection. Tabs and the selected tab
			// are not serialized.
			if ( this.HasTabGroups )
				Utils.SerializeProperty( info, "TabGroups", this.tabGroups );

			if ( this.ShouldSerializeTag() )
				this.SerializeTag( info );
		}

		#endregion // ISerializable

		#region ITabProvider

		ICollection ITabProvider.Tabs
		{
			get { return this.Tabs; }
		}

		ITabItem ITabProvider.SelectedTabItem
		{
			get { return this.selectedTab; }
			set
			{
				// Selecting a tab here means activating its form. selectedTab is assigned only in
				// SetSelectedTab, so a disposed or disabled form leaves the selection as it was.
				// The value must be an MdiTab.
				MdiTab tab = (MdiTab)value;
				if ( tab.CanActivate )
					tab.Activate();
			}
		}

		TabOrientation ITabProvider.TabOrientation
		{
			get { return this.SettingsResolved.TabOrientation; }
		}

		TabStyle ITabProvider.TabStyle
		{
			get { return this.SettingsResolved.TabStyle; }
		}

		TabCloseButtonLocation ITabProvider.CloseButtonLocation
		{
			get { return this.SettingsResolved.CloseButtonLocation; }
		}

		bool ITabProvider.HotTrack
		{
			get
			{
				// Hot tracking is on only when the value resolves to DefaultableBoolean.True.
				return DefaultableBoolean.True == (DefaultableBoolean)StyleUtils.GetCachedPropertyVal( this.Manager, StyleUtils.CustomProperty.HotTrack,
					DefaultableBoolean.Default, DefaultableBoolean.Default, DefaultableBoolean.True );
			}
		}

		Size ITabProvider.AvailableSize
		{
			get { return this.Manager.TabGroupManager.CalcMaxAvailableTabGroupSize( this ); }
		}

		int ITabProvider.AdjustForTouchMode( int extent, int padding )
		{
			// Without a control there are no touch metrics to apply, so the padding is simply
			// added.
			if ( null == this.tabGroupControl )
				return extent + padding;

			return this.tabGroupControl.AdjustForTouchMode( extent, padding );
		}

		void ITabProvider.OnCloseButtonClick()
		{
			// The close button closes only the selected tab, and does nothing when no tab is
			// selected.
			if ( null != this.selectedTab )
				this.selectedTab.Close();
		}

		#endregion // ITabProvider
	}
}
