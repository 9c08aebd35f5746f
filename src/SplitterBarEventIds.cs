namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Identifies the events of a <see cref="SplitterBarControl"/>.
	/// </summary>
	public enum SplitterBarEventIds
	{
		/// <summary>A drag of the splitter is about to start.</summary>
		SplitterDragging,

		/// <summary>The splitter is being dragged.</summary>
		SplitterMove,

		/// <summary>The drag of the splitter ended.</summary>
		SplitterDragged,
	}
}
