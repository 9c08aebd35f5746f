namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// The overall look of the <see cref="UltraTabbedMdiManager"/>.
	/// </summary>
	public enum ViewStyle
	{
		/// <summary>Not set: resolved from the application style, else Standard.</summary>
		Default,

		/// <summary>The standard look.</summary>
		Standard,

		/// <summary>The Office 2003 look.</summary>
		Office2003,

		/// <summary>The Visual Studio 2005 look.</summary>
		VisualStudio2005,

		/// <summary>The Office 2007 look.</summary>
		Office2007,
	}
}
