// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System.Drawing;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// An item that a layout positions.
	/// </summary>
	public interface ILayoutItem
	{
		/// <summary>True when the item takes part in the layout.</summary>
		bool IsVisible { get; }

		/// <summary>The smallest size of the item.</summary>
		Size MinimumSize { get; }

		/// <summary>The size the item prefers.</summary>
		Size PreferredSize { get; }
	}
}
