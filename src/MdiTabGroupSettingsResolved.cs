using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// The resolved settings of an <see cref="MdiTabGroup"/>: the values its <see cref="MdiTabGroup.Settings"/> leave at Default are resolved.
	/// </summary>
	public class MdiTabGroupSettingsResolved
	{
		/// <summary>
		/// Holds no values of its own. Each getter reads the group's Settings when called, so
		/// changes there show through at once.
		/// </summary>
		private MdiTabGroup tabGroup;

		internal MdiTabGroupSettingsResolved( MdiTabGroup tabGroup )
		{
			this.tabGroup = tabGroup;
		}

		/// <summary>
		/// Returns where the tabs are shown; Default resolves to TopLeft.
		/// </summary>
		public TabOrientation TabOrientation
		{
			get
			{
				TabOrientation value = this.tabGroup.Settings.TabOrientation;
				return TabOrientation.Default == value ? TabOrientation.TopLeft : value;
			}
		}

		/// <summary>
		/// Returns where the close button is shown; Default resolves to TabArea.
		/// </summary>
		public TabCloseButtonLocation CloseButtonLocation
		{
			get
			{
				TabCloseButtonLocation value = this.tabGroup.Settings.CloseButtonLocation;
				return TabCloseButtonLocation.Default == value ? TabCloseButtonLocation.TabArea : value;
			}
		}

		/// <summary>
		/// Returns the style of the tabs, resolved with the application style; Default resolves to Standard.
		/// </summary>
		public TabStyle TabStyle
		{
			get
			{
				object value;
				// The style is cached per tab group. The first read resolves Settings.TabStyle
				// against the application style, with Default becoming Standard; later reads
				// return the cached value.
				if ( !StyleUtils.GetCachedPropertyVal( this.tabGroup, StyleUtils.TabGroupCachedProperty.TabStyle, out value ) )
					value = StyleUtils.CachePropertyValue( this.tabGroup, StyleUtils.TabGroupCachedProperty.TabStyle, StyleUtils.CustomProperty.TabStyle,
						this.tabGroup.Settings.TabStyle, TabStyle.Default, TabStyle.Standard );

				return (TabStyle)value;
			}
		}
	}
}
