using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// The bar between two neighbouring tab groups that the user drags to resize them. Instances are created by the <see cref="UltraTabbedMdiManager"/>.
	/// </summary>
	/// <seealso cref="SplitterControlUIElement"/>
	[ToolboxItem( false )]
	public class SplitterBarControl : UltraControlBase
	{
		#region Private Members

		private UltraTabbedMdiManager manager;
		private MdiTabGroup tabGroup;
		private SplitterControlUIElement controlUIElement;
		/// <summary>
		/// Vertical until Initialize sets the real orientation.
		/// </summary>
		private Orientation orientation = Orientation.Vertical;
		private bool suppressLeadingEdge;
		/// <summary>
		/// Starts empty, so HasIntersections is false before Initialize. Initialize then stores the
		/// caller's list itself, so later changes to that list are seen here.
		/// </summary>
		private ArrayList intersectionList = new ArrayList();

		#endregion // Private Members

		#region Constructor

		internal SplitterBarControl( UltraTabbedMdiManager manager, MdiTabGroup tabGroup )
		{
			this.manager = manager;
			this.tabGroup = tabGroup;

			// we don't want to become the active control on click
			//
			this.SetStyle( ControlStyles.Selectable, false );
		}

		#endregion // Constructor

		#region Events

		/// <summary>
		/// Occurs when a drag of the splitter is about to start; cancel it to prevent the drag.
		/// </summary>
		public event CancelEventHandler SplitterDragging;

		/// <summary>
		/// Occurs while the splitter is dragged.
		/// </summary>
		public event EventHandler<SplitterMoveEventArgs> SplitterMove;

		/// <summary>
		/// Occurs when the drag of the splitter ends or is cancelled.
		/// </summary>
		public event EventHandler<SplitterDraggedEventArgs> SplitterDragged;

		#endregion // Events

		#region Properties

		/// <summary>
		/// Returns the UIElement of the control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// Created on first use. Dispose clears it, so a later access would build a new
				// element.
				if ( null == this.controlUIElement )
					this.controlUIElement = new SplitterControlUIElement( this, this.manager );

				return this.controlUIElement;
			}
		}

		/// <summary>
		/// Returns the orientation of the bar: Vertical between groups side by side, Horizontal between stacked groups.
		/// </summary>
		public Orientation Orientation
		{
			get { return this.orientation; }
		}

		internal UIElementBorderStyle BorderStyle
		{
			get { return this.manager.SplitterBorderStyleResolved; }
		}

		internal bool SuppressLeadingEdge
		{
			get { return this.suppressLeadingEdge; }
		}

		internal ArrayList IntersectionList
		{
			get { return this.intersectionList; }
		}

		internal bool HasIntersections
		{
			get { return this.intersectionList.Count > 0; }
		}

		internal Cursor CurrentSplitterCursor
		{
			// A vertical bar moves sideways, so it gets the VSplit cursor; a horizontal bar gets
			// HSplit.
			get { return Orientation.Vertical == this.orientation ? Cursors.VSplit : Cursors.HSplit; }
		}

		internal MdiTabGroup TabGroup
		{
			get { return this.tabGroup; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The child elements are dirtied so the bar lays out again with the new orientation, edge
		/// and intersections.
		/// </summary>
		internal void Initialize( Orientation orientation, bool suppressLeadingEdge, ArrayList intersectionList )
		{
			this.orientation = orientation;
			this.suppressLeadingEdge = suppressLeadingEdge;
			this.intersectionList = intersectionList;
			this.ControlUIElement.DirtyChildElements();
		}

		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.manager.ResolveSplitterAppearance( ref appearance, ref requestedProps, this.orientation );
		}

		/// <summary>
		/// The arguments are cast to the type the id implies, so mismatched arguments throw
		/// InvalidCastException. Ids not listed are ignored.
		/// </summary>
		internal void InvokeEvent( SplitterBarEventIds id, EventArgs e )
		{
			switch ( id )
			{
				case SplitterBarEventIds.SplitterDragging:
					if ( null != this.SplitterDragging )
						this.SplitterDragging( this, (CancelEventArgs)e );
					break;
				case SplitterBarEventIds.SplitterMove:
					if ( null != this.SplitterMove )
						this.SplitterMove( this, (SplitterMoveEventArgs)e );
					break;
				case SplitterBarEventIds.SplitterDragged:
					if ( null != this.SplitterDragged )
						this.SplitterDragged( this, (SplitterDraggedEventArgs)e );
					break;
			}
		}

		/// <summary>
		/// Called when the control is to be disposed.
		/// </summary>
		/// <param name="disposing">Indicates whether the control is explicitly being disposed.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && null != this.controlUIElement )
			{
				// Any drag in progress is ended before the element is disposed, and only on
				// explicit disposal.
				this.controlUIElement.EndDrag( true );
				this.controlUIElement.Dispose();
				this.controlUIElement = null;
			}

			base.Dispose( disposing );
		}

		#endregion // Methods
	}
}
