using System;
using System.ComponentModel;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinTabbedMdi
{
    /// <summary>
	/// Represents a collection of <see cref="MdiTabGroup"/> objects.
	/// </summary>
	/// <seealso cref="Infragistics.Win.UltraWinTabbedMdi.MdiTabGroup"/>
	/// <seealso cref="Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager"/>
	/// <seealso cref="Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager.TabGroups"/>
	[TypeConverter(typeof(ExpandableCollectionConverter))]
	[Serializable()]
	public class MdiTabGroupsCollection : KeyedSubObjectsCollectionBase, ISerializable, IDeserializationCallback
	{
		#region Constructors

		/// <summary>
		/// Class constructor.
		/// </summary>
		public MdiTabGroupsCollection()
		{
		}

		/// <summary>
		/// Class constructor.
		/// </summary>
		public MdiTabGroupsCollection( int initialCapacity )
		{
			// Only sizes the storage; it is returned by InitialCapacity.
			this.initialCapacity = initialCapacity;
		}

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="tabGroups"><see cref="MdiTabGroup"/> objects.</param>
		public MdiTabGroupsCollection( MdiTabGroup[] tabGroups ) : this( )
		{
			// The whole array is checked before anything is added, so a null element throws with
			// the collection still empty.
			if ( null == tabGroups )
				throw new System.ArgumentNullException(Infragistics.Shared.SR.GetString(null, "LE_V2_Exception_15"), Infragistics.Shared.SR.GetString(null, "LE_V2_Exception_16"));

			foreach ( MdiTabGroup tabGroup in tabGroups )
			{
				if ( null == tabGroup )
					throw new System.ArgumentException(Infragistics.Shared.SR.GetString(null, "LE_V2_Exception_17"));
			}

			this.AddRange( tabGroups );
		}

		#endregion Constructors

		#region Private/Internal Methods

		/// <summary>
		/// Insert hooks the group's change event before adding it, so changes inside the group
		/// bubble up through OnSubObjectPropChanged.
		/// </summary>
		internal void Add(MdiTabGroup tabGroup)
		{
			this.Insert( this.Count,tabGroup );
		}

		internal void AddRange(MdiTabGroup[] tabGroups)
		{
			this.InsertRange(this.Count, tabGroups);
		}

		internal void Insert(int index, MdiTabGroup tabGroup)
		{
			// Send the notification after the tab group is in the collection
			// so the UIElements are dirtied only once.
			//
			tabGroup.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			InternalInsert( index, tabGroup );
			// Notify the change in tab groups when a tabgroup has been added since
			// the user code may use TabGroups.NestedTabGroups property.
			// 
			this.NotifyPropChange( TabbedMdiPropertyIds.MdiTabGroup );
		}

		internal void InsertRange(int index, MdiTabGroup[] tabGroups)
		{
			// Send the notification after the tab groups are in the collection
			// so the UIElements are dirtied only once.
			//
			foreach (MdiTabGroup tabGroup in tabGroups)
			{
				tabGroup.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				// The index advances so the array order is kept. Inserting A, B at 2 puts A at 2
				// and B at 3.
				InternalInsert( index++, tabGroup );
			}

			// One notification covers the whole range.
			this.NotifyPropChange(  TabbedMdiPropertyIds.MdiTabGroup );
		}

		internal void Remove(MdiTabGroup tabGroup)
		{
			// Unhooked first so the removed group no longer raises changes through this
			// collection.
			tabGroup.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			InternalRemove( tabGroup );

			// Notify the change in tab groups when a tabgroup has been removed.
			// 
			this.NotifyPropChange( TabbedMdiPropertyIds.MdiTabGroup );
		}



		internal void Clear()
		{
			// Every handler is unhooked while the groups can still be enumerated; after
			// InternalClear none would be found.
			foreach (MdiTabGroup tabGroup in this)
				tabGroup.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			InternalClear(  );

			// Notify the change in tab groups when the tabgroups have been cleared.
			// 
			this.NotifyPropChange( TabbedMdiPropertyIds.MdiTabGroup );
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the specified tabGroup.
		/// </summary>
		public MdiTabGroup this[int index]
		{
			get { return this.GetItem(index) as MdiTabGroup; }
		}

		/// <summary>
		/// Returns the specified tabGroup.
		/// </summary>
		public MdiTabGroup this[string key]
		{
			get { return this.GetItem(key) as MdiTabGroup; }
		}

		/// <summary>
		/// Determines whether this <see cref="MdiTabGroupsCollection"/> contains a specific value.
		/// </summary>
		public bool Contains(MdiTabGroup tabGroup)
		{
			return base.Contains(tabGroup);
		}

		/// <summary>
		/// Returns an enumerator that iterates through a <see cref="MdiTabGroupsCollection"/>.
		/// </summary>
		/// <returns>Strongly typed enumerator</returns>
		public MdiTabGroupEnumerator GetEnumerator()
		{
			return new MdiTabGroupEnumerator(this);
		}

		/// <summary>
		/// Implements strongly typed Enumerator
		/// </summary>
		public class MdiTabGroupEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Constructor
			/// </summary>
			public MdiTabGroupEnumerator(MdiTabGroupsCollection collection) : base(collection)
			{
			}

			/// <summary>
			/// Strongly typed Current
			/// </summary>
			public MdiTabGroup Current
			{
				get { return ((IEnumerator)this).Current as MdiTabGroup; }
			}
		}
		#endregion

		#region  Base class overrides.

		/// <summary>
		/// Returns a strongly typed array
		/// </summary>
		/// <returns>An array of <see cref="MdiTabGroup"/> objects sized to the collection.</returns>
		protected override Object[] CreateArray()
		{
			// A typed array, so copies of the collection come out as MdiTabGroup[].
			return new MdiTabGroup[this.Count];
		}

		/// <summary>
		/// Called when an object in this collection has been modified.
		/// </summary>
		/// <param name="propChange">Information about the property change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Only changes whose source is a tab group are raised again as an MdiTabGroup change,
			// carrying the original change along.
			if ( propChange.Source is MdiTabGroup )
				this.NotifyPropChange( TabbedMdiPropertyIds.MdiTabGroup, propChange );

			base.OnSubObjectPropChanged( propChange );
		}




		#endregion

	

		#region ISerializable

		/// <summary>
		/// Overrides the System.Runtime.Serialization.ISerializable constructor for serialization support.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Streaming context for the serialized collection.</param>
		protected MdiTabGroupsCollection( SerializationInfo info, StreamingContext context )
		{
			// watch for the tab groups
			foreach ( SerializationEntry entry in info )
			{
				// if the references to our child objects
				//
				if ( entry.Value is MdiTabGroup )
				{
					// Groups are added in the order their entries appear, without hooking their
					// change events. OnDeserialization hooks them once the whole graph is
					// complete.
					MdiTabGroup tabGroup = (MdiTabGroup)Utils.DeserializeProperty( entry, typeof(MdiTabGroup), null );

					if ( tabGroup != null )
						this.InternalAdd( tabGroup );
				}
				else
				{
					switch ( entry.Name )
					{
							// get the reserved count
							//
						case ( "Count" ):
						{
							// The stored count can only raise the capacity. With the default of 4,
							// a count of 2 keeps 4 and a count of 10 gives 10.
							this.initialCapacity = Math.Max ( this.initialCapacity, (int)Utils.DeserializeProperty( entry, typeof( int ), this.initialCapacity ) );
							break;
						}
							// get the tag
							//
						case ( "Tag" ):
						{
							this.DeserializeTag( entry );
							break;
						}

						default:
							// Entries with unknown names are ignored.
							continue;
					}
				}
			}
		}

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// serialize
			//
			Utils.SerializeProperty( info, "Count", this.Count );

			// store the tab groups
			//

			for ( int i = 0; i < this.Count; ++i )
			{
				// Each group is stored under its index as the name. The deserializing constructor
				// picks groups by value type, not by name.
				Utils.SerializeProperty( info, i.ToString(), this[i] );
			}

			// store the tag
			//
			if ( this.ShouldSerializeTag() )
			{
				this.SerializeTag( info );
			}

			// serialize new properties
			//
			GetObjectData( info, context );
		}

		/// <summary>
		/// Serializes the target object.
		/// </summary>
		/// <param name="info">SerializationInfo to fill in with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context )
		{
		}

		#endregion // ISerializable

		#region IDeserializationCallback

		/// <summary>
		/// Called after the object has been entirely deserialized, which is after its constructor has been called.
		/// </summary>
		/// <param name="sender">The object that initiated the callback.</param>
		void IDeserializationCallback.OnDeserialization(Object sender)
		{
			// reset the property watchers
			//
			foreach (MdiTabGroup tabGroup in this)
				tabGroup.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// Call our virtual method
			//
			this.OnDeserialization(sender);
		}

		/// <summary>
		/// Called after the object has been entirely deserialized, which is after its constructor has been called.
		/// </summary>
		/// <param name="sender">Given object.</param>
		protected virtual void OnDeserialization(Object sender)
		{
		}

		#endregion // IDeserializationCallback

		/// <summary>
		/// Returns true if this collection cannot be modified.
		/// </summary>
		public override bool IsReadOnly
		{
            // Read-only to callers; the collection changes only through the internal methods.
            get { return true; }
		}

		#region InitialCapacity

		private int initialCapacity = 4;

		/// <summary>
		/// Overridden. Returns the initial capacity.
		/// </summary>
		protected override int InitialCapacity
		{
			get 
			{
				return this.initialCapacity;
			}
		}

		#endregion // InitialCapacity

		#region Nested Mdi Tab Groups

		/// <summary>
		/// Returns an enumerable that enumerates through all the nested tab groups. For example, if there are
		/// two root MdiTabGroups and the two root tab groups have MdiTabGroups inside them, then the nested enumerable
		/// will enumerate through the two roots plus the tab groups inside the roots.
		/// </summary>
		/// <param name="leafGroupsOnly">If true then will return only the last level tab groups in the descendant chain.</param>
		/// <returns>An enumerable of the nested tab groups.</returns>
		internal System.Collections.IEnumerable GetNestedTabGroups( bool leafGroupsOnly )
		{
			// Each call returns a fresh enumerable, and each of its enumerators starts a new
			// traversal.
			return new NestedMdiTabGroupsCollection( this, leafGroupsOnly );
		}

		private class NestedMdiTabGroupsCollection : IEnumerable
		{
			internal NestedMdiTabGroupsCollection( MdiTabGroupsCollection tabGroups, bool leafGroupsOnly )
			{
				this.tabGroups = tabGroups;
				this.leafGroupsOnly = leafGroupsOnly;
			}

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator( )
			{
				return new NestedMdiTabGroupEnumerator( this.tabGroups, this.leafGroupsOnly );
			}

			#endregion

			#region Private Members

			private bool leafGroupsOnly;
			private MdiTabGroupsCollection tabGroups;

			#endregion // Private Members
		}

		private class NestedMdiTabGroupEnumerator : IEnumerator
		{
			internal NestedMdiTabGroupEnumerator( MdiTabGroupsCollection rootTabGroups, bool leafGroupsOnly )
			{
				this.rootTabGroups = rootTabGroups;
				this.leafGroupsOnly = leafGroupsOnly;
				// The stack holds the collection being walked at each depth, with the root
				// collection at the bottom. Reset pushes the root so Peek always has a collection.
				this.parentCollectionStack = new Stack( 3 );
				((IEnumerator)this).Reset( );
			}

			#region IEnumerator Members

			object IEnumerator.Current
			{
				get
				{
					return this.currentGroup;
				}
			}

			bool IEnumerator.MoveNext( )
			{
				// An empty root collection yields nothing.
				if ( 0 == this.rootTabGroups.Count )
					return false;

				// We'll put the return result in tgResult.
				// 
				MdiTabGroup tgResult = null;

				// Start with the previously loaded group, but if it is null then start with
				// the first tab group.
				// 
				MdiTabGroup tg = null == this.currentGroup ? this.rootTabGroups[0] : this.currentGroup;
				
				// If currentGroup is null then it means this is the very begining and if it has
				// tabs or we are not enumerating leaf groups only then we can return it right way
				// because that's our first root item.
				if ( null == this.currentGroup )
				{
					// On the first call the first root is returned at once, unless leaf groups are
					// wanted and it has no tabs; then the walk descends into it.
					if ( false == this.leafGroupsOnly || tg.HasTabs )
					{
						tgResult = tg;
					}
				}

				// This is the part where we recurse in to go through child tab groups. Keep track
				// of parent tab groups collections.
				// 
				if ( null == tgResult && tg.HasTabGroups )
				{
					// The walk is depth-first and pre-order: after a group is returned, the next
					// call goes into its first child. Each child collection is pushed so later
					// calls resume there. For roots A and B, where A holds A1 and A2, the full
					// walk gives A, A1, A2, B. Leaf-only gives A1, A2, B when A has no tabs.
					do
					{
						this.parentCollectionStack.Push( tg.TabGroups );
						tg = tg.TabGroups[0];

						// If not enumerating only the ones for the leaf groups then always
						// set the result to the child tab group we just got.
						// 
						if ( false == tg.HasTabGroups || false == this.leafGroupsOnly )
							tgResult = tg;
					} while ( null == tgResult && tg.HasTabGroups );
				}

				// Go back up the parent collections until we find a parent tab group collection
				// that has next tab group that we can get to. Then we'll return the next tab group.
				// If we've already enumerated all the tab groups then return null.
				// 
				while ( null == tgResult )
				{
					MdiTabGroupsCollection tgsParent = (MdiTabGroupsCollection)this.parentCollectionStack.Peek( );
					// Falls back to IndexOf when the group reports a negative Index.
					int currentIndex = tg.Index < 0 ? tgsParent.IndexOf( tg ) : tg.Index;

					// Check if the next tab group exists in the top collection of the parent collections stack.
					// If not, then go to the previous level.
					// 
					if ( currentIndex < tgsParent.Count - 1 )
					{
						// The next sibling in the same collection.
						tg = tgsParent[currentIndex + 1];
						MdiTabGroup tgUnwrap = tg;

						// If we need to return only the leaf groups and the next one has subgroups, we won't return
						// it. However we still have to recurse into these to return the leaf groups inside them.
						// 
						if ( tgUnwrap.HasTabGroups && this.leafGroupsOnly )
						{
							// Recurse through all the nested child tab groups.
							// 
							while ( true )
							{
								// Push into the parent tab groups collections stack. We are doing this so that we can
								// take up the enumeration through the child groups at a later time as we must return
								// just only one tab group per call.
								// 
								this.parentCollectionStack.Push( tgUnwrap.TabGroups );
								// Descends through first children until a group without child
								// groups, pushing each level so its siblings are visited on later
								// calls.
								tgUnwrap = tgUnwrap.TabGroups[0];

								// If not enumerating only the ones for the leaf groups then always
								// set the result to the child tab group we just got.
								// 
								if ( !tgUnwrap.HasTabGroups || !this.leafGroupsOnly )
								{
									tgResult = tgUnwrap;
								}

								// Keep recursing in as long as the child tab group has tab groups.
								// 
								if ( false == tgUnwrap.HasTabGroups )
									break;
							}
						}
						else
						{
							tgResult = tg;
						}
					}
					else
					{
						// If there is no parent tab group collection left then all the tab groups
						// have been enumerated.
						// 
						if ( tgsParent == this.rootTabGroups || null == tg.Parent )
							break;

						// Go to the parent tab group and continue with its next sibling.
						// 
						tg = tg.Parent;
						// After moving up to the parent, its collection becomes the top of the
						// stack, and the loop looks for the parent's next sibling.
						this.parentCollectionStack.Pop( );
					}
				}

				// The last group returned is where the next call resumes.
				if ( null != tgResult )
				{
					this.currentGroup = tgResult;
					return true;
				}

				return false;
			}

			void IEnumerator.Reset( )
			{
				// Clears the position and leaves only the root collection on the stack.
				this.currentGroup = null;
				this.parentCollectionStack.Clear( );
				this.parentCollectionStack.Push( this.rootTabGroups );
			}

			#endregion

			#region Private Members

			private MdiTabGroupsCollection rootTabGroups;
			private bool leafGroupsOnly;
			private MdiTabGroup currentGroup;
			private Stack parentCollectionStack;

			#endregion // Private Members
		}

		#endregion // Nested Mdi Tab Groups
	}
}
