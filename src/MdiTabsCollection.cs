using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	/// <summary>
	/// Represents the collection of <see cref="MdiTab"/> objects of an <see cref="MdiTabGroup"/>.
	/// </summary>
	public class MdiTabsCollection : SubObjectsCollectionBase
	{
		internal MdiTabsCollection()
		{
		}

		/// <summary>
		/// Returns the tab at the index.
		/// </summary>
		public MdiTab this[ int index ]
		{
			get { return (MdiTab)this.GetItem( index ); }
		}

		/// <summary>
		/// Returns true; the tabs follow the MDI children.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// Tabs are added and removed only here, since the collection is read-only to callers.
		/// </summary>
		internal void Add( MdiTab tab )
		{
			this.InternalAdd( tab );
		}

		internal void Remove( MdiTab tab )
		{
			this.InternalRemove( tab );
		}
	}
}
