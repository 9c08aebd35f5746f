using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Shared.Serialization;

using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinTabbedMdi
{
    /// <summary>
    /// Provides a user control interface for an <see cref="MdiTabGroup"/> object. Instances of the MdiTabGroupControl class are normally not created by the developer, they are automatically created by the <see cref="UltraTabbedMdiManager"/>.
    /// </summary>
    /// <remarks>
    /// <p class="body">An instance of the MdiTabGroupControl class is hosted on the MDI parent form. The various tabs are elements
    /// rendered on this control.</p>
    /// <seealso cref="MdiTabGroup"/>
    /// <seealso cref="UltraTabbedMdiManager"/>
    /// <seealso cref="MdiTab"/>
    /// <seealso cref="MdiClient"/>
    /// </remarks>
    [ToolboxItem(false)]  
	[DefaultProperty("TabGroup")]
	public class MdiTabGroupControl : UltraControlBase, ILayoutItem
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MdiTabGroupControl"/> class.
		/// </summary>
		public MdiTabGroupControl( MdiTabGroup tabGroup ) : this( tabGroup, (IUltraControl)null )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MdiTabGroupControl"/> class.
		/// </summary>
		public MdiTabGroupControl( MdiTabGroup tabGroup, IUltraControl ultraControl )
		{
			// The paint, mnemonic and context menu paths check whether tabGroup is null.
			// ultraControl is optional and only decides which element constructor is used.
			this.tabGroup = tabGroup;
			this.ultraControl = ultraControl;

			// we don't want to become the active control on click
			//
			this.SetStyle ( ControlStyles.Selectable, false);

			// Invalidate when the control is resized so that the image is drawn right after the resize.
			// 
			this.SetStyle( ControlStyles.ResizeRedraw, true );

			// When OptimizedDoubleBuffering is set, .NET skips double buffering for layered windows which
			// causes blurry output at non-default dpi settings. We never use layered windows so turn it off.
			// Also see OnPaint where we draw to the Graphics object we get off the PaintEventArgs.
			// 
			this.SetStyle( ControlStyles.OptimizedDoubleBuffer, false );
		}

		/// <summary>
		/// Returns/sets the UIElement for this control
		/// </summary>
		/// <value><see cref="Infragistics.Win.ControlUIElementBase"/></value>
        /// <remarks>
        /// <p class="body">By returning and modifying a <see cref="ControlUIElementBase"/>, the entire control user interface can be programmatically modified.</p>
        /// <seealso cref="MdiTabGroupControlUIElement"/>
        /// </remarks>
        protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// The element is created on first access; Dispose releases it and clears the
				// field.
				if ( null == this.controlUIElement )
					if ( null != this.ultraControl )
						this.controlUIElement = new MdiTabGroupControlUIElement( this, this.ultraControl );
					else
						this.controlUIElement = new MdiTabGroupControlUIElement( this );

				return this.controlUIElement;
			}
        }


		/// <summary>
		/// Returns the reference to the <see cref="MdiTabGroup"/> object that this control is displaying.
		/// </summary>
		/// <seealso cref="MdiTabGroup"/>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]        
		public MdiTabGroup TabGroup
		{
			get 
			{
				return this.tabGroup;
			}
		}

		/// <summary>
		/// Processes a mnemonic character.
		/// </summary>
		/// <param name="character">The character to process.</param>
		/// <returns><b>True</b> if the character was processes as a mnemonic by the control; otherwise false.</returns>
		protected override bool ProcessMnemonic(char character)
		{
			// Don't allow input unless we are visible & enabled
			//
			if ( this.Enabled == false || this.Visible == false )
				return false;			

			MdiTabGroup tabGroup = this.TabGroup;

			// Mnemonics go to the manager only for a live group whose manager has UseMnemonics
			// set.
			if (tabGroup == null || tabGroup.Disposed == true || tabGroup.Manager == null || !tabGroup.Manager.UseMnemonics)
				return false;

			return tabGroup.Manager.ProcessMnemonic(character, tabGroup);

		}

		/// <summary>
		/// Overriden. See <see cref="Control.OnMouseUp"/>
		/// </summary>
		/// <param name="e">Mouse event arguments.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp( e );

			// Pop up our context menu for mdi tab groups if our context menu is null.
			// 
			if ( System.Windows.Forms.MouseButtons.Right == e.Button && null == this.ContextMenu )
			{
				UltraTabbedMdiManager mgr = null == this.TabGroup ? null : this.TabGroup.Manager;
				if ( null != mgr )
				{
					// The manager's menu is assigned only for the Show call and cleared in
					// finally. This way the control never keeps the shared menu, and the null
					// check above still passes on the next right click. Show returns once the menu
					// closes.
					try
					{
						this.ContextMenu = mgr.TabContextMenu;                        
						mgr.TabContextMenu.Show( this, new Point( e.X, e.Y ) );
					}
					finally
					{
						this.ContextMenu = null;
					}

					// Invalidate in case the Reset method was called on the context menu.
					// 
					this.Invalidate( );
				}
			}
		}
        

	    /// <summary>
	    /// Implements the OnPaint event handler.
	    /// </summary>
	    /// <param name="pe">Paint event arguments.</param>
	    protected override void OnPaint(PaintEventArgs pe)
		{
            // If the updating flag is set then do not repaint, just wait until the flag
            // is cleared and then do a full repaint.
            //
			if ( this.IsUpdating == true )
				return;

			// Without a manager there is no element paint, and the base control paints instead.
			UltraTabbedMdiManager mgr = this.TabGroup == null ? null : this.TabGroup.Manager;

			// If we have a manager then delegate the paint to the manager.
			//
			if ( mgr != null  )
			{
				// The control may be being updated in the manager - at which time we 
				// would prefer that the manager paint rather than the tab.
				//
				if ( mgr.IsUpdating == true )
					return;


				// Draw using the UIElement object.
				// We never set OptimizedDoubleBuffering so we can always do double buffering.
				// 
				this.ControlUIElement.Draw( pe.Graphics, pe.ClipRectangle, 
					!this.GetStyle( ControlStyles.OptimizedDoubleBuffer ), mgr.AlphaBlendMode );
			}
			else
			{
				// Delegate the paint to the base implementation.
				//
				base.OnPaint( pe );
			}
		}

		private MdiTabGroup tabGroup;
		private IUltraControl ultraControl;
		private MdiTabGroupControlUIElement controlUIElement;

		/// <summary>
		/// Called when the control is to be disposed.
		/// </summary>
		/// <param name="disposing">Indicates whether the control is explicitly being disposed.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( null != this.controlUIElement )
				{
					this.controlUIElement.Dispose( );
					this.controlUIElement = null;
				}
			}

			// let the base continue the destruction process
			//
			base.Dispose(disposing);
		}

		#region AccessibilityObject

		/// <summary>
		/// Creates a new accessibility object for this <see cref="MdiTabGroupControl"/>.
		/// </summary>
		protected override AccessibleObject CreateAccessibilityInstance( )
		{
			return new MdiTabGroupControlAccessibleObject( this );
		}

		internal void AccessibilityNotifyClientsInternal( AccessibleEvents accEvent, int childID )
		{
			// Notifications need a live window handle, so a control that is disposing or has no
			// handle yet skips them.
			if ( this.IsDisposed || this.Disposing || !this.IsHandleCreated )
				return;
			
			// Focus events are raised only while the control actually has focus.
			if ( accEvent == AccessibleEvents.Focus && !this.Focused )
				return;
			
			AccessibilityNotifyClients( accEvent, childID );
		}

		/// <summary>
		/// Serves as the base <see cref="AccessibleObject"/> for <see cref="MdiTabGroupControl"/>.
		/// </summary>
		protected class MdiTabGroupControlAccessibleObject : UltraControlAccessibleObject
		{
			#region MdiTabGroupControlAccessibleObject

			public MdiTabGroupControlAccessibleObject( MdiTabGroupControl mdiTabGroupControl ) : base( mdiTabGroupControl )
			{
				this.mdiTabGroupControl = mdiTabGroupControl;
			}

			public override Rectangle Bounds
			{
				get
				{
					return base.Bounds;
				}
			}

			/// <summary>
			/// Child indices run in this order: tabs, then the base's element children, then the
			/// scroll button, then the close button. Example: 3 tabs, 2 base children, scroll
			/// buttons and a tab-area close button give 7 children. Index 5 is then the scroll
			/// button and index 6 the close button.
			/// </summary>
			public override AccessibleObject GetChild( int index )
			{
				if ( index < 0 || index >= this.GetChildCount( ) )
					return null;

				// tab items first
				if ( index < this.MdiTabGroupControl.TabGroup.Tabs.Count )
				{
					MdiTab tab = this.MdiTabGroupControl.TabGroup.Tabs[ index ];
					if ( tab == null )
						return null;

					return tab.AccessibilityObject;
				}

				// adjust index to skip the tabs
				index -= this.MdiTabGroupControl.TabGroup.Tabs.Count;

				// get the uielements inside the control's element
				if ( index < base.GetChildCount( ) )
					return base.GetChild( index );

				// adjust index to include children that are not inside tabs
				index -= base.GetChildCount( );

				ScrollButtonTypes scrollButtonTypes = mdiTabGroupControl.TabGroup.TabManager.ScrollButtonTypesResolved;

				if ( scrollButtonTypes != ScrollButtonTypes.None )
				{
					if ( index == 0 )
					{
						TabScrollButtonUIElement scrollButtonElement = (TabScrollButtonUIElement) this.MdiTabGroupControl.ControlUIElement.GetDescendant( typeof( TabScrollButtonUIElement ) );
						if ( scrollButtonElement != null )
							return scrollButtonElement.AccessibilityInstance;
					}
					else if ( index == 1 )
					{
						// Index 1 is reachable here only when GetChildCount counted a tab-area
						// close button.
						TabCloseButtonUIElement closeButtonElement = (TabCloseButtonUIElement) this.mdiTabGroupControl.controlUIElement.GetDescendant( typeof( TabCloseButtonUIElement ) );
						if ( closeButtonElement != null )
							return closeButtonElement.AccessibilityInstance;
					}
				}
				else if ( this.MdiTabGroupControl.TabGroup.SettingsResolved.CloseButtonLocation == TabCloseButtonLocation.TabArea )
				{
					if ( index == 0 )
					{
						// found the [x], return a reference to it
						TabCloseButtonUIElement closeButtonElement = (TabCloseButtonUIElement) this.mdiTabGroupControl.controlUIElement.GetDescendant( typeof( TabCloseButtonUIElement ) );
						if ( closeButtonElement != null )
							return closeButtonElement.AccessibilityInstance;
					}
					index--;
				}

				// couldnt find any child to return
				return null;
			}

			public override int GetChildCount( )
			{
				// count tab items
				int count = this.MdiTabGroupControl.TabGroup.Tabs.Count;

				// count accessible children inside control element
				// also add base.GetChildCount() since the element may have
				// added some extra child items that need to be returned back
				count += base.GetChildCount( );

				// count children that are not inside a tab
				//
				ScrollButtonTypes scrollButtonTypes = mdiTabGroupControl.TabGroup.TabManager.ScrollButtonTypesResolved;

				// This must stay in step with GetChild: the scroll button and the close button add
				// one each, in that order.
				if ( scrollButtonTypes != ScrollButtonTypes.None )
					count += 1; // account for tab-scroll-button
				
				if ( this.MdiTabGroupControl.TabGroup.SettingsResolved.CloseButtonLocation == TabCloseButtonLocation.TabArea )
					count += 1; // acount for close-button
				
				return count;
			}

			public override AccessibleObject GetFocused( )
			{
				// when the tabgroup itself has focus, return the active tab as its focused child
				if ( this.MdiTabGroupControl.Focused )
						return this.MdiTabGroupControl.TabGroup.Manager.ActiveTab.AccessibilityObject;

				return null;
			}

			public override AccessibleObject GetSelected( )
			{
				if ( mdiTabGroupControl.TabGroup.TabManager.SelectedTabItem != null )
					return mdiTabGroupControl.TabGroup.TabManager.SelectedTabItem.AccessibilityObject;
				else
					return null;
			}

			public override AccessibleObject HitTest( int x, int y )
			{
				AccessibleObject hitResult = base.HitTest( x, y );
				
				// if the base call found someone, then its true accessibility object set should not include this control
				// dont go any further
				if ( hitResult != this )
					return hitResult;

				// we dont want to go through each child to route the hit test. The uielement method does that very efficiently.
				UIElement element = mdiTabGroupControl.ControlUIElement;
				if ( element == null )
					return null;

				return element.HitTest( x, y );
			}

			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				return base.Navigate( navdir );
			}

			public override AccessibleRole Role
			{
				get
				{
					// An AccessibleRole set explicitly on the control wins. Otherwise the group
					// reports itself as a tab list.
					if (mdiTabGroupControl.AccessibleRole != AccessibleRole.Default)
						return base.Role;

					return AccessibleRole.PageTabList;
				}
			}

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = AccessibleStates.None;
					// A disabled control reports only Unavailable. An enabled visible control is
					// Focusable, and an enabled hidden one is Invisible. Empty bounds add
					// Offscreen in every case.
					if ( !mdiTabGroupControl.Enabled )
						states |= AccessibleStates.Unavailable;
					else if ( mdiTabGroupControl.Visible )
					{
						states |= AccessibleStates.Focusable;
						if ( mdiTabGroupControl.Focused )
							states |= AccessibleStates.Focused;
					}
					else
						states |= AccessibleStates.Invisible;

					if ( Bounds.IsEmpty )
						states |= AccessibleStates.Offscreen;

					return states;
				}
			}

			public MdiTabGroupControl MdiTabGroupControl
			{
				get
				{
					return this.mdiTabGroupControl;
				}
			}

			#endregion MdiTabGroupControlAccessibleObject

			#region NonPublic

			private MdiTabGroupControl mdiTabGroupControl;

			#endregion NonPublic
		}

		#endregion AccessibilityObject

		#region ILayoutItem Members

		/// <summary>
		/// For layout, the control reports itself hidden with empty minimum and preferred sizes,
		/// whatever its actual visibility.
		/// </summary>
		bool ILayoutItem.IsVisible
		{
			get { return false	; }
		}

		Size ILayoutItem.MinimumSize
		{
			get { return Size.Empty; }
		}

		Size ILayoutItem.PreferredSize
		{
			get { return Size.Empty; }
		}

		#endregion //ILayoutItem Members

		#region Base Class Overrides

		#region OnTouchProviderRegistrationChanged
		
		/// <summary>
		/// Called when the registration of a touch provider changes.
		/// </summary>
		/// <param name="touchProvider">The touch provider.</param>
		/// <param name="touchProviderListVersion">The version of the touch provider list.</param>
		protected override void OnTouchProviderRegistrationChanged( Touch.ITouchProvider touchProvider, int touchProviderListVersion )
		{
			// A touch change alters tab metrics, so the tab layout is marked dirty and the manager
			// is told before the base handles the change. This requires a tab group.
			this.TabGroup.TabManager.Dirty( true, false, true );

			UltraTabbedMdiManager manager = this.TabGroup.Manager;
			if ( null != manager )
				manager.OnTouchModeChanged( );
			
			base.OnTouchProviderRegistrationChanged( touchProvider, touchProviderListVersion );
		}
		#endregion // OnTouchProviderRegistrationChanged
		
		#region OnTouchProviderStateChange
		
		/// <summary>
		/// Called when the state of the touch provider changes.
		/// </summary>
		/// <param name="invalidate">Whether the control should be invalidated.</param>
		protected override void OnTouchProviderStateChange( bool invalidate )
		{
			// This follows the same sequence as for registration changes, and it also requires a
			// tab group.
			this.TabGroup.TabManager.Dirty( true, false, true );

			UltraTabbedMdiManager manager = this.TabGroup.Manager;
			if ( null != manager )
				manager.OnTouchModeChanged( );
			
			base.OnTouchProviderStateChange( invalidate );
		}
		#endregion // OnTouchProviderStateChange
		
		#endregion //Base Class Overrides

		#region Vertical Extensions

		#region AdjustForTouchMode

		internal int AdjustForTouchMode( int extent )
		{
			return this.AdjustForTouchMode( extent, 0 );
		}

		internal int AdjustForTouchMode( int extent, int padding )
		{
			return this.AdjustForTouchMode( extent, true, padding );
		}

		/// <summary>
		/// Without an element, the extent is returned unadjusted plus the padding. Example: an
		/// extent of 20 and padding of 4 give 24.
		/// </summary>
		internal int AdjustForTouchMode( int extent, bool adjustByWidth = true, int padding = 0 )
		{
			ControlUIElementBase element = this.ControlUIElement;
			if ( null != element )
				return element.AdjustForTouchMode( extent, adjustByWidth, padding );

			return extent + padding;
		}

		internal Size AdjustForTouchMode( Size size )
		{
			// Without an element, the size is returned unchanged.
			ControlUIElementBase element = this.ControlUIElement;
			if ( null != element )
				return element.AdjustForTouchMode( size );

			return size;
		}

		internal bool AreTouchMetricsEnabled
		{
			get
			{
				ControlUIElementBase element = this.ControlUIElement;
				return null != element && element.AreTouchMetricsEnabled;
			}
		}

		#endregion // AdjustForTouchMode

		#endregion // Vertical Extensions
	}
}
