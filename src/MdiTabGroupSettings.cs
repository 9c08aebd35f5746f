using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// The settings of an <see cref="MdiTabGroup"/>. Default values are resolved by <see cref="MdiTabGroup.SettingsResolved"/>.
	/// </summary>
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class MdiTabGroupSettings : SubObjectBase
	{
		/// <summary>
		/// All three start at Default, so SettingsResolved supplies the effective value. They match
		/// the DefaultValue attributes, so unchanged values are not serialized.
		/// </summary>
		private TabOrientation tabOrientation = TabOrientation.Default;
		private TabCloseButtonLocation closeButtonLocation = TabCloseButtonLocation.Default;
		private TabStyle tabStyle = TabStyle.Default;

		/// <summary>
		/// Returns or sets where the tabs of the group are shown.
		/// </summary>
		[LocalizedDescription( "LD_MdiTabGroupSettings_P_TabOrientation" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( TabOrientation.Default )]
		public TabOrientation TabOrientation
		{
			get { return this.tabOrientation; }
			set
			{
				// Setting the same value returns early, so no change notification is raised and no
				// relayout follows.
				if ( this.tabOrientation == value )
					return;

				this.tabOrientation = value;
				this.NotifyPropChange( TabbedMdiPropertyIds.TabOrientation );
			}
		}

		/// <summary>
		/// Returns or sets where the close button of the group is shown.
		/// </summary>
		[LocalizedDescription( "LD_MdiTabGroupSettings_P_CloseButtonLocation" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( TabCloseButtonLocation.Default )]
		public TabCloseButtonLocation CloseButtonLocation
		{
			get { return this.closeButtonLocation; }
			set
			{
				// Same early return as TabOrientation.
				if ( this.closeButtonLocation == value )
					return;

				this.closeButtonLocation = value;
				this.NotifyPropChange( TabbedMdiPropertyIds.CloseButtonLocation );
			}
		}

		/// <summary>
		/// Returns or sets the style of the tabs of the group.
		/// </summary>
		[LocalizedDescription( "LD_MdiTabGroupSettings_P_TabStyle" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( TabStyle.Default )]
		public TabStyle TabStyle
		{
			get { return this.tabStyle; }
			set
			{
				// Same early return as TabOrientation.
				if ( this.tabStyle == value )
					return;

				this.tabStyle = value;
				this.NotifyPropChange( TabbedMdiPropertyIds.TabStyle );
			}
		}
	}
}
