using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// The main element of a <see cref="MdiTabGroupControl"/>. Hosts the tab area of the associated <see cref="MdiTabGroup"/>.
	/// </summary>
	/// <seealso cref="MdiTabGroupControl"/>
	public class MdiTabGroupControlUIElement : ControlUIElementBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MdiTabGroupControlUIElement"/> class.
		/// </summary>
		/// <param name="tabGroupControl">The owning control.</param>
		public MdiTabGroupControlUIElement( MdiTabGroupControl tabGroupControl ) : this( tabGroupControl, tabGroupControl )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MdiTabGroupControlUIElement"/> class.
		/// </summary>
		/// <param name="tabGroupControl">The owning control.</param>
		/// <param name="ultraControl">The control that provides the ui services.</param>
		public MdiTabGroupControlUIElement( MdiTabGroupControl tabGroupControl, IUltraControl ultraControl ) : base( tabGroupControl, ultraControl )
		{
		}

		#endregion // Constructors

		#region Private Properties

		private MdiTabGroupControl TabGroupControl
		{
			get
			{
				return this.Control as MdiTabGroupControl;
			}
		}

		/// <summary>
		/// Created on first access once the control has a tab group, then reused. Until a tab group
		/// exists this stays null and no tab area is laid out.
		/// </summary>
		private UIElement TabGroupElement
		{
			get
			{
				if ( null == this.tabGroupElement && null != this.TabGroupControl.TabGroup )
					this.tabGroupElement = this.TabGroupControl.TabGroup.TabManager.CreateTabAreaUIElement( this );

				return this.tabGroupElement;
			}
		}

		#endregion // Private Properties

		#region Base Class Overrides

		/// <summary>
		/// Returns the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// The style always comes from TabGroupInfoManager, whatever the setter stored in
				// the base.
				return TabGroupInfoManager.TabGroupControlBorderStyle;
			}
			set
			{
				base.BorderStyle = value;
			}
		}

		/// <summary>
		/// Returns the sides of the element that have borders.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				MdiTabGroup tabGroup = this.TabGroupControl.TabGroup;
				// Without a tab group or a manager there are no borders. DrawBorders relies on
				// this zero so it never reaches for the manager.
				if ( null == tabGroup || null == tabGroup.Manager )
					return 0;

				return tabGroup.Manager.TabGroupManager.GetTabGroupBorderSide( tabGroup );
			}
		}

		/// <summary>
		/// Draws the borders of the element using the splitter appearance.
		/// </summary>
		/// <param name="drawParams">The draw parameters.</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.BorderColor | AppearancePropFlags.BorderColor3DBase;

			Border3DSide sides = this.BorderSides;
			// With no sides there is nothing to draw. This also keeps TabGroup.Manager from being
			// read when no tab group exists.
			if ( 0 != sides )
			{
				UltraTabbedMdiManager manager = this.TabGroupControl.TabGroup.Manager;

				Orientation orientation;
				// With only top or bottom borders the group is stacked, so the horizontal splitter
				// appearance is used. Any left or right border picks the vertical one.
				if ( 0 == ( sides & ( Border3DSide.Left | Border3DSide.Right ) ) )
					orientation = Orientation.Horizontal;
				else
					orientation = Orientation.Vertical;

				manager.ResolveSplitterAppearance( ref appData, ref flags, orientation );

				drawParams.DrawBorders( this.BorderStyle, sides, appData.BorderColor, appData.BorderColor3DBase, this.Rect, drawParams.InvalidRect );
			}
		}

		/// <summary>
		/// Positions the tab area element inside the borders.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Children are rebuilt on each layout, so a missing tab area leaves the element empty
			// rather than stale.
			this.ChildElements.Clear( );

			if ( null == this.TabGroupElement )
				return;

			this.TabGroupElement.Rect = this.RectInsideBorders;
			this.ChildElements.Add( this.TabGroupElement );
		}

		/// <summary>
		/// Activates the selected tab of the tab group when the element is clicked with the left button.
		/// </summary>
		/// <param name="e">Mouse event arguments.</param>
		/// <param name="adjustableArea">True if the mouse is over the adjustable area of the element.</param>
		/// <param name="captureMouseForElement">The element that should capture the mouse.</param>
		/// <returns>The value returned by the base implementation.</returns>
		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// The base runs first, so its capture choice and result are kept whether or not a tab
			// is activated.
			bool result = base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			if ( this.Enabled && MouseButtons.Left == e.Button )
			{
				MdiTabGroup tabGroup = null == this.TabGroupControl ? null : this.TabGroupControl.TabGroup;
				UltraTabbedMdiManager manager = null == tabGroup ? null : tabGroup.Manager;

				// Only a click on a group that is not already active does anything. It activates
				// that group's selected tab, and only if the tab allows activation.
				if ( null != manager && manager.ActiveTabGroup != tabGroup && tabGroup.HasTabs
					&& null != tabGroup.SelectedTab && tabGroup.SelectedTab.CanActivate )
					tabGroup.SelectedTab.Activate( );
			}

			return result;
		}

		#endregion // Base Class Overrides

		#region Private Members

		private UIElement tabGroupElement;

		#endregion // Private Members
	}
}
