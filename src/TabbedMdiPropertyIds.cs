namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Identifies the properties whose changes the tabbed MDI objects notify.
	/// </summary>
	public enum TabbedMdiPropertyIds
	{
		/// <summary>A tab group, or a property of one, changed.</summary>
		MdiTabGroup,

		/// <summary>The tab groups of a tab group changed.</summary>
		TabGroups,

		/// <summary>The Extent of a tab group.</summary>
		Extent,

		/// <summary>The Settings of a tab group.</summary>
		Settings,

		/// <summary>The TabOrientation of the settings.</summary>
		TabOrientation,

		/// <summary>The CloseButtonLocation of the settings.</summary>
		CloseButtonLocation,

		/// <summary>The TabStyle of the settings.</summary>
		TabStyle,
	}
}
