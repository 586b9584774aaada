using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Interface for comparam adapter configuration
    /// </summary>
    public interface IComparamsConfiguration
    {
        /// <summary>
        /// Occurs when comparams handling changes.
        /// </summary>
        event ComparamsHandlingChanged HandlingChanged;

        /// <summary>
        /// Gets the comparams of the current configuration.
        /// </summary>
        /// <value>
        /// The <see cref="IComparams"/> of the current configuration.
        /// </value>
        IComparams Comparams {get;}

        /// <summary>
        /// Gets or sets the comparams handling execution behavior.
        /// </summary>
        /// <value>
        /// The comparams handling execution behavior.
        /// </value>
        ProtocolParameterSetHandling ComparamsHandling {get; set;}

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        bool IsEmpty {get;}

        /// <summary>
        /// Sets a value indicating whether this instance needs update. A new value
        /// will be set only if value to set is true and internal value 
        /// was not updated to a newer generation.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance needs update; otherwise, <c>false</c>.
        /// </value>
        bool NeedsUpdate {set;}

        /// <summary>
        /// Activates the configured values on the device.
        /// </summary>
        void ActivateConfiguredValues();

        /// <summary>
        /// Activates the ODX values on the dignostics device.
        /// </summary>
        void ActivateODXValues();

        /// <summary>
        /// Reads the comparam values from the device and stores them in the property store.
        /// </summary>
        void GetActiveValues();

        /// <summary>
        /// Gets the data of the comparams.
        /// </summary>
        /// <returns>The comparam data collection.</returns>
        IComparamDatas GetComparamDatas();

        /// <summary>
        /// Serializes the property values in the store.
        /// </summary>
        void SerializeValues();

        /// <summary>
        /// Reads the ODX values from the dignostics device and stores them as default values in the property store.
        /// </summary>
        void UpdateValues();
    }
}
