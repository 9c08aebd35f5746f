using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Exposes the resources of the assembly.
	/// </summary>
	public sealed class Resources
	{
		/// <summary>
		/// One customizer instance is shared for the whole assembly.
		/// </summary>
		private static ResourceCustomizer customizer = new ResourceCustomizer();

		private Resources()
		{
		}

		/// <summary>
		/// Returns the object that customizes the resource strings of the assembly.
		/// </summary>
		public static ResourceCustomizer Customizer
		{
			get { return customizer; }
		}
	}
}

/// <summary>
/// Returns the same instance as Resources.Customizer.
/// </summary>
internal class ResourceCustomizerLocator
{
	internal static Infragistics.Shared.ResourceCustomizer Customizer
	{
		get { return Infragistics.Win.UltraWinTabbedMdi.Resources.Customizer; }
	}
}
