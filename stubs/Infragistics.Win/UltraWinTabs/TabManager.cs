// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// The tab strip logic of one tab provider: it measures the tabs and creates the elements that show them.
	/// </summary>
	public class TabManager
	{
		private const int TabPadding = 12;
		private const int RowPadding = 8;

		// The '&' marks the mnemonic: it is not drawn, and the letter after it is underlined.
		internal const TextFormatFlags TextFlags = TextFormatFlags.SingleLine | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;

		private ITabProvider provider;
		private List<UIElement> areaElements = new List<UIElement>();
		private Size? tabAreaSize;
		private int tabsLength;
		private int rowHeight;

		/// <summary>
		/// Creates the manager of the provider's tabs.
		/// </summary>
		public TabManager( ITabProvider provider )
		{
			this.provider = provider;
		}

		internal ITabProvider Provider { get { return this.provider; } }

		// The vertical orientations follow the horizontal ones in TabOrientation.
		internal bool IsVertical { get { return this.provider.TabOrientation >= TabOrientation.LeftTop; } }

		internal int RowHeight
		{
			get
			{
				this.VerifyMetrics();
				return this.rowHeight;
			}
		}

		/// <summary>The size of the whole tab strip: its length along the strip and its row height across it.</summary>
		public Size TabAreaSize
		{
			get
			{
				this.VerifyMetrics();
				return this.tabAreaSize.Value;
			}
		}

		/// <summary>The scroll buttons shown: NextPrevious when the tabs are longer than the available space.</summary>
		public ScrollButtonTypes ScrollButtonTypesResolved
		{
			get
			{
				this.VerifyMetrics();
				Size available = this.provider.AvailableSize;
				return this.tabsLength > ( this.IsVertical ? available.Height : available.Width ) ? ScrollButtonTypes.NextPrevious : ScrollButtonTypes.None;
			}
		}

		/// <summary>The provider's selected tab.</summary>
		public ITabItem SelectedTabItem { get { return this.provider.SelectedTabItem; } }

		/// <summary>
		/// Creates an element that shows the tab strip inside the parent.
		/// </summary>
		public UIElement CreateTabAreaUIElement( UIElement parent )
		{
			UIElement element = new TabAreaUIElement( parent, this );
			this.areaElements.Add( element );
			return element;
		}

		/// <summary>
		/// Forgets the measured sizes, repositions and repaints the tab areas.
		/// </summary>
		public void Dirty( bool metrics, bool positions, bool invalidate )
		{
			if ( metrics )
				this.tabAreaSize = null;

			foreach ( UIElement element in this.areaElements )
			{
				// New metrics move the tabs too.
				if ( metrics || positions )
					element.DirtyChildElements();
				else if ( invalidate )
					element.Invalidate();
			}
		}

		internal int GetTabLength( ITabItem item )
		{
			return TextRenderer.MeasureText( item.Text, Control.DefaultFont, Size.Empty, TextFlags ).Width + TabPadding;
		}

		private void VerifyMetrics()
		{
			if ( this.tabAreaSize.HasValue )
				return;

			this.rowHeight = this.provider.AdjustForTouchMode( Control.DefaultFont.Height, RowPadding );
			this.tabsLength = 0;
			foreach ( ITabItem item in this.provider.Tabs )
				this.tabsLength += this.GetTabLength( item );

			int length = this.tabsLength + ( TabCloseButtonLocation.TabArea == this.provider.CloseButtonLocation ? this.rowHeight : 0 );
			this.tabAreaSize = this.IsVertical ? new Size( this.rowHeight, length ) : new Size( length, this.rowHeight );
		}
	}
}
