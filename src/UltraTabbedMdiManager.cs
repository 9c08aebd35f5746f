/*
 * Turns the MDI child forms of a parent form into tabs held in a tree of tab groups. Root groups
 * lie side by side or stacked, and each group's children lie across it. Attaching finds the
 * parent's MdiClient and hooks its events, so that added forms become tabs, removed forms drop
 * their tab and maybe their group, activation updates the active tab, and resizing or moving
 * re-lays out. LayoutTabGroups rescales the stored extents to the client size, then places a
 * control for each group without children, the forms under it, and splitter bars between siblings.
 * Layout is skipped while detached and between BeginUpdate and EndUpdate; style-dependent values
 * are cached until OnAppStyleChanged dirties them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Shows the MDI child forms of an MDI parent form as tabs in tab groups that lie side by side or stacked over the MDI client area.
	/// </summary>
	/// <seealso cref="MdiTabGroup"/>
	/// <seealso cref="MdiTab"/>
	[UltraLicense( "UltraTabbedMdiManager" )]
	[ToolboxItem( true )]
	[DefaultProperty( "MdiParent" )]
	public class UltraTabbedMdiManager : Component, IUltraControl, ISupportAppStyling
	{
		#region Constants

		/// <summary>
		/// Used in place of SplitterWidth whenever that property holds -1.
		/// </summary>
		private const int DefaultSplitterWidth = 4;
		/// <summary>
		/// Added to the resolved splitter width to give the smallest extent a splitter drag may
		/// leave a group; with the default width that is 4 + 24 = 28.
		/// </summary>
		private const int MinimumTabGroupContentExtent = 24;

		#endregion // Constants

		#region Private Members

		private Form mdiParent;
		/// <summary>
		/// Found among the parent's controls by Attach and cleared by Detach; while it is null
		/// LayoutTabGroups does nothing.
		/// </summary>
		private MdiClient mdiClient;
		/// <summary>
		/// Root of the group tree, created on first use of TabGroups; HasTabGroups reads the field
		/// directly so that it does not create it.
		/// </summary>
		private MdiTabGroupsCollection tabGroups;
		/// <summary>
		/// Written only by OnMdiChildActivate, and cleared when its form is removed or the manager
		/// detaches.
		/// </summary>
		private MdiTab activeTab;
		private Orientation orientation = Orientation.Vertical;
		/// <summary>
		/// -1 means the default width; see SplitterWidthResolved.
		/// </summary>
		private int splitterWidth = -1;
		private UIElementBorderStyle splitterBorderStyle = UIElementBorderStyle.Default;
		private DefaultableBoolean allowNestedTabGroups = DefaultableBoolean.Default;
		private MdiTabGroup maximizedTabGroup;
		private MaximizedMdiTabGroupDisplayStyle maximizedTabGroupDisplayStyle = MaximizedMdiTabGroupDisplayStyle.ShowMaximizedGroupOnly;
		private bool useMnemonics = true;
		private ViewStyle viewStyle = ViewStyle.Default;
		private AlphaBlendMode alphaBlendMode = AlphaBlendMode.Default;
		private ContextMenu tabContextMenu;
		/// <summary>
		/// Captured when the tab context menu pops up and read by its item handlers, which run
		/// after the popup.
		/// </summary>
		private MdiTabGroup contextMenuTabGroup;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; layout runs only when EndUpdate brings it back to
		/// zero.
		/// </summary>
		private int updateCount;
		/// <summary>
		/// Set while LayoutTabGroups runs, so any call made during a layout returns at once instead
		/// of nesting.
		/// </summary>
		private bool inLayout;
		private UltraTabbedMdiManagerRole componentRole;
		private TabGroupInfoManager tabGroupManager;

		#endregion // Private Members

		#region Constructors

		static UltraTabbedMdiManager()
		{
			// Runs once for the type, before any instance asks the style manager for its roles or
			// custom properties.
			StyleManager.Register( StyleUtils.UltraTabbedMdiManagerRoleName, StyleUtils.GetRoleDefinitions(), StyleUtils.GetCustomProperties() );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraTabbedMdiManager"/> class.
		/// </summary>
		public UltraTabbedMdiManager()
		{
		}

		#endregion // Constructors

		#region Public Properties

		/// <summary>
		/// Returns or sets the MDI parent form whose MDI children are shown as tabs.
		/// </summary>
		[LocalizedDescription( "LD_UltraTabbedMdiManager_P_MdiParent" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( null )]
		public Form MdiParent
		{
			get { return this.mdiParent; }
			set
			{
				if ( this.mdiParent == value )
					return;

				// The old parent is detached before the field changes, so its handlers, controls
				// and tabs are released while they can still be reached through the field.
				if ( null != this.mdiParent )
					this.Detach();

				this.mdiParent = value;

				if ( null != this.mdiParent )
					this.Attach();
			}
		}

		/// <summary>
		/// Returns the root tab groups.
		/// </summary>
		[Browsable( false )]
		public MdiTabGroupsCollection TabGroups
		{
			get
			{
				if ( null == this.tabGroups )
				{
					this.tabGroups = new MdiTabGroupsCollection();
					// Any property change reported by the collection or its groups re-lays out all
					// groups.
					this.tabGroups.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnTabGroupsPropChanged );
				}

				return this.tabGroups;
			}
		}

		/// <summary>
		/// Returns the tab of the active MDI child form.
		/// </summary>
		[Browsable( false )]
		public MdiTab ActiveTab
		{
			get { return this.activeTab; }
		}

		/// <summary>
		/// Returns the tab group of the active tab.
		/// </summary>
		[Browsable( false )]
		public MdiTabGroup ActiveTabGroup
		{
			get { return null == this.activeTab ? null : this.activeTab.TabGroup; }
		}

		/// <summary>
		/// Returns or sets how the root tab groups lie: Vertical side by side, Horizontal stacked.
		/// </summary>
		[LocalizedDescription( "LD_UltraTabbedMdiManager_P_Orientation" )]
		[LocalizedCategory( "LC_Layout" )]
		[DefaultValue( Orientation.Vertical )]
		public Orientation Orientation
		{
			get { return this.orientation; }
			set
			{
				if ( this.orientation == value )
					return;

				this.orientation = value;
				// Has no effect until a parent is attached or while an update is pending;
				// EndUpdate lays out then.
				this.LayoutTabGroups();
			}
		}

		/// <summary>
		/// Returns or sets the width of the splitter bars between tab groups; -1 uses the default width.
		/// </summary>
		[LocalizedDescription( "LD_UltraTabbedMdiManager_P_SplitterWidth" )]
		[LocalizedCategory( "LC_Layout" )]
		[DefaultValue( -1 )]
		public int SplitterWidth
		{
			get { return this.splitterWidth; }
			set
			{
				if ( this.splitterWidth == value )
					return;

				this.splitterWidth = value;
				this.LayoutTabGroups();
			}
		}

		/// <summary>
		/// Returns or sets the border style of the splitter bars.
		/// </summary>
		[LocalizedDescription( "LD_UltraTabbedMdiManager_P_SplitterBorderStyle" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( UIElementBorderStyle.Default )]
		public UIElementBorderStyle SplitterBorderStyle
		{
			get { return this.splitterBorderStyle; }
			set
			{
				if ( this.splitterBorderStyle == value )
					return;

				this.splitterBorderStyle = value;
				// Goes through OnAppStyleChanged rather than a plain layout because the resolved
				// border style is cached and must be recomputed.
				this.OnAppStyleChanged();
			}
		}

		/// <summary>
		/// Returns or sets whether a tab group may hold nested tab groups that lie across it.
		/// </summary>
		[LocalizedDescription( "LD_UltraTabbedMdiManager_P_AllowNestedTabGroups" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowNestedTabGroups
		{
			get { return this.allowNestedTabGroups; }
			set
			{
				if ( this.allowNestedTabGroups == value )
					return;

				this.allowNestedTabGroups = value;
				this.LayoutTabGroups();
			}
		}

		/// <summary>
		/// Returns or sets the maximized tab group, which takes the space of the others; null if none is.
		/// </summary>
		[Browsable( false )]
		public MdiTabGroup MaximizedTabGroup
		{
			get { return this.maximizedTabGroup; }
			set
			{
				if ( this.maximizedTabGroup == value )
					return;

				this.maximizedTabGroup = value;
				this.LayoutTabGroups();
			}
		}

		/// <summary>
		/// Returns or sets how the other tab groups are shown while one is maximized.
		/// </summary>
		[LocalizedDescription( "LD_UltraTabbedMdiManager_P_MaximizedTabGroupDisplayStyle" )]
		[LocalizedCategory( "LC_Layout" )]
		[DefaultValue( MaximizedMdiTabGroupDisplayStyle.ShowMaximizedGroupOnly )]
		public MaximizedMdiTabGroupDisplayStyle MaximizedTabGroupDisplayStyle
		{
			get { return this.maximizedTabGroupDisplayStyle; }
			set
			{
				if ( this.maximizedTabGroupDisplayStyle == value )
					return;

				this.maximizedTabGroupDisplayStyle = value;
				this.LayoutTabGroups();
			}
		}

		/// <summary>
		/// Returns or sets whether Alt and the mnemonic of a tab's text activate the tab.
		/// </summary>
		[LocalizedDescription( "LD_UltraTabbedMdiManager_P_UseMnemonics" )]
		[LocalizedCategory( "LC_Behavior" )]
		[DefaultValue( true )]
		public bool UseMnemonics
		{
			get { return this.useMnemonics; }
			set { this.useMnemonics = value; }
		}

		/// <summary>
		/// Returns or sets the overall look of the tab groups and splitter bars.
		/// </summary>
		[LocalizedDescription( "LD_UltraTabbedMdiManager_P_ViewStyle" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( ViewStyle.Default )]
		public ViewStyle ViewStyle
		{
			get { return this.viewStyle; }
			set
			{
				if ( this.viewStyle == value )
					return;

				this.viewStyle = value;
				this.OnAppStyleChanged();
			}
		}

		/// <summary>
		/// Returns or sets how the tab groups are alpha blended when drawn.
		/// </summary>
		[LocalizedDescription( "LD_UltraTabbedMdiManager_P_AlphaBlendMode" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( AlphaBlendMode.Default )]
		public AlphaBlendMode AlphaBlendMode
		{
			get { return this.alphaBlendMode; }
			set
			{
				// Unlike the other setters, there is no equality check, so setting the same value
				// still invalidates every control.
				this.alphaBlendMode = value;
				this.InvalidateControls();
			}
		}

		/// <summary>
		/// Returns the context menu shown when a tab group is right-clicked: Close, New Horizontal Tab Group, New Vertical Tab Group.
		/// </summary>
		[Browsable( false )]
		public ContextMenu TabContextMenu
		{
			get
			{
				if ( null == this.tabContextMenu )
				{
					// OnTabContextMenuPopup enables items by position: 0 is Close, 1 is the
					// separator, 2 and 3 are the new-group items, so this order must stay.
					this.tabContextMenu = new ContextMenu( new MenuItem[] {
						new MenuItem( SR.GetString( "TabContextMenu_Close" ), new EventHandler( this.OnTabContextMenuClose ) ),
						new MenuItem( "-" ),
						new MenuItem( SR.GetString( "TabContextMenu_NewHorizontalTabGroup" ), new EventHandler( this.OnTabContextMenuNewHorizontalTabGroup ) ),
						new MenuItem( SR.GetString( "TabContextMenu_NewVerticalTabGroup" ), new EventHandler( this.OnTabContextMenuNewVerticalTabGroup ) ) } );
					this.tabContextMenu.Popup += new EventHandler( this.OnTabContextMenuPopup );
				}

				return this.tabContextMenu;
			}
		}

		/// <summary>
		/// Returns the role that resolves the application style of the manager.
		/// </summary>
		[Browsable( false )]
		public ComponentRole ComponentRole
		{
			get
			{
				// Created on first use and disposed with the manager.
				if ( null == this.componentRole )
					this.componentRole = new UltraTabbedMdiManagerRole( this );

				return this.componentRole;
			}
		}

		#endregion // Public Properties

		#region Internal Properties

		internal TabGroupInfoManager TabGroupManager
		{
			get
			{
				if ( null == this.tabGroupManager )
					this.tabGroupManager = new TabGroupInfoManager( this );

				return this.tabGroupManager;
			}
		}

		internal Point MdiClientLocation
		{
			get
			{
				// The client area lies inside the MdiClient's border, which is as wide on every side.
				//
				Point location = this.mdiClient.Location;
				// The border is assumed to be equally wide on each side, so half the size
				// difference is its width; a client 500 wide with a client area of 496 shifts
				// right by 2.
				location.Offset( ( this.mdiClient.Width - this.mdiClient.ClientSize.Width ) / 2, ( this.mdiClient.Height - this.mdiClient.ClientSize.Height ) / 2 );
				return location;
			}
		}

		internal int SplitterWidthResolved
		{
			// For example -1 gives 4 and 6 gives 6.
			get { return -1 == this.splitterWidth ? DefaultSplitterWidth : this.splitterWidth; }
		}

		internal int MinimumTabGroupExtent
		{
			get { return this.SplitterWidthResolved + MinimumTabGroupContentExtent; }
		}

		internal UIElementBorderStyle SplitterBorderStyleResolved
		{
			get
			{
				object value;
				// Computed once from the splitter bar role and the property, with RaisedSoft as
				// the fallback, then read from the cache until the cached values are dirtied.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderSplitter, out value ) )
					value = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderSplitter, StyleUtils.Role.SplitterBar,
						this.splitterBorderStyle, UIElementBorderStyle.RaisedSoft );

				return (UIElementBorderStyle)value;
			}
		}

		internal ViewStyle ViewStyleResolved
		{
			get
			{
				object value;
				// Resolved from the style's view style and the property, with Default counted as
				// not set and Standard as the fallback; cached like the border style.
				if ( !StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.ViewStyle, out value ) )
					value = StyleUtils.CachePropertyValue( this, StyleUtils.CustomProperty.ViewStyle, StyleUtils.GetViewStyle( this, StyleUtils.CustomProperty.ViewStyle ),
						this.viewStyle, ViewStyle.Default, ViewStyle.Standard );

				return (ViewStyle)value;
			}
		}

		internal bool AllowNestedTabGroupsResolved
		{
			// Default counts as not allowed; only an explicit True allows nesting.
			get { return DefaultableBoolean.True == this.allowNestedTabGroups; }
		}

		internal bool HasTabGroups
		{
			get { return null != this.tabGroups && this.tabGroups.Count > 0; }
		}

		internal bool HasNestedTabGroups
		{
			get
			{
				// Looks only at the root groups: true when any of them has child groups.
				foreach ( MdiTabGroup tabGroup in this.TabGroups )
				{
					if ( tabGroup.HasTabGroups )
						return true;
				}

				return false;
			}
		}

		internal bool IsActiveTabGroupMaximized
		{
			// False when nothing is maximized, even though the active group may also be null.
			get { return null != this.maximizedTabGroup && this.maximizedTabGroup == this.ActiveTabGroup; }
		}

		internal bool IsUpdating
		{
			get { return this.updateCount > 0; }
		}

		#endregion // Internal Properties

		#region Public Methods

		/// <summary>
		/// Suspends the layout and painting of the tab groups until <see cref="EndUpdate"/> is called.
		/// </summary>
		public void BeginUpdate()
		{
			this.updateCount++;
		}

		/// <summary>
		/// Resumes the layout and painting of the tab groups suspended by <see cref="BeginUpdate"/>.
		/// </summary>
		public void EndUpdate()
		{
			this.updateCount--;
			// Only the outermost EndUpdate of nested pairs lays out and repaints, so a batch of
			// changes costs one layout.
			if ( 0 == this.updateCount )
			{
				this.LayoutTabGroups();
				this.InvalidateControls();
			}
		}

		#endregion // Public Methods

		#region Internal Methods

		/// <summary>
		/// Returns the extent shared by the children of a parent, measured across the parent's own
		/// axis. Root groups side by side share the client height, stacked ones the width; a nested
		/// parent's extent loses the splitter width when it has a splitter, so 300 with a 4-wide
		/// splitter gives 296.
		/// </summary>
		internal int CalculateCommonExtent( MdiTabGroup parent )
		{
			if ( null == parent )
				return Orientation.Vertical == this.orientation ? this.mdiClient.ClientSize.Height : this.mdiClient.ClientSize.Width;

			return parent.Extent - ( this.TabGroupManager.NeedsSplitter( parent ) ? this.SplitterWidthResolved : 0 );
		}

		internal bool ProcessMnemonic( char character, MdiTabGroup tabGroup )
		{
			// The first tab in collection order whose text has the mnemonic and that can be
			// activated wins; later matches are ignored.
			foreach ( MdiTab tab in tabGroup.Tabs )
			{
				if ( Control.IsMnemonic( character, tab.Text ) && tab.CanActivate )
				{
					tab.Activate();
					return true;
				}
			}

			return false;
		}

		internal void OnTouchModeChanged()
		{
			this.LayoutTabGroups();
		}

		internal void OnAppStyleChanged()
		{
			// Cached style values are dropped first so that the tab managers and the layout below
			// read fresh resolved values.
			StyleUtils.DirtyCachedPropertyVals( this );

			foreach ( MdiTabGroup tabGroup in this.TabGroups.GetNestedTabGroups( false ) )
				tabGroup.TabManager.Dirty( true, true, true );

			this.LayoutTabGroups();
			this.InvalidateControls();
		}

		internal void ResolveSplitterAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Orientation orientation )
		{
			// The role is chosen by the splitter's orientation, and its appearance is applied
			// before the defaults below.
			UIRole role = StyleUtils.GetRole( this, Orientation.Vertical == orientation ? StyleUtils.Role.SplitterBarVert : StyleUtils.Role.SplitterBarHorz );
			role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			AppearanceData defaults = new AppearanceData();
			// The default back colour depends on the resolved view style; any unlisted style gets
			// the plain control colour.
			switch ( this.ViewStyleResolved )
			{
				case ViewStyle.Office2003:
				case ViewStyle.Office2007:
					defaults.BackColor = SystemColors.InactiveCaption;
					break;
				case ViewStyle.VisualStudio2005:
					defaults.BackColor = SystemColors.ControlDark;
					break;
				default:
					defaults.BackColor = SystemColors.Control;
					break;
			}

			// The 3D borders are shades of the back colour.
			//
			defaults.BorderColor = SystemColors.ControlDark;
			// The 3D border base follows the back colour the role set, if any, so the borders
			// match it; otherwise it follows the default back colour.
			defaults.BorderColor3DBase = appearance.BackColor.IsEmpty ? defaults.BackColor : appearance.BackColor;
			// The defaults fill in the requested properties the role left unresolved.
			AppearanceData.Merge( ref appearance, ref requestedProps, defaults );
		}

		internal bool CanMoveToNewGroup( MdiTab tab, Orientation orientation )
		{
			MdiTabGroup tabGroup = tab.TabGroup;
			// A group with fewer than two tabs cannot give one away, since it would be left empty.
			if ( tabGroup.Tabs.Count < 2 )
				return false;

			// A move is possible when the group is the lone root group, whose orientation may
			// change, when the requested orientation matches the group's parent axis so a sibling
			// can be added, or when nesting is allowed.
			return ( null == tabGroup.Parent && 1 == this.TabGroups.Count ) || orientation == tabGroup.ParentOrientation || this.AllowNestedTabGroupsResolved;
		}

		internal MdiTabGroup MoveToNewGroup( MdiTab tab, Orientation orientation )
		{
			if ( !this.CanMoveToNewGroup( tab, orientation ) )
				return null;

			MdiTabGroup tabGroup = tab.TabGroup;
			MdiTabGroup newTabGroup = new MdiTabGroup();

			// Layout is held off until the tree is consistent again; EndUpdate below runs it once.
			this.BeginUpdate();

			// A lone root group may take on the requested orientation for the whole root level.
			if ( null == tabGroup.Parent && 1 == this.TabGroups.Count )
				this.orientation = orientation;

			if ( orientation == tabGroup.ParentOrientation )
			{
				// A new sibling after the group takes half of its extent.
				//
				newTabGroup.Initialize( this, tabGroup.Parent );
				// The new sibling takes half of the group's stored extent and the group keeps the
				// rest; 301 splits into 150 and 151, so none is lost to rounding.
				newTabGroup.StoredExtent = tabGroup.StoredExtent / 2;
				tabGroup.StoredExtent -= newTabGroup.StoredExtent;
				tabGroup.ParentCollection.Insert( tabGroup.Index + 1, newTabGroup );
				this.MoveTab( tab, newTabGroup );
			}
			else
			{
				// The group becomes the container of its other tabs and of the moved tab.
				//
				MdiTabGroup otherTabGroup = new MdiTabGroup();
				// Both new groups are children of the original group, which then holds no tabs
				// itself.
				otherTabGroup.Initialize( this, tabGroup );
				newTabGroup.Initialize( this, tabGroup );

				foreach ( MdiTab otherTab in tabGroup.Tabs )
					this.MoveTab( otherTab, otherTab == tab ? newTabGroup : otherTabGroup );

				// The two children split the common extent, the second taking the remainder; 297
				// gives 148 and 149.
				otherTabGroup.StoredExtent = this.CalculateCommonExtent( tabGroup.Parent ) / 2;
				newTabGroup.StoredExtent = this.CalculateCommonExtent( tabGroup.Parent ) - otherTabGroup.StoredExtent;
				tabGroup.TabGroups.AddRange( new MdiTabGroup[] { otherTabGroup, newTabGroup } );
			}

			this.EndUpdate();
			// Activation runs after the layout, so the moved tab's form is already placed in its
			// new group.
			tab.Activate();

			return newTabGroup;
		}

		#endregion // Internal Methods

		#region Private Methods

		private void Attach()
		{
			// Takes the first MdiClient among the parent's controls.
			foreach ( Control control in this.mdiParent.Controls )
			{
				this.mdiClient = control as MdiClient;
				if ( null != this.mdiClient )
					break;
			}

			this.mdiParent.MdiChildActivate += new EventHandler( this.OnMdiChildActivate );
			this.mdiClient.ControlAdded += new ControlEventHandler( this.OnMdiClientControlAdded );
			this.mdiClient.ControlRemoved += new ControlEventHandler( this.OnMdiClientControlRemoved );
			this.mdiClient.Resize += new EventHandler( this.OnMdiClientResize );
			// Move shares the resize handler, since a moved client also changes where the groups
			// must lie.
			this.mdiClient.Move += new EventHandler( this.OnMdiClientResize );

			// Forms already open become tabs under one update, so the layout runs once at the end.
			this.BeginUpdate();
			foreach ( Form form in this.mdiParent.MdiChildren )
				this.AddTab( form );
			this.EndUpdate();

			// Syncs the active tab with whichever child is active at attach time.
			this.OnMdiChildActivate( this.mdiParent, EventArgs.Empty );
		}

		private void Detach()
		{
			this.mdiParent.MdiChildActivate -= new EventHandler( this.OnMdiChildActivate );
			this.mdiClient.ControlAdded -= new ControlEventHandler( this.OnMdiClientControlAdded );
			this.mdiClient.ControlRemoved -= new ControlEventHandler( this.OnMdiClientControlRemoved );
			this.mdiClient.Resize -= new EventHandler( this.OnMdiClientResize );
			this.mdiClient.Move -= new EventHandler( this.OnMdiClientResize );

			// Every group's controls and tabs are disposed before the collection is cleared, so
			// nothing stays on the parent form.
			foreach ( MdiTabGroup tabGroup in this.TabGroups.GetNestedTabGroups( false ) )
			{
				this.DisposeControls( tabGroup, true, true );
				foreach ( MdiTab tab in tabGroup.Tabs )
					tab.Dispose();
			}

			this.TabGroups.Clear();
			this.activeTab = null;
			this.maximizedTabGroup = null;
			this.mdiClient = null;
		}

		private MdiTab TabFromForm( Form form )
		{
			// Returns null when no tab holds the form, including a null form.
			foreach ( MdiTabGroup tabGroup in this.TabGroups.GetNestedTabGroups( true ) )
			{
				foreach ( MdiTab tab in tabGroup.Tabs )
				{
					if ( tab.Form == form )
						return tab;
				}
			}

			return null;
		}

		private void AddTab( Form form )
		{
			// A new form joins the active group; without one, the first group returned by
			// GetNestedTabGroups(true); with no groups at all, a new root group.
			MdiTabGroup tabGroup = this.ActiveTabGroup;
			if ( null == tabGroup )
			{
				foreach ( MdiTabGroup leafTabGroup in this.TabGroups.GetNestedTabGroups( true ) )
				{
					tabGroup = leafTabGroup;
					break;
				}
			}

			if ( null == tabGroup )
			{
				tabGroup = new MdiTabGroup();
				tabGroup.Initialize( this, null );
				this.TabGroups.Add( tabGroup );
			}

			// The border is removed and the start position made manual, so the bounds set by the
			// layout are what the form takes.
			form.FormBorderStyle = FormBorderStyle.None;
			form.StartPosition = FormStartPosition.Manual;
			this.MoveTab( new MdiTab( form ), tabGroup );
			this.LayoutTabGroups();
		}

		private void MoveTab( MdiTab tab, MdiTabGroup tabGroup )
		{
			MdiTabGroup oldTabGroup = tab.TabGroup;
			if ( null != oldTabGroup )
			{
				oldTabGroup.Tabs.Remove( tab );
				// When the moved tab was selected in its old group, the first remaining tab is
				// selected instead, or none if the group is now empty.
				if ( oldTabGroup.SelectedTab == tab )
					oldTabGroup.SetSelectedTab( oldTabGroup.HasTabs ? oldTabGroup.Tabs[ 0 ] : null );
				oldTabGroup.TabManager.Dirty( true, true, true );
			}

			tab.SetTabGroup( tabGroup );
			tabGroup.Tabs.Add( tab );
			// A tab entering a group with no selection becomes the selected tab.
			if ( null == tabGroup.SelectedTab )
				tabGroup.SetSelectedTab( tab );
			tabGroup.TabManager.Dirty( true, true, true );
		}

		private void RemoveTabGroup( MdiTabGroup tabGroup )
		{
			// Groups [A, B, C]: removing B gives its extent to A, removing A gives it to B, so the
			// freed space stays with a neighbour; a lone group gives it to nobody.
			MdiTabGroupsCollection parentCollection = tabGroup.ParentCollection;
			int index = tabGroup.Index;
			MdiTabGroup neighbour = index > 0 ? parentCollection[ index - 1 ] : ( parentCollection.Count > 1 ? parentCollection[ 1 ] : null );
			if ( null != neighbour )
				neighbour.StoredExtent += tabGroup.StoredExtent;

			// A removed maximized group clears the maximized state so no other group stays hidden
			// for it.
			if ( this.maximizedTabGroup == tabGroup )
				this.maximizedTabGroup = null;

			this.DisposeControls( tabGroup, true, true );
			parentCollection.Remove( tabGroup );
			tabGroup.Dispose();

			// A container left with one child takes that child's place.
			//
			MdiTabGroup parent = tabGroup.Parent;
			if ( null == parent || 1 != parent.TabGroups.Count )
				return;

			MdiTabGroup child = parent.TabGroups[ 0 ];
			MdiTab selectedTab = child.SelectedTab;
			this.DisposeControls( child, true, true );
			parent.TabGroups.Remove( child );
			child.Dispose();

			// A child without child groups hands its tabs to the parent, which shows them itself,
			// keeping the child's selected tab.
			if ( !child.HasTabGroups )
			{
				foreach ( MdiTab tab in child.Tabs )
					this.MoveTab( tab, parent );

				parent.SetSelectedTab( selectedTab );
				return;
			}

			// The children of a container child lie across the parent: they take the parent's place.
			//
			MdiTabGroupsCollection grandParentCollection = parent.ParentCollection;
			// The grandchildren are inserted one after another at the parent's old index, keeping
			// their order among the parent's siblings.
			int parentIndex = parent.Index;
			this.DisposeControls( parent, true, true );
			grandParentCollection.Remove( parent );
			parent.Dispose();

			foreach ( MdiTabGroup grandChild in child.TabGroups )
			{
				child.TabGroups.Remove( grandChild );
				grandChild.Initialize( this, parent.Parent );
				grandParentCollection.Insert( parentIndex++, grandChild );
			}
		}

		/// <summary>
		/// The flags choose which of the group's two controls to dispose; each disposed control's
		/// reference is cleared so the next layout creates a new one.
		/// </summary>
		private void DisposeControls( MdiTabGroup tabGroup, bool tabGroupControl, bool splitterControl )
		{
			if ( tabGroupControl && null != tabGroup.TabGroupControl )
			{
				tabGroup.TabGroupControl.Dispose();
				tabGroup.TabGroupControl = null;
			}

			if ( splitterControl && null != tabGroup.SplitterControl )
			{
				tabGroup.SplitterControl.Dispose();
				tabGroup.SplitterControl = null;
			}
		}

		private void InvalidateControls()
		{
			// Repaints every group control and splitter without laying anything out.
			foreach ( MdiTabGroup tabGroup in this.TabGroups.GetNestedTabGroups( false ) )
			{
				if ( null != tabGroup.TabGroupControl )
					tabGroup.TabGroupControl.Invalidate();
				if ( null != tabGroup.SplitterControl )
					tabGroup.SplitterControl.Invalidate();
			}
		}

		#region LayoutTabGroups

		private void LayoutTabGroups()
		{
			if ( null == this.mdiClient || this.IsUpdating || this.inLayout )
				return;

			this.inLayout = true;
			try
			{
				// Root groups share the client width when they lie side by side and the height
				// when stacked.
				this.SyncExtents( this.TabGroups, Orientation.Vertical == this.orientation ? this.mdiClient.ClientSize.Width : this.mdiClient.ClientSize.Height );
				this.TabGroupManager.DirtyMdiClientLocation();
				this.TabGroupManager.DirtyAllTabGroups();

				ArrayList splitters = new ArrayList();
				foreach ( MdiTabGroup tabGroup in this.TabGroups.GetNestedTabGroups( false ) )
				{
					// A container group has no control of its own, since its children cover its
					// area.
					if ( tabGroup.HasTabGroups )
						this.DisposeControls( tabGroup, true, false );
					else
						this.PositionTabGroup( tabGroup );

					// Groups that need a splitter are collected for the passes below; the others
					// lose any splitter they had.
					if ( this.TabGroupManager.NeedsSplitter( tabGroup ) )
						splitters.Add( tabGroup );
					else
						this.DisposeControls( tabGroup, false, true );
				}

				// Only the active form is left in front, so that it stays the active MDI child, unless its group is hidden.
				//
				if ( null != this.activeTab && this.IsTabGroupShown( this.activeTab.TabGroup ) )
					this.activeTab.Form.BringToFront();

				// All splitters are placed before any is initialized, because InitializeSplitter
				// reads the bounds of the others.
				foreach ( MdiTabGroup tabGroup in splitters )
					this.PositionSplitter( tabGroup );

				foreach ( MdiTabGroup tabGroup in splitters )
					this.InitializeSplitter( tabGroup, splitters );
			}
			finally
			{
				this.inLayout = false;
			}
		}

		private void SyncExtents( MdiTabGroupsCollection tabGroups, int total )
		{
			// When the stored extents do not add up to the total they are scaled to it. For
			// extents 100 and 200 with a total of 450, the first becomes 100 * 450 / 300 = 150 and
			// the last takes the remaining 300, so rounding never leaves a gap.
			int sum = 0;
			foreach ( MdiTabGroup tabGroup in tabGroups )
				sum += tabGroup.StoredExtent;

			int remaining = total;
			for ( int i = 0; i < tabGroups.Count; i++ )
			{
				MdiTabGroup tabGroup = tabGroups[ i ];
				if ( sum != total )
				{
					if ( i == tabGroups.Count - 1 )
						tabGroup.StoredExtent = remaining;
					else
						tabGroup.StoredExtent = 0 == sum ? total / tabGroups.Count : (int)( (long)tabGroup.StoredExtent * total / sum );
				}

				remaining -= tabGroup.StoredExtent;

				// Child groups are synced against the extent their container shares out.
				if ( tabGroup.HasTabGroups )
					this.SyncExtents( tabGroup.TabGroups, this.CalculateCommonExtent( tabGroup.Parent ) );
			}
		}

		private void PositionTabGroup( MdiTabGroup tabGroup )
		{
			MdiTabGroupControl control = tabGroup.TabGroupControl;
			if ( null == control )
			{
				// The control is created on first layout and added to the parent form, not to the
				// MdiClient, so it lies over the client area.
				control = new MdiTabGroupControl( tabGroup, this );
				tabGroup.TabGroupControl = control;
				this.mdiParent.Controls.Add( control );
			}

			control.Bounds = this.TabGroupManager.GetTabGroupControlRectangle( tabGroup );
			control.Visible = this.IsTabGroupShown( tabGroup );
			// Brought to front on every layout so each group's control stays above the child forms
			// placed over the client area.
			control.BringToFront();

			Rectangle formRect = this.TabGroupManager.GetFormPosition( tabGroup );
			// Every form in the group gets the same rectangle; only the selected one is brought
			// forward, so the others lie hidden under it.
			foreach ( MdiTab tab in tabGroup.Tabs )
				tab.Form.Bounds = formRect;

			if ( null != tabGroup.SelectedTab )
				tabGroup.SelectedTab.Form.BringToFront();
		}

		// A group is hidden while a group outside its branch is maximized alone: its area, or its container's, is then empty.
		private bool IsTabGroupShown( MdiTabGroup tabGroup )
		{
			Rectangle area = this.TabGroupManager.GetTabGroupArea( tabGroup );
			return area.Width > 0 && area.Height > 0;
		}

		private void PositionSplitter( MdiTabGroup tabGroup )
		{
			SplitterBarControl splitter = tabGroup.SplitterControl;
			if ( null == splitter )
			{
				// Created with its drag handlers on first need; DisposeControls later releases it
				// when the group no longer needs a splitter.
				splitter = new SplitterBarControl( this, tabGroup );
				splitter.SplitterMove += new EventHandler<SplitterMoveEventArgs>( this.OnSplitterMove );
				splitter.SplitterDragged += new EventHandler<SplitterDraggedEventArgs>( this.OnSplitterDragged );
				tabGroup.SplitterControl = splitter;
				this.mdiParent.Controls.Add( splitter );
			}

			splitter.Bounds = this.TabGroupManager.GetSplitterControlRectangle( tabGroup );
			splitter.BringToFront();
		}

		private void InitializeSplitter( MdiTabGroup tabGroup, ArrayList splitters )
		{
			SplitterBarControl splitter = tabGroup.SplitterControl;
			Rectangle rect = splitter.Bounds;

			ArrayList intersections = new ArrayList();
			// Each other splitter is grown by one pixel so that touching splitters count as
			// crossing; the overlap is stored relative to this splitter's own origin.
			foreach ( MdiTabGroup other in splitters )
			{
				Rectangle otherRect = other.SplitterControl.Bounds;
				otherRect.Inflate( 1, 1 );
				if ( other == tabGroup || !otherRect.IntersectsWith( rect ) )
					continue;

				Rectangle intersection = Rectangle.Intersect( otherRect, rect );
				intersection.Offset( -rect.X, -rect.Y );
				intersections.Add( intersection );
			}

			Rectangle tabGroupControlRect = this.TabGroupManager.GetTabGroupControlRectangle( tabGroup );
			Orientation splitterOrientation = tabGroup.ParentOrientation;
			// The leading edge is suppressed when the group's control ends exactly where the
			// splitter begins, with the comparison axis taken from the splitter's orientation.
			bool suppressLeadingEdge = Orientation.Vertical == splitterOrientation ? tabGroupControlRect.Right == rect.Left : tabGroupControlRect.Bottom == rect.Top;
			splitter.Initialize( splitterOrientation, suppressLeadingEdge, intersections );
		}

		#endregion // LayoutTabGroups

		#region Event Handlers

		private void OnTabGroupsPropChanged( PropChangeInfo propChange )
		{
			this.LayoutTabGroups();
		}

		private void OnMdiClientResize( object sender, EventArgs e )
		{
			this.LayoutTabGroups();
		}

		private void OnMdiClientControlAdded( object sender, ControlEventArgs e )
		{
			// Only forms become tabs; other controls added to the client are ignored.
			Form form = e.Control as Form;
			if ( null != form )
				this.AddTab( form );
		}

		private void OnMdiClientControlRemoved( object sender, ControlEventArgs e )
		{
			MdiTab tab = this.TabFromForm( e.Control as Form );
			if ( null == tab )
				return;

			MdiTabGroup tabGroup = tab.TabGroup;
			// The removed tab's position is kept so that, when it was selected, the tab now at
			// that position is selected, or the last one: removing index 2 of 3 selects index
			// min(2, 1) = 1.
			int index = tabGroup.Tabs.IndexOf( tab );
			tabGroup.Tabs.Remove( tab );
			tab.Dispose();

			if ( this.activeTab == tab )
				this.activeTab = null;

			this.BeginUpdate();
			// A group left with no tabs is removed, which may also collapse its container; both
			// happen inside one update.
			if ( !tabGroup.HasTabs )
				this.RemoveTabGroup( tabGroup );
			else
			{
				if ( tabGroup.SelectedTab == tab )
					tabGroup.SetSelectedTab( tabGroup.Tabs[ Math.Min( index, tabGroup.Tabs.Count - 1 ) ] );
				tabGroup.TabManager.Dirty( true, true, true );
			}
			this.EndUpdate();
		}

		private void OnMdiChildActivate( object sender, EventArgs e )
		{
			// The tab is null when the active child has no tab or no child is active.
			MdiTab tab = this.TabFromForm( this.mdiParent.ActiveMdiChild );
			if ( tab == this.activeTab )
				return;

			MdiTabGroup oldTabGroup = this.ActiveTabGroup;
			this.activeTab = tab;

			// Both the old and the new active group are dirtied, so each can redraw its active
			// state.
			if ( null != oldTabGroup )
				oldTabGroup.TabManager.Dirty( false, false, true );

			if ( null != tab )
			{
				tab.TabGroup.SetSelectedTab( tab );
				tab.TabGroup.TabManager.Dirty( false, false, true );
			}

			// Layout reruns on activation only while a group is maximized.
			if ( null != this.maximizedTabGroup )
				this.LayoutTabGroups();
		}

		private void OnSplitterMove( object sender, SplitterMoveEventArgs e )
		{
			SplitterBarControl splitter = (SplitterBarControl)sender;
			Rectangle rect = splitter.RectangleToScreen( splitter.ClientRectangle );
			bool isVertical = Orientation.Vertical == splitter.Orientation;
			// The proposed split position is turned into an offset from the splitter's current
			// screen position, clamped, and applied back, so the drag preview cannot pass the
			// limits.
			int delta = this.ClampSplitterDelta( splitter, isVertical ? e.SplitRectangle.X - rect.X : e.SplitRectangle.Y - rect.Y );

			rect.Offset( isVertical ? delta : 0, isVertical ? 0 : delta );
			e.SplitRectangle = rect;
			e.DragCursor = splitter.CurrentSplitterCursor;
		}

		private void OnSplitterDragged( object sender, SplitterDraggedEventArgs e )
		{
			// A cancelled drag leaves the extents unchanged.
			if ( e.Cancelled )
				return;

			SplitterBarControl splitter = (SplitterBarControl)sender;
			bool isVertical = Orientation.Vertical == splitter.Orientation;
			int delta = this.ClampSplitterDelta( splitter, isVertical ? e.LastPoint.X - e.StartPoint.X : e.LastPoint.Y - e.StartPoint.Y );

			MdiTabGroup tabGroup = splitter.TabGroup;
			// A splitter belongs to the group before it, so the next sibling is the one that gives
			// or takes the space.
			MdiTabGroup nextTabGroup = tabGroup.ParentCollection[ tabGroup.Index + 1 ];

			this.BeginUpdate();
			// The two changes happen in one update, so the layout runs once and the sum of the two
			// extents stays the same.
			tabGroup.Extent += delta;
			nextTabGroup.Extent -= delta;
			this.EndUpdate();
		}

		private int ClampSplitterDelta( SplitterBarControl splitter, int delta )
		{
			MdiTabGroup tabGroup = splitter.TabGroup;
			MdiTabGroup nextTabGroup = tabGroup.ParentCollection[ tabGroup.Index + 1 ];
			int minimum = this.MinimumTabGroupExtent;

			// Keeps both groups at least the minimum extent. With extents 200 and 100 and a
			// minimum of 28, the delta is held between -172 and 72, so a drag of 90 becomes 72.
			return Math.Max( minimum - tabGroup.Extent, Math.Min( nextTabGroup.Extent - minimum, delta ) );
		}

		private void OnTabContextMenuPopup( object sender, EventArgs e )
		{
			// The group is taken from the control the menu was opened on; any other source leaves
			// it null, which disables all items.
			MdiTabGroupControl control = this.tabContextMenu.SourceControl as MdiTabGroupControl;
			this.contextMenuTabGroup = null == control ? null : control.TabGroup;

			MdiTab tab = null == this.contextMenuTabGroup ? null : this.contextMenuTabGroup.SelectedTab;
			this.tabContextMenu.MenuItems[ 0 ].Enabled = null != tab;
			// Each new-group item is enabled only when the selected tab could move that way.
			this.tabContextMenu.MenuItems[ 2 ].Enabled = null != tab && this.CanMoveToNewGroup( tab, Orientation.Horizontal );
			this.tabContextMenu.MenuItems[ 3 ].Enabled = null != tab && this.CanMoveToNewGroup( tab, Orientation.Vertical );
		}

		private void OnTabContextMenuClose( object sender, EventArgs e )
		{
			// Relies on the popup having set the group and on the item being disabled when it had
			// no selected tab.
			this.contextMenuTabGroup.SelectedTab.Close();
		}

		private void OnTabContextMenuNewHorizontalTabGroup( object sender, EventArgs e )
		{
			this.contextMenuTabGroup.SelectedTab.MoveToNewGroup( Orientation.Horizontal );
		}

		private void OnTabContextMenuNewVerticalTabGroup( object sender, EventArgs e )
		{
			this.contextMenuTabGroup.SelectedTab.MoveToNewGroup( Orientation.Vertical );
		}

		#endregion // Event Handlers

		#endregion // Private Methods

		#region Dispose

		/// <summary>
		/// Detaches from the MDI parent and releases the resources of the manager.
		/// </summary>
		/// <param name="disposing">Indicates whether the manager is explicitly being disposed.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Clearing the parent runs Detach, which releases the controls, tabs and event
				// handlers tied to it.
				this.MdiParent = null;

				if ( null != this.componentRole )
					this.componentRole.Dispose();

				if ( null != this.tabContextMenu )
					this.tabContextMenu.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose
	}
}
