using System.Collections.Generic;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    /// <summary>
    /// Abstract base class for collection of parametrized services, e.g. read fault memory service.
    /// </summary>
    public abstract class AParametrizedServicesCollection : ANamedCollection
    {
        #region protected datamembers
        protected string faultreadServiceUniqueName;
        protected string logicalLinkName;
        #endregion

        #region public abstract methods
        /// <summary>
        /// Select parameterized service by its unique name.
        /// </summary>
        /// <param name="uniqueName">The unique name of the service.</param>
        public abstract void SelectParametrizedService(string uniqueName);
        /// <summary>
        /// Get list of <see cref="AParametrizedService"/> objects to update the collection.
        /// </summary>
        /// <param name="logicalLinkName">Name of logical link.</param>
        /// <param name="faultreadServiceUniqueName">Unique name of the service.</param>
        /// <returns>List of <see cref="AParametrizedService"/>.</returns>
        protected abstract List<AParametrizedService> GetParametrizedServicesFromDevice(
            string logicalLinkName, string faultreadServiceUniqueName);
        #endregion

        #region protected methods
        /// <summary>
        /// <see cref="AParametrizedServicesCollection"/> constructor.
        /// </summary>
        /// <param name="logicalLinkName">Name of logical link.</param>
        /// <param name="serviceUniqueName">Unique name of the service.</param>
        /// <param name="platformCookie">Platform cookie to assign collection item to corresponding platform.</param>
        protected AParametrizedServicesCollection(string logicalLinkName, string serviceUniqueName, int platformCookie)
            : base(platformCookie)
        {
            // This runs inside the base constructor. The abstract
            // GetParametrizedServicesFromDevice therefore executes before the derived constructor
            // body, and derived fields set there are not yet assigned.
            UpdateValues(logicalLinkName, serviceUniqueName);
        }

        /// <summary>
        /// Returns the selected item of the collection.
        /// </summary>
        /// <returns>the selected collection object</returns>
        public AParametrizedService GetSelectedItem()
        {
            // foreach casts every element to AParametrizedService. An element of another type
            // throws InvalidCastException.
            foreach (AParametrizedService para in this.uniqueIdentifiableObjects)
            {
                if (para.IsSelected)
                {
                    return para;
                }
            }
            // Falls back to the first item when nothing is selected, so the collection must not be
            // empty here.
            return this.uniqueIdentifiableObjects[0] as AParametrizedService;
        }


        /// <summary>
        /// Update items in the collection using logical link name and service unique name.
        /// </summary>
        /// <param name="logicalLinkName">Name of logical link.</param>
        /// <param name="serviceUniqueName">Unique name of the service.</param>
        public void UpdateValues(string logicalLinkName, string serviceUniqueName)
        {
            this.faultreadServiceUniqueName = serviceUniqueName;
            this.logicalLinkName = logicalLinkName;
            // Both fields are stored before the device query, so they reflect the latest request
            // even if the query throws.
            List<AParametrizedService> parametrizedServices = GetParametrizedServicesFromDevice(this.logicalLinkName, faultreadServiceUniqueName);
            List<AUniqueIdentifiableObject> uniqueObjects = new List<AUniqueIdentifiableObject>();
            // Copied into a new list because List<AParametrizedService> cannot be passed as
            // List<AUniqueIdentifiableObject>.
            foreach (AParametrizedService param in parametrizedServices)
            {
                uniqueObjects.Add(param);
            }
            base.UpdateValues(uniqueObjects);
        }
        #endregion

        #region APlatformCollection methods
        /// <summary>
        /// Display-name configuration has no effect on this collection.
        /// </summary>
        public override void DisplayNameConfigurationChanged()
        {
        }

        /// <summary>
        /// Runs for reused and new items alike, so every item in the collection points back to this
        /// collection.
        /// </summary>
        protected override void ChangesAfterUpdate(AUniqueIdentifiableObject uniqueObject)
        {
            (uniqueObject as AParametrizedService).SetParentCollection(this);
        }

        /// <summary>
        /// Copies the fresh values onto the existing instance so it keeps its identity across
        /// updates.
        /// </summary>
        protected override void UpdateCollectionItem(AUniqueIdentifiableObject source, AUniqueIdentifiableObject target)
        {
            AParametrizedService srcParametrizedService = source as AParametrizedService;
            AParametrizedService targetParametrizedService = target as AParametrizedService;
            targetParametrizedService.UpdateValues(srcParametrizedService.ShortName, srcParametrizedService.LongName,
                srcParametrizedService.UniqueName, srcParametrizedService.Description, srcParametrizedService.DisplayName,
                srcParametrizedService.IsSelected);
        }
        #endregion
    }
}
