using System.Collections.Generic;
using System.Linq;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
/// <summary>
/// Parametrized services collection.
/// </summary>
/// <typeparam name="T">The parametrized service type.</typeparam>
public abstract class AParametrizedServicesCollection<T> : ANamedCollection<T>, IParameterizedServiceSelector where T : AParametrizedService
{
    #region Member variables

    /// <summary>
    /// The device configuration access component.
    /// </summary>
    private readonly IDeviceConfigurationAccess deviceConfigurationAccess;

    /// <summary>
    /// The faultreadServiceUniqueName.
    /// </summary>
    protected string faultreadServiceUniqueName;

    /// <summary>
    /// The logicalLinkName.
    /// </summary>
    protected string logicalLinkName;

    #endregion

    #region Construction and initialization

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="logicalLinkName">The logical link name.</param>
    /// <param name="serviceUniqueName">The service unique name.</param>
    /// <param name="deviceConfigurationAccess">The component access.</param>
    protected AParametrizedServicesCollection(string logicalLinkName, string serviceUniqueName, IDeviceConfigurationAccess deviceConfigurationAccess)
    {
        // Must be set before UpdateValues, which calls the abstract
        // GetParametrizedServicesFromDevice. That call runs inside the base constructor, before
        // the body of any derived constructor has run.
        this.deviceConfigurationAccess = deviceConfigurationAccess;

        UpdateValues(logicalLinkName, serviceUniqueName);
    }

    /// <summary>
    /// Gets the device configuration access.
    /// </summary>
    /// <value>The device configuration access.</value>
    protected IDeviceConfigurationAccess DeviceConfigurationAccess => deviceConfigurationAccess;
    #endregion

    #region Public method

    /// <summary>
    /// Gets the selected item.
    /// </summary>
    public T GetSelectedItem()
    {
        // Returns the first item flagged as selected, in collection order.
        foreach (var uniqueIdentifiableObject in uniqueIdentifiableObjects)
        {
            if (uniqueIdentifiableObject.IsSelected)
            {
                return uniqueIdentifiableObject;
            }
        }

        // When nothing is flagged, the first item is returned. This requires the collection to
        // hold at least one item.
        return uniqueIdentifiableObjects[0];
    }

    /// <summary>
    /// Selects a parameterized service with the specified unique name.
    /// </summary>
    /// <param name="uniqueName">The unique name of the parameterized service that should be selected.</param>
    public abstract void SelectParametrizedService(string uniqueName);
    #endregion

    #region Internal methods

    /// <summary>
    /// Updates the values.
    /// </summary>
    /// <param name="logicalLinkName">The logical link name.</param>
    /// <param name="serviceUniqueName">The service unique name.</param>
    public void UpdateValues(string logicalLinkName, string serviceUniqueName)
    {
        faultreadServiceUniqueName = serviceUniqueName;
        this.logicalLinkName = logicalLinkName;
        // ToList takes a separate copy of the list returned by the derived class.
        var parametrizedServices = GetParametrizedServicesFromDevice(this.logicalLinkName, faultreadServiceUniqueName).ToList();
        UpdateValues(parametrizedServices, true, null);
    }

    /// <summary>
    /// Gets the parametrized services.
    /// </summary>
    /// <returns>The parametrized services read from the device.</returns>
    protected abstract List<T> GetParametrizedServicesFromDevice(string logicalLinkName, string faultreadServiceUniqueName);

    /// <summary>
    /// Changes which are needed after a new T is added to the unique identifiable collection.
    /// </summary>
    /// <param name="uniqueObject">The T which has been added to the unique identifiable collection.</param>
    protected override void ChangesAfterUpdate(T uniqueObject)
    {
        // Gives each added service this collection as its selector, so that Select on the item
        // reaches SelectParametrizedService.
        uniqueObject.SetParametrizedServiceSelector(this);
    }

    /// <summary>
    /// Updates an already existing collection item.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="target">The target.</param>
    protected override void UpdateCollectionItem(T source, T target)
    {
        // Copies the source data onto the existing target. The target keeps its identity and the
        // selector it already holds.
        target.UpdateValues(source.ShortName, source.LongName, source.UniqueName, source.Description, source.DisplayName, source.IsSelected);
    }
    #endregion
}
