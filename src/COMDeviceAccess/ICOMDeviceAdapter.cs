using torneTec.MessageHandlerWrapper.Interfaces;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Access to the diagnostics device of the platform and to its parts.
    /// </summary>
    public interface ICOMDeviceAdapter
    {
        /// <summary>Gets the management of the diagnostics databases.</summary>
        IDatabasesManagement DatabasesManagement { get; }

        /// <summary>Gets the access to the device configuration.</summary>
        IDeviceConfigurationAccess DeviceConfigurationAccess { get; }

        /// <summary>Gets the access to the device state.</summary>
        IDeviceStateAccess DeviceStateAccess { get; }

        /// <summary>Gets the access to the diagnostic communication.</summary>
        IDiagComsAccess DiagComsAccess { get; }

        /// <summary>Gets the diagnostics settings of the platform.</summary>
        PmECUDiagnostics2DiagnosticsSettings DiagnosticsSettings { get; }

        /// <summary>Gets the source of the display defaults changed event.</summary>
        IDisplayDefaultsChanged DisplayDefaultsChanged { get; }

        /// <summary>Gets the error handler.</summary>
        IErrorHandler ErrorHandler { get; }

        /// <summary>Gets the source of the logical link events.</summary>
        ILogicalLinksChanged LogicalLinksChanged { get; }

        /// <summary>Gets the message handler wrapper.</summary>
        IMessageHandlerWrapper MessagesHandlerWrapper { get; }

        /// <summary>Gets the source of the event that the parametrized services were created.</summary>
        IParametrizedServicesCreated ParammeterizedServicesCreated { get; }

        /// <summary>Gets the user interface helper.</summary>
        IuiHelper UiHelper { get; }

        /// <summary>Extracts a file (e.g. a PDX archive) to the given directory.</summary>
        /// <param name="sourceFile">The file to extract.</param>
        /// <param name="destDirectory">The target directory.</param>
        /// <returns>True if the file was extracted.</returns>
        bool ExtractFile(string sourceFile, string destDirectory);

        /// <summary>Tells the device that a variable was added to a measurement raster.</summary>
        /// <param name="rasterName">The name of the raster.</param>
        /// <param name="variableName">The name of the variable.</param>
        void SignalAdded(string rasterName, string variableName);
    }
}
