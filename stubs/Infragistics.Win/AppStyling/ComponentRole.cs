// Stand-in for the maker's library Infragistics.Win (not the original): written from its callers only.
using System;
using System.ComponentModel;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Connects a component to the style: its roles, its custom properties and a cache of the values resolved from them.
	/// </summary>
	public abstract class ComponentRole : IDisposable
	{
		private string componentName;
		private string[] roleNames;
		private PropertyCache propertyCache = new PropertyCache( 0 );
		private int propertiesCacheCount;

		/// <summary>
		/// Creates the role of the component; it follows the style's changes.
		/// </summary>
		protected ComponentRole( Component component, string componentName )
		{
			this.componentName = componentName;
			StyleManager.StyleChanged += this.OnStyleManagerStyleChanged;
		}

		/// <summary>The names of the component's roles, by role index.</summary>
		protected abstract string[] GetRoleNames();

		/// <summary>Called, on the synchronizing object's thread, when the style changes.</summary>
		protected virtual void OnStyleChanged()
		{
		}

		/// <summary>The object that style change notifications are marshalled through, or null.</summary>
		protected virtual ISynchronizeInvoke SynchronizingObject { get { return null; } }

		/// <summary>The number of cached properties.</summary>
		public int PropertiesCacheCount
		{
			get { return this.propertiesCacheCount; }
			set
			{
				this.propertiesCacheCount = value;
				this.propertyCache = new PropertyCache( value );
			}
		}

		/// <summary>The style's button style.</summary>
		public UIElementButtonStyle ButtonStyle { get { return StyleManager.ButtonStyle; } }

		/// <summary>The style's resolution order.</summary>
		public ResolutionOrder ResolutionOrder { get { return StyleManager.ResolutionOrder; } }

		/// <summary>The style's view style.</summary>
		public ViewStyle ViewStyle { get { return StyleManager.ViewStyle; } }

		/// <summary>Returns the style's resolution order.</summary>
		public ResolutionOrderInfo GetResolutionOrderInfo()
		{
			return new ResolutionOrderInfo( this.ResolutionOrder );
		}

		/// <summary>Returns the style's role of the role index.</summary>
		public UIRole GetRole( int index )
		{
			if ( null == this.roleNames )
				this.roleNames = this.GetRoleNames();

			return StyleManager.GetRole( this.roleNames[ index ] );
		}

		/// <summary>True when the style sets the component's custom property.</summary>
		public bool HasProperty( string name )
		{
			return null != StyleManager.GetComponentProperty( this.componentName, name );
		}

		/// <summary>The style's value of the component's custom property.</summary>
		public object GetProperty( string name )
		{
			return StyleManager.GetComponentProperty( this.componentName, name );
		}

		/// <summary>Resolves a value by the resolution order and caches it at the index.</summary>
		public object CachePropertyValue( object styleValue, object controlVal, object defVal, object resolveVal, int index )
		{
			object value = StyleUtilities.CalculateResolvedValue( this.ResolutionOrder, styleValue, controlVal, defVal, resolveVal );
			this.propertyCache.CachePropertyValue( index, value );
			return value;
		}

		/// <summary>Gets the value cached at the index; false when none is.</summary>
		public bool GetCachedProperty( int index, out object val )
		{
			return this.propertyCache.GetCachedProperty( index, out val );
		}

		/// <summary>Forgets the cached values.</summary>
		public void ClearCachedPropertyValues()
		{
			this.propertyCache.ClearCachedPropertyValues();
		}

		/// <summary>Stops following the style.</summary>
		public void Dispose()
		{
			StyleManager.StyleChanged -= this.OnStyleManagerStyleChanged;
		}

		private void OnStyleManagerStyleChanged( object sender, EventArgs e )
		{
			this.ClearCachedPropertyValues();

			ISynchronizeInvoke synchronizingObject = this.SynchronizingObject;
			if ( null != synchronizingObject && synchronizingObject.InvokeRequired )
				synchronizingObject.BeginInvoke( new MethodInvoker( this.OnStyleChanged ), null );
			else
				this.OnStyleChanged();
		}

		private delegate void MethodInvoker();
	}
}
