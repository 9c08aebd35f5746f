using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Represents an MDI child form shown as a tab in an <see cref="MdiTabGroup"/>.
	/// </summary>
	/// <seealso cref="MdiTabGroup"/>
	/// <seealso cref="UltraTabbedMdiManager"/>
	public class MdiTab : SubObjectBase, ITabItem
	{
		#region AppearanceResolutionPhase

		/// <summary>
		/// The phases in which the appearance of a tab is resolved, from the most specific state to the final defaults.
		/// </summary>
		public enum AppearanceResolutionPhase
		{
			/// <summary>The appearance of every tab.</summary>
			Tab,

			/// <summary>The appearance of the selected tab of a group.</summary>
			Selected,

			/// <summary>The appearance of the active tab.</summary>
			Active,

			/// <summary>The appearance of the tab under the mouse.</summary>
			HotTrack,

			/// <summary>The default values.</summary>
			Final,
		}

		#endregion // AppearanceResolutionPhase

		#region Private Members

		private Form form;
		private MdiTabGroup tabGroup;
		private AccessibleObject accessibilityObject;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// The tab reads its form's text live, so it listens for text changes. OnDispose removes
		/// this handler, and the form field never changes after construction.
		/// </summary>
		internal MdiTab( Form form )
		{
			this.form = form;
			this.form.TextChanged += new EventHandler( this.OnFormTextChanged );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Returns the MDI child form the tab shows.
		/// </summary>
		public Form Form
		{
			get { return this.form; }
		}

		/// <summary>
		/// Returns the text of the tab, the text of its form.
		/// </summary>
		public string Text
		{
			get { return this.form.Text; }
		}

		/// <summary>
		/// Returns the tab group the tab belongs to.
		/// </summary>
		public MdiTabGroup TabGroup
		{
			get { return this.tabGroup; }
		}

		/// <summary>
		/// Returns the manager of the tab.
		/// </summary>
		public UltraTabbedMdiManager Manager
		{
			// This is null until the tab is placed in a group. MoveToNewGroup and appearance
			// resolution go through Manager, so they require the tab to be in a group.
			get { return null == this.tabGroup ? null : this.tabGroup.Manager; }
		}

		/// <summary>
		/// Returns true if the form of the tab can be activated.
		/// </summary>
		public bool CanActivate
		{
			get { return !this.form.IsDisposed && this.form.Enabled; }
		}

		/// <summary>
		/// Returns the accessible object that represents the tab.
		/// </summary>
		public AccessibleObject AccessibilityObject
		{
			get
			{
				// The object is created on first use and kept, so accessibility clients get the
				// same object for the tab each time.
				if ( null == this.accessibilityObject )
					this.accessibilityObject = new MdiTabAccessibleObject( this );

				return this.accessibilityObject;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Activates the form of the tab.
		/// </summary>
		public void Activate()
		{
			this.form.Activate();
		}

		/// <summary>
		/// Closes the form of the tab.
		/// </summary>
		public void Close()
		{
			this.form.Close();
		}

		/// <summary>
		/// Moves the tab to a new tab group of the orientation.
		/// </summary>
		/// <param name="orientation">Vertical places the new group beside the tab's group, Horizontal below it.</param>
		/// <returns>The new tab group, or null if a new group of the orientation is not offered.</returns>
		public MdiTabGroup MoveToNewGroup( Orientation orientation )
		{
			return this.Manager.MoveToNewGroup( this, orientation );
		}

		internal void SetTabGroup( MdiTabGroup tabGroup )
		{
			this.tabGroup = tabGroup;
		}

		/// <summary>
		/// Unhooks the form when the tab is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// This removes the handler added in the constructor. Without it the form would keep
			// referencing the tab and keep dirtying its group after disposal.
			this.form.TextChanged -= new EventHandler( this.OnFormTextChanged );
			base.OnDispose();
		}

		private void OnFormTextChanged( object sender, EventArgs e )
		{
			// A tab that is not yet in a group has no tab manager to mark dirty.
			if ( null != this.tabGroup )
				this.tabGroup.TabManager.Dirty( true, true, true );
		}

		#endregion // Methods

		#region ITabItem

		/// <summary>
		/// The same requested-property flags pass through each phase in order: hot-track, active,
		/// selected, then plain tab. The system-color defaults are merged last, so earlier phases
		/// take precedence over later ones.
		/// </summary>
		void ITabItem.ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool selected, bool hotTracking )
		{
			UIRole role = StyleUtils.GetRole( this, this.TabRole );

			if ( hotTracking )
				role.ResolveAppearance( ref appearance, ref requestedProps, StyleUtils.GetRoleState( AppearanceResolutionPhase.HotTrack ) );
			if ( this.Manager.ActiveTab == this )
				role.ResolveAppearance( ref appearance, ref requestedProps, StyleUtils.GetRoleState( AppearanceResolutionPhase.Active ) );
			if ( selected )
				role.ResolveAppearance( ref appearance, ref requestedProps, StyleUtils.GetRoleState( AppearanceResolutionPhase.Selected ) );

			role.ResolveAppearance( ref appearance, ref requestedProps, StyleUtils.GetRoleState( AppearanceResolutionPhase.Tab ) );

			AppearanceData defaults = new AppearanceData();
			// Example: a selected tab that is not hot-tracked defaults to a Window back color and
			// a ControlText fore color.
			defaults.BackColor = selected ? SystemColors.Window : SystemColors.Control;
			defaults.ForeColor = hotTracking ? SystemColors.HotTrack : SystemColors.ControlText;
			AppearanceData.Merge( ref appearance, ref requestedProps, defaults );
		}

		private StyleUtils.Role TabRole
		{
			get
			{
				// This requires a group. Any orientation not listed, including the top ones, maps
				// to the top horizontal role.
				switch ( this.tabGroup.SettingsResolved.TabOrientation )
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						return StyleUtils.Role.TabItemHorzBottom;
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						return StyleUtils.Role.TabItemVertLeft;
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						return StyleUtils.Role.TabItemVertRight;
					default:
						return StyleUtils.Role.TabItemHorzTop;
				}
			}
		}

		#endregion // ITabItem

		#region MdiTabAccessibleObject

		private class MdiTabAccessibleObject : AccessibleObject
		{
			private MdiTab tab;

			internal MdiTabAccessibleObject( MdiTab tab )
			{
				this.tab = tab;
			}

			public override string Name
			{
				// Ampersands are stripped so that a mnemonic caption such as "&Report" is read out
				// as "Report".
				get { return this.tab.Text.Replace( "&", "" ); }
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.PageTab; }
			}

			public override AccessibleObject Parent
			{
				get
				{
					// This is null while the group has no control.
					MdiTabGroupControl control = this.tab.TabGroup.TabGroupControl;
					return null == control ? null : control.AccessibilityObject;
				}
			}

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = AccessibleStates.Selectable | AccessibleStates.Focusable;
					// Selected reflects the tab's own group, while Focused reflects only the
					// manager's single active tab. A tab can therefore be selected without being
					// focused.
					if ( this.tab.TabGroup.SelectedTab == this.tab )
						states |= AccessibleStates.Selected;
					if ( this.tab.Manager.ActiveTab == this.tab )
						states |= AccessibleStates.Focused;

					return states;
				}
			}

			public override void DoDefaultAction()
			{
				this.tab.Activate();
			}
		}

		#endregion // MdiTabAccessibleObject
	}
}
