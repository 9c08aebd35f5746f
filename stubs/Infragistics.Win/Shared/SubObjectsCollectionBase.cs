// Stand-in for the maker's library Infragistics.Shared (not the original): written from its callers only.
using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class of the collections of sub objects, kept in an ArrayList.
	/// </summary>
	public abstract class SubObjectsCollectionBase : SubObjectBase, ICollection
	{
		private ArrayList list;

		/// <summary>
		/// The number of items.
		/// </summary>
		public int Count { get { return null == this.list ? 0 : this.list.Count; } }

		/// <summary>
		/// True when the collection cannot be changed from outside.
		/// </summary>
		public abstract bool IsReadOnly { get; }

		/// <summary>
		/// The capacity the list is created with.
		/// </summary>
		protected virtual int InitialCapacity { get { return 5; } }

		private ArrayList List
		{
			get
			{
				if ( null == this.list )
					this.list = new ArrayList( this.InitialCapacity );

				return this.list;
			}
		}

		/// <summary>
		/// Returns the item at the index.
		/// </summary>
		protected object GetItem( int index )
		{
			return this.List[ index ];
		}

		/// <summary>
		/// Adds an item at the end.
		/// </summary>
		protected void InternalAdd( object item )
		{
			this.List.Add( item );
		}

		/// <summary>
		/// Inserts an item at the index.
		/// </summary>
		protected void InternalInsert( int index, object item )
		{
			this.List.Insert( index, item );
		}

		/// <summary>
		/// Removes an item.
		/// </summary>
		protected void InternalRemove( object item )
		{
			this.List.Remove( item );
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		protected void InternalClear()
		{
			this.List.Clear();
		}

		/// <summary>
		/// True when the item is in the collection.
		/// </summary>
		public bool Contains( object item )
		{
			return null != this.list && this.list.Contains( item );
		}

		/// <summary>
		/// The index of the item, or -1.
		/// </summary>
		public int IndexOf( object item )
		{
			return null == this.list ? -1 : this.list.IndexOf( item );
		}

		/// <summary>
		/// Creates an array of the item type sized to the collection.
		/// </summary>
		protected internal virtual object[] CreateArray()
		{
			return new object[ this.Count ];
		}

		void ICollection.CopyTo( Array array, int index )
		{
			this.List.CopyTo( array, index );
		}

		object ICollection.SyncRoot { get { return this.List.SyncRoot; } }

		bool ICollection.IsSynchronized { get { return false; } }

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new DisposableObjectEnumeratorBase( this );
		}
	}

	/// <summary>
	/// A collection of keyed sub objects that can be found by key.
	/// </summary>
	public abstract class KeyedSubObjectsCollectionBase : SubObjectsCollectionBase
	{
		/// <summary>
		/// Returns the first item with the key, or null.
		/// </summary>
		protected object GetItem( string key )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				KeyedSubObjectBase item = this.GetItem( i ) as KeyedSubObjectBase;
				if ( null != item && item.Key == key )
					return item;
			}

			return null;
		}
	}

	/// <summary>
	/// Enumerates a snapshot of a collection, so the collection may change while it is enumerated.
	/// </summary>
	public class DisposableObjectEnumeratorBase : IEnumerator, IDisposable
	{
		private object[] items;
		private int index = -1;

		/// <summary>
		/// Creates an enumerator over the items the collection holds now.
		/// </summary>
		public DisposableObjectEnumeratorBase( SubObjectsCollectionBase collection )
		{
			this.items = collection.CreateArray();
			((ICollection)collection).CopyTo( this.items, 0 );
		}

		/// <summary>
		/// Moves to the next item.
		/// </summary>
		public bool MoveNext()
		{
			if ( null == this.items || this.index >= this.items.Length - 1 )
				return false;

			this.index++;
			return true;
		}

		/// <summary>
		/// Moves before the first item.
		/// </summary>
		public void Reset()
		{
			this.index = -1;
		}

		object IEnumerator.Current { get { return this.items[ this.index ]; } }

		/// <summary>
		/// Releases the snapshot.
		/// </summary>
		public void Dispose()
		{
			this.items = null;
		}
	}

	/// <summary>
	/// Shows a collection as an expandable property in a property grid.
	/// </summary>
	public class ExpandableCollectionConverter : ExpandableObjectConverter
	{
	}
}
