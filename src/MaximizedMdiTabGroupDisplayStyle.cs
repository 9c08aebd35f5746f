namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// How the other tab groups are shown while one is maximized.
	/// </summary>
	public enum MaximizedMdiTabGroupDisplayStyle
	{
		/// <summary>Only the maximized tab group is shown.</summary>
		ShowMaximizedGroupOnly,

		/// <summary>The other tab groups are shown at their minimum extent.</summary>
		ShowAllGroups,
	}
}
