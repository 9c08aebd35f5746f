// Stand-in for the maker's library Infragistics.Shared (not the original): written from its callers only.
using System;
using System.Runtime.Serialization;

namespace Infragistics.Shared
{
	/// <summary>
	/// Describes a property change: its source, the property and the change that triggered it.
	/// </summary>
	public class PropChangeInfo
	{
		private object source;
		private Enum propId;
		private PropChangeInfo trigger;

		/// <summary>
		/// Creates a description of a property change.
		/// </summary>
		public PropChangeInfo( object source, Enum propId, PropChangeInfo trigger )
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		/// <summary>
		/// The object whose property changed.
		/// </summary>
		public object Source { get { return this.source; } }

		/// <summary>
		/// The id of the property that changed.
		/// </summary>
		public Enum PropId { get { return this.propId; } }

		/// <summary>
		/// The change of a sub object that caused this one, or null.
		/// </summary>
		public PropChangeInfo Trigger { get { return this.trigger; } }
	}

	/// <summary>
	/// Handles the notification that a property of a sub object changed.
	/// </summary>
	public delegate void SubObjectPropChangeEventHandler( PropChangeInfo propChange );

	/// <summary>
	/// Base class of objects that notify their owners of property changes.
	/// </summary>
	public abstract class SubObjectBase : IDisposable
	{
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private object tag;
		private bool disposed;

		/// <summary>
		/// Occurs when a property of this object or of one of its sub objects changes.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		/// <summary>
		/// Returns or sets an object that holds data about this object.
		/// </summary>
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// True once the object has been disposed.
		/// </summary>
		public bool Disposed { get { return this.disposed; } }

		/// <summary>
		/// The handler to hook to the SubObjectPropChanged event of sub objects; it calls OnSubObjectPropChanged.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// Raises SubObjectPropChanged for a property of this object.
		/// </summary>
		protected void NotifyPropChange( Enum propId )
		{
			this.NotifyPropChange( propId, null );
		}

		/// <summary>
		/// Raises SubObjectPropChanged for a property of this object that a sub object's change caused.
		/// </summary>
		protected virtual void NotifyPropChange( Enum propId, PropChangeInfo trigger )
		{
			SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;
			if ( null != handler )
				handler( new PropChangeInfo( this, propId, trigger ) );
		}

		/// <summary>
		/// Called when a sub object hooked with SubObjectPropChangeHandler changes.
		/// </summary>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
		}

		/// <summary>
		/// Returns true when the Tag holds a serializable value.
		/// </summary>
		protected bool ShouldSerializeTag()
		{
			return null != this.tag && this.tag.GetType().IsSerializable;
		}

		/// <summary>
		/// Writes the Tag into the serialization info.
		/// </summary>
		protected void SerializeTag( SerializationInfo info )
		{
			info.AddValue( "Tag", this.tag );
		}

		/// <summary>
		/// Reads the Tag from a serialization entry.
		/// </summary>
		protected void DeserializeTag( SerializationEntry entry )
		{
			this.tag = entry.Value;
		}

		/// <summary>
		/// Disposes the object.
		/// </summary>
		public void Dispose()
		{
			if ( this.disposed )
				return;

			this.disposed = true;
			this.OnDispose();
			this.SubObjectPropChanged = null;
		}

		/// <summary>
		/// Called when the object is disposed.
		/// </summary>
		protected virtual void OnDispose()
		{
		}
	}

	/// <summary>
	/// A sub object with a key by which a collection finds it.
	/// </summary>
	public abstract class KeyedSubObjectBase : SubObjectBase
	{
		private string key;

		/// <summary>
		/// Creates a sub object without a key.
		/// </summary>
		protected KeyedSubObjectBase()
		{
		}

		/// <summary>
		/// Returns or sets the key.
		/// </summary>
		public string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}
	}
}
