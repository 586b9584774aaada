/*
 * Wraps a platform device object and exposes it to diagnostics code through many small interfaces,
 * several of which are this same instance or helper objects built in the constructor. Most members
 * cast Platform.Device to a device interface and fall back to null, false or an exception when the
 * device does not implement it. Instances come from CreateInstance. The constructor registers a
 * display-name callback and builds the message wrapper, event dispatcher, configuration helper,
 * settings and DiagComs helper in the order their dependencies require. Error messages are muted
 * by a nesting counter, and Dispose releases the dispatcher and clears every held reference.
 */
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.MessageHandler;
using torneTec.DiagnosticsInterfaces;
using torneTec.ExceptionLogger;
using torneTec.MessageHandlerWrapper;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Acts as the single object behind all of the listed interfaces; callers reach the individual
    /// views through the properties that return this or a helper.
    /// </summary>
    public class COMDeviceAdapter
       : IDisposable
       ,IDeviceStateAccess
       ,IDeviceConfigurable
       ,IuiHelper
       ,ICOMDeviceAdapter
       ,IErrorHandler
       ,IDatabasesManagement
       ,IParametrizedServicesCreated
    {
        /// <summary>
        /// Raised by FireParametrizedServicesChanged without arguments.
        /// </summary>
        public event NotifyParametrizedServicesCreated ParametrizedServicesCreated;
        /// <summary>
        /// Reads the ODX database name from the device; returns null when the device does not
        /// implement IDSDiagDeviceDiagnostics. Going through Platform means a missing platform
        /// shows a message and throws rather than returning null.
        /// </summary>
        public string ActiveDatabaseName
        {
            get
            {
                IDSDiagDeviceDiagnostics deviceDiagnosics = Platform.Device as IDSDiagDeviceDiagnostics;
                if (deviceDiagnosics != null)
                {
                    return deviceDiagnosics.OdxDatabaseName;
                }
                else
                {
                    return (string)null;
                }
            }
            // Writes the name to the device first and only then asks the active database to load
            // info for it, so the database sees the new name; on a device without diagnostics the
            // value is silently dropped.
            set
            {
                IDSDiagDeviceDiagnostics deviceDiagnosics = Platform.Device as IDSDiagDeviceDiagnostics;
                if (deviceDiagnosics != null)
                {
                    DiagPlatform2 platform = (Platform as DiagPlatform2);
                    deviceDiagnosics.OdxDatabaseName = value;
                    if (platform != null)
                    {
                        platform.ActiveDiagnosticsDatabase.GetDatabaseInfo(value);
                    }
                }
            }
        }
        /// <summary>
        /// Null unless the platform is a DiagPlatform2.
        /// </summary>
        public PmECUDiagnostics2Database ActiveDiagnosticsDatabase
        {
            get
            {
                DiagPlatform2 platform = Platform as DiagPlatform2;
                if (platform != null)
                {
                    return platform.ActiveDiagnosticsDatabase;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Each of these view properties returns this adapter, so casting any of them back reaches
        /// the same state.
        /// </summary>
        public IDatabasesManagement DatabasesManagement
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Helper created in the constructor; null after Dispose.
        /// </summary>
        public IDeviceConfigurationAccess DeviceConfigurationAccess
        {
            get
            {
                return configurationHelper;
            }
        }

        public IDeviceStateAccess DeviceStateAccess
        {
            get
            {
                return this;
            }
        }
        private COMDeviceAdapterDiagComsHelper diagComsHelper;

        public IDiagComsAccess DiagComsAccess
        {
            get
            {
                return diagComsHelper;
            }
        }

        /// <summary>
        /// Null unless the platform is a DiagPlatform2.
        /// </summary>
        public PmECUDiagnostics2DatabaseConfigurations DiagnosticsDatabases
        {
            get
            {
                DiagPlatform2 platform = Platform as DiagPlatform2;
                if (platform != null)
                {
                    return platform.DiagnosticsDatabases;
                }
                else
                {
                    return null;
                }
            }

        }
        private readonly PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings;

        public PmECUDiagnostics2DiagnosticsSettings DiagnosticsSettings
        {
            get
            {
                return diagnosticsSettings;
            }
        }
        private COMDeviceEventDispatcher eventDispatcher;

        public IDisplayDefaultsChanged DisplayDefaultsChanged
        {
            get
            {
                return eventDispatcher;
            }
        }
        public IErrorHandler ErrorHandler
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Reads the field rather than Platform, so it can be polled without triggering the message
        /// and exception.
        /// </summary>
        public bool ExsitsPlatform
        {
            get
            {
                return platform != null;
            }
        }

        /// <summary>
        /// Non-throwing counterpart of CheckDisconnectedAndPrimitivesIdle. A failed state query is
        /// logged and counts as disconnected, and a failed flash-session query counts as not
        /// running. If both queries throw, the result is true.
        /// </summary>
        public bool IsDisconnectedAndPrimitivesIdle
        {
            get
            {
                ConnectionState connectionState = ConnectionState.CONNECTIONSTATE_DISCONNECTED;
                try
                {
                    connectionState = GetConnectionState();
                }
                catch (Exception ex)
                {
                    UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                }

        bool isFlashSessionRunning = false;
                try
                {
                    isFlashSessionRunning = DiagComsAccess.IsFlashSessionRunning;
                }
                catch (Exception ex)
                {
                    UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                }

                return (connectionState == ConnectionState.CONNECTIONSTATE_DISCONNECTED) && !isFlashSessionRunning;
            }
        }

        public ILogicalLinksChanged LogicalLinksChanged
        {
            get
            {
                return eventDispatcher;
            }
        }
        private readonly IMessageHandlerWrapper messagesHandlerWrapper;

        public IMessageHandlerWrapper MessagesHandlerWrapper
        {
            get
            {
                return messagesHandlerWrapper;
            }
        }

        public IParametrizedServicesCreated ParammeterizedServicesCreated
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// Displays a "platform does not exist" message before throwing, so every member that goes
        /// through this property reports a missing platform to the user, for example after Dispose.
        /// </summary>
        public DeviceExtensionBase Platform
        {
            get
            {
                if (platform == null)
                {
                    IDS_IN_WIZARD_PLATFORM_NOT_EXSITS msg = new IDS_IN_WIZARD_PLATFORM_NOT_EXSITS();
                    MessagesHandlerWrapper.DisplayMessage(msg);
                    throw new System.NullReferenceException(DiagDeviceExtension2Resources.EXCEPTION_PLATFORM_NULL);
                }
                return platform;
            }
        }
        private DeviceExtensionBase platform;

        /// <summary>
        /// These state properties read the field directly, so a null platform throws without
        /// showing the message that Platform shows.
        /// </summary>
        public PlatformCalibrationState PlatformCalibrationState
        {
            get
            {
                return this.platform.CalibrationState;
            }
        }

        public ConnectionState PlatformConnectionState
        {
            get
            {
                return platform.ConnectionState;
            }
        }

        public MeasurementState PlatformMeasurementState
        {
            get
            {
                return platform.MeasurementState;
            }
        }

        public PlugState PlatformPlugState
        {
            get
            {
                return platform.PlugState;
            }
        }

        public bool PropertyGridOpenedInWizardPage { get; set; }

        /// <summary>
        /// Throws a NullReferenceException without a message when the device lacks
        /// IDSDiagDeviceDiagnostics.
        /// </summary>
        public ServerStates ServerState
        {
            get
            {
                IDSDiagDeviceDiagnostics platformDevice4 = (Platform.Device as IDSDiagDeviceDiagnostics);
                if (platformDevice4 != null)
                {
                    return platformDevice4.ServerState;
                }
                else
                {
                    throw new NullReferenceException();
                }
            }
        }
        /// <summary>
        /// Nesting depth of SuppressDeviceErrorMessages calls; every suppress call must be matched
        /// by ShowDeviceErrorMessages to unmute.
        /// </summary>
        private int suppressDeviceErrorMessagesCalls;

        /// <summary>
        /// True while any suppress call is outstanding. For example, two suppress calls and one
        /// show call leave the count at 1, so messages stay muted.
        /// </summary>
        public bool SuppressErrorMessages
        {
            get
            {
                return suppressDeviceErrorMessagesCalls > 0;
            }
        }

        public IuiHelper UiHelper
        {
            get
            {
                return this;
            }
        }

        public static ICOMDeviceAdapter CreateInstance(DeviceExtensionBase platform, IConnectionPointContainer connectionPointContainer)
        {
            return new COMDeviceAdapter(platform, connectionPointContainer);
        }
        /// <summary>
        /// Connection state is checked first, so a connected device reports the COMException even
        /// if a flash session is also running.
        /// </summary>
        public void CheckDisconnectedAndPrimitivesIdle()
        {
            if (GetConnectionState() != ConnectionState.CONNECTIONSTATE_DISCONNECTED)
            {
                throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_DEVICE_NOT_DISCONNECTED);
            }
            if (DiagComsAccess.IsFlashSessionRunning)
            {
                throw new System.InvalidOperationException(DiagDeviceExtension2Resources.EXCEPTION_FLASH_SESSION_EXECUTING);
            }
        }

        /// <summary>
        /// The result code from DeselectProject is not examined.
        /// </summary>
        public void DeselectRunningProject()
        {
            IDSDiagDeviceDiagnostics deviceDiagnosics = Platform.Device as IDSDiagDeviceDiagnostics;
            if (deviceDiagnosics != null)
            {
                deviceDiagnosics.DeselectProject(out int result);
            }
        }

        /// <summary>
        /// Standard dispose pattern; suppressing finalization keeps the finalizer from running
        /// Dispose(false) later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method extracts a zip file to a destination directory
        /// </summary>
        /// <param name="sourceFile">Path and name to the source file.</param>
        /// <param name="destDirectory">Path to the destination directory.</param>
        /// <returns>True if the file was extracted, false if the device offers no diagnostics.</returns>
        public bool ExtractFile(string sourceFile, string destDirectory)
        {
            // Extraction runs only when the device supports diagnostics; exceptions from
            // ZipFile.ExtractToDirectory propagate to the caller.
            IDSDiagDeviceDiagnostics deviceDiagnostics = Platform.Device as IDSDiagDeviceDiagnostics;
            if (deviceDiagnostics!=null)
            {
                System.IO.Compression.ZipFile.ExtractToDirectory(sourceFile, destDirectory);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Invokes the event only when it has subscribers.
        /// </summary>
        public void FireParametrizedServicesChanged()
        {
            if (ParametrizedServicesCreated != null)
            {
                ParametrizedServicesCreated();
            }
        }

        public ConnectionState GetConnectionState()
        {
            return Platform.ConnectionState;
        }

        /// <summary>
        /// Linear search over the device's logical links. The first link whose ShortName equals the
        /// argument exactly (ordinal, case-sensitive) is returned, and null is returned when none
        /// match.
        /// </summary>
        public IDSLogicalLink GetInternalLLInterface(string logicalLinkName)
        {
            IDSDiagDevice diagDevice = Platform.Device as IDSDiagDevice;
            foreach (IDSLogicalLink logicalLinkInterface in diagDevice.LogicalLinks)
            {
                if (logicalLinkInterface.ShortName.Equals(logicalLinkName))
                {
                    return logicalLinkInterface;
                }
            }

            return null;
        }

        /// <summary>
        /// Expects a name that exists among the device's logical links, because the lookup result
        /// is dereferenced directly.
        /// </summary>
        public LogicalLinkConnectionState GetLogicalLinkConnectionState(string logicalLinkName)
        {
            return GetInternalLLInterface(logicalLinkName).ConnectionState;
        }
        /// <summary>
        /// Routes the exception to the message stack for display unless messages are suppressed. In
        /// neither case is the exception rethrown.
        /// </summary>
        public void HandleCOMException(COMException ex, string functionName)
        {
            if (!SuppressErrorMessages)
            {
                messagesHandlerWrapper.MessageStackHandler.HandleCOMException(ex, functionName);
            }
        }

        /// <summary>
        /// During a disposing call, no device is queried: it returns false, or throws a plain
        /// Exception when throwExceptionOnFalse is set. Otherwise the device must provide both the
        /// management access and the property page, or a NullReferenceException naming
        /// IDSCDiagMngDeviceAccess is thrown. The device name from the property page is checked,
        /// and a positive result means configurable. For example, a result of 0 with
        /// throwExceptionOnFalse true throws DeviceNotConfigurableException carrying the reason. A
        /// COMException is reported and yields false even when throwing was requested.
        /// </summary>
        public bool IsDeviceConfigurable(bool throwExceptionOnFalse)
        {
            if (!InnerCall.Instance.IsDisposingCall)
            {
                IDSDiagDeviceDiagnostics platformDevice1 = (Platform.Device as IDSDiagDeviceDiagnostics);
                IDSCDiagMngDeviceAccess deviceDatabase = ((platformDevice1 != null) ? platformDevice1.DiagnosticsManagement as IDSCDiagMngDeviceAccess : null);
                if (deviceDatabase != null)
                {
                    IDSDiagDevicePropertyPage extPlatformDevice = (Platform.Device as IDSDiagDevicePropertyPage);
                    if (extPlatformDevice != null)
                    {
                        bool configurable = false;
                        string sReason = string.Empty;
                        try
                        {
                            extPlatformDevice.GetDiagDeviceName(out string sDiagDeviceName);
                            configurable = deviceDatabase.IsDeviceConfigurable(sDiagDeviceName, out sReason) > 0;
                        }
                        catch (COMException ex)
                        {
                            HandleCOMException(ex, "IsDeviceConfigurable");
                            return false;
                        }

                        if (configurable)
                        {
                            return true;
                        }
                        else
                        {
                            if (throwExceptionOnFalse)
                            {
                                throw new DeviceNotConfigurableException(sReason);
                            }
                            return false;
                        }
                    }
                }
                throw new NullReferenceException(DiagDeviceExtension2Resources.ERROR_MESSAGE_INTERNAL_INTERFACE_NOT_OBTAINED + " " + typeof(IDSCDiagMngDeviceAccess).ToString());
            }
            else if (throwExceptionOnFalse)
            {
                throw new Exception();
            }
            return false;
        }

        /// <summary>
        /// Decrements only above zero, so extra show calls cannot push the counter negative and
        /// break later suppression.
        /// </summary>
        public void ShowDeviceErrorMessages()
        {
            if (suppressDeviceErrorMessagesCalls > 0)
            {
                suppressDeviceErrorMessagesCalls--;
            }
        }

        /// <summary>
        /// Forwards the signal to the device when it supports diagnostics; COM failures from the
        /// device are not passed on.
        /// </summary>
        public void SignalAdded(string rasterName, string variableName)
        {
            IDSDiagDeviceDiagnostics platformDiagDevice = Platform.Device as IDSDiagDeviceDiagnostics;
            if (platformDiagDevice != null)
            {
                try
                {
                    platformDiagDevice.SignalAdded(rasterName, variableName);
                }
                catch (COMException)
                {
                }
            }
        }
        /// <summary>
        /// Increments the nesting counter that SuppressErrorMessages and HandleCOMException
        /// consult.
        /// </summary>
        public void SuppressDeviceErrorMessages()
        {
            suppressDeviceErrorMessagesCalls++;
        }
        /// <summary>
        /// All cleanup happens only when disposing is true, so the finalizer path does nothing. A
        /// failure while disposing the dispatcher is logged so the remaining references are still
        /// cleared. Init(null) removes the display-name callback registered in the constructor.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(eventDispatcher is null))
                {
                    try
                    {
                        eventDispatcher.Dispose();
                    }
                    catch (Exception ex)
                    {
                        UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(ex);
                    }
                }
                eventDispatcher = null;
                platform = null;
                configurationHelper = null;
                diagComsHelper = null;
                StaticDisplayDefaultsHelper.Init(null);
            }
        }

        private COMDeviceAdapterConfigurationHelper configurationHelper;
        /// <summary>
        /// The chained parameterless constructor sets defaults first. The order afterwards matters:
        /// the configuration helper needs this adapter, the settings need the configuration helper
        /// and the platform as a DiagPlatform2, and the DiagComs helper needs the settings. A
        /// platform that is not a DiagPlatform2 makes the direct cast throw InvalidCastException.
        /// </summary>
        private COMDeviceAdapter(DeviceExtensionBase platform, IConnectionPointContainer connectionPointContainer)
           : this()
        {
            StaticDisplayDefaultsHelper.Init(GetDisplayNameType);
            this.platform = platform;
            MessageHandlerWrapperFactory factory = new MessageHandlerWrapperFactory();
            // The display-name lambda reads this.platform each time it runs, not when it is
            // created, and casts it to BasePlatform.
            messagesHandlerWrapper = factory.Create(6,
                340,
                () => { return ((BasePlatform)this.platform).PoDisplayName; });

            eventDispatcher = new COMDeviceEventDispatcher(connectionPointContainer);
            configurationHelper = new COMDeviceAdapterConfigurationHelper(this);
            diagnosticsSettings = new PmECUDiagnostics2DiagnosticsSettings(this, configurationHelper, (DiagPlatform2)platform);
            diagComsHelper = new COMDeviceAdapterDiagComsHelper(this, diagnosticsSettings);
        }
        /// <summary>
        /// Sets the defaults that the public constructor then overwrites.
        /// </summary>
        private COMDeviceAdapter()
        {
            PropertyGridOpenedInWizardPage = false;
            suppressDeviceErrorMessagesCalls = 0;
            this.platform = null;
            this.configurationHelper = null;
            this.diagComsHelper = null;
            new IDS_EMPTY_STRING(string.Empty);// intialize the string resources
        }

        /// <summary>
        /// Calls Dispose(false), which does no cleanup.
        /// </summary>
        ~COMDeviceAdapter()
        {
            Dispose(false);
        }

        /// <summary>
        /// Callback for StaticDisplayDefaultsHelper; returns the default flags when the device
        /// offers no diagnostics.
        /// </summary>
        private DisplayNameFlags GetDisplayNameType()
        {
            if (platform.Device is IDSDiagDeviceDiagnostics deviceDiagnostics)
            {
                return deviceDiagnostics.DisplayName;
            }
            return default(DisplayNameFlags);
        }
    }
}
