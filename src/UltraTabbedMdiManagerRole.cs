using Infragistics.Win.AppStyling;
using System.ComponentModel;
 

namespace Infragistics.Win.UltraWinTabbedMdi
{
    /// <summary>
    /// Implemention of role managed colors service to be attached to the root component of a <see cref="Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager"/>.
    /// </summary> 
    public class UltraTabbedMdiManagerRole : ComponentRole 
    {
        #region Private Members

        private UltraTabbedMdiManager mdiManager;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public UltraTabbedMdiManagerRole( UltraTabbedMdiManager mdiManager )
            : base(mdiManager, StyleUtils.UltraTabbedMdiManagerRoleName)
        {
            this.mdiManager = mdiManager;

            // Sets how many resolved property values this role caches for the manager; each cached
            // property index needs a slot, so adding one means raising this count.
            this.PropertiesCacheCount= 4;
        }

        #endregion // Constructor
        #region Base Class Overrides

        #region GetRoleNames
        /// <summary>
        /// Returns an array of role names that is used by the designer to show the set of colors to which the user can 
        /// set the active color scheme at design time.
        /// </summary>
        /// <returns></returns>
        protected override string[] GetRoleNames() 
        {
            return StyleUtils.GetRoleNames();
        }
        #endregion //GetRoleNames

        #region OnStyleChanged
        /// <summary>
        /// Notifies derived classes that the style changed.
        /// </summary>
        protected override void OnStyleChanged()
        {
            // Lets the manager react to a new application style; it is called through
            // SynchronizingObject when marshalling is needed.
            mdiManager.OnAppStyleChanged();
                    
        }
        #endregion // OnStyleChanged

        #region SynchronizingObject
        /// <summary>
        /// Gets the object used to marshal change notifications to the correct thread.
        /// </summary>
        protected override ISynchronizeInvoke SynchronizingObject
        {
            get
            {
                // The MDI parent form implements ISynchronizeInvoke, so style changes raised on
                // another thread reach the manager on the form's UI thread.
                return this.mdiManager.MdiParent;
            }
        }
        #endregion //SynchronizingObject

        #endregion // Base Class Overrides

    }
}
