/*
 * Implements device configuration access for a COM diagnostic device by forwarding each request to
 * interfaces taken from the adapter's platform device. Three interfaces are used: a property-page
 * interface, a connection-options interface and the diagnostics management interface, each
 * resolved again on every access. Device results are wrapped into the extension's own
 * database-file, logical-link, vehicle and service objects, and several of them are handed this
 * helper. A shared general flag tracker records what changed during an edit session (vehicle,
 * logical links, database files, variable description settings). ExecuteCommandFinish reads it to
 * decide whether the variable description and parameterized services must be rebuilt and then
 * resets it, while ExecuteCommandCancel resets it without reading it. Many getters and setters
 * catch COMException, pass it to the adapter's HandleCOMException and then fall back to a neutral
 * value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.LogicalLinkConfiguration;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Enumerations;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DataInterfaces;
using torneTec.Common.MessageHandler;
using torneTec.DiagnosticsInterfaces;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.KLine;
using FileData = torneTec.Common.ECUDiagnostics.Base.LogicalLinkConfiguration.FileData;
using IDSParameterizedEnvread = torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.IDSParameterizedEnvread;
using IDSParameterizedFaultclearAll = torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.IDSParameterizedFaultclearAll;
using IDSParameterizedFaultclearSingle = torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.IDSParameterizedFaultclearSingle;
using IDSParameterizedService = torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.IDSParameterizedService;
using PmECUDiagnostics2Envread = torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2Envread;
using PmECUDiagnostics2FaultclearAll = torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2FaultclearAll;
using PmECUDiagnostics2FaultclearSingle = torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2FaultclearSingle;
using PmECUDiagnostics2FaultreadService = torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2FaultreadService;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Holds no device state of its own apart from the flag tracker and the configuration adapter;
    /// every device call goes through the COMDeviceAdapter given to the constructor.
    /// </summary>
    public class COMDeviceAdapterConfigurationHelper : IDeviceConfigurationAccess
    {
        /// <summary>
        /// Supplies the platform device, message handling, logical-link lookup, error handling and
        /// the objects handed to the wrapper types; the constructor stores it without a null check.
        /// </summary>
        readonly COMDeviceAdapter _deviceAdapter;
        /// <summary>
        /// Read and cleared by the two-argument ExecuteCommandFinish and cleared by
        /// ExecuteCommandCancel. Set by SelectVehicle, SetDatabaseInfoToDevice,
        /// SetLogicalLinksInfoToDevice, RenameDatabase and the file check in
        /// GenerateDBProjectFolder; the Get methods for logical links and variable description
        /// settings record old values on it.
        /// </summary>
        readonly IGeneralFlagTracker _generalFlagTracker = new GeneralFlagTracker();
        /// <summary>
        /// Only its OptionsString is used here, as the options argument of the Ethernet interface
        /// query.
        /// </summary>
        readonly ICmnDSConfigurationAdapter _configurationAdapter = new CmnDSConfigurationAdapter();

        public COMDeviceAdapterConfigurationHelper(COMDeviceAdapter deviceAdapter)
        {
            this._deviceAdapter = deviceAdapter;
        }

        /// <summary>
        /// Raised after ExecuteCommandCancel and after SetDatabaseInfoToDevice has written database
        /// info to the device.
        /// </summary>
        public event DatabaseChanged OnDatabaseChanged;
        /// <summary>
        /// Raised at the end of GetDatabaseInfoFromDevice, after the output file list has been
        /// assigned.
        /// </summary>
        public event DatabaseChanged OnGetActiveDatabaseInfos;

        /// <summary>
        /// Returns the same instance for the helper's whole lifetime, so flags a caller sets here
        /// count at the next ExecuteCommandFinish.
        /// </summary>
        public IGeneralFlagTracker GeneralFlagTracker
        {
            get
            {
                return this._generalFlagTracker;
            }
        }

        public DiagnosticsDefaultNumericDisplayMode DisplayModeFlags
        {
            get
            {
                // A direct cast rather than as, so a device without IDSDiagDeviceDiagnostics
                // throws InvalidCastException here instead of the NullReferenceException the
                // private accessors below use.
                IDSDiagDeviceDiagnostics diag = (IDSDiagDeviceDiagnostics)this._deviceAdapter.Platform.Device;
                return CovertDisplayMode(diag.DisplayRadix);
            }
        }

        /// <summary>
        /// Maps each device radix flag to exactly one display mode. Any value other than hex,
        /// decimal or binary throws ArgumentOutOfRangeException, so a new radix flag needs its own
        /// case here.
        /// </summary>
        private DiagnosticsDefaultNumericDisplayMode CovertDisplayMode(DisplayModeFlags displayModeFlags)
        {
            switch (displayModeFlags)
            {
                case global::torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.DisplayModeFlags.DisplayModeFlagHex:
                    return DiagnosticsDefaultNumericDisplayMode.hex;
                case global::torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.DisplayModeFlags.DisplayModeFlagDec:
                    return DiagnosticsDefaultNumericDisplayMode.@decimal;
                case global::torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.DisplayModeFlags.DisplayModeFlagBin:
                    return DiagnosticsDefaultNumericDisplayMode.binary;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        public ServerStates ServerState
        {
            get
            {
                return this._deviceAdapter.ServerState;
            }
        }

        /// <summary>
        /// Nothing is cached: the cast runs on every use. A device lacking the interface gives a
        /// NullReferenceException whose text names the missing interface type.
        /// </summary>
        IDSDiagDevicePropertyPage DeviceAccessForPropertyPage
        {
            get
            {
                var devicePropertyAccess = this._deviceAdapter.Platform.Device as IDSDiagDevicePropertyPage;
                if (devicePropertyAccess == null)
                {
                    throw new System.NullReferenceException(DiagDeviceExtension2Resources.ERROR_MESSAGE_INTERNAL_INTERFACE_NOT_OBTAINED + " " + typeof(IDSDiagDevicePropertyPage));
                }

                return devicePropertyAccess;
            }
        }

        /// <summary>
        /// Same pattern as the property-page accessor, for the interface holding the global
        /// connection check data that GetGlobalConnectionCheck and SetGlobalConnectionCheck use.
        /// </summary>
        IDeviceConnectionOptionsProvider DeviceConnectionCheckProvider
        {
            get
            {
                var connectionCheckProvider = this._deviceAdapter.Platform.Device as IDeviceConnectionOptionsProvider;
                if (connectionCheckProvider == null)
                {
                    throw new System.NullReferenceException(DiagDeviceExtension2Resources.ERROR_MESSAGE_INTERNAL_INTERFACE_NOT_OBTAINED + " " + typeof(IDeviceConnectionOptionsProvider));
                }

                return connectionCheckProvider;
            }
        }

        /// <summary>
        /// Two steps must succeed. The device must implement IDSDiagDeviceDiagnostics, and its
        /// DiagnosticsManagement object must implement IDSCDiagMngDeviceAccess. The
        /// null-conditional makes a failure at either step end in the same NullReferenceException.
        /// </summary>
        IDSCDiagMngDeviceAccess DiagnosticsManagementAccess
        {
            get
            {
                var diag = this._deviceAdapter.Platform.Device as IDSDiagDeviceDiagnostics;
                var diagnosticsManagementAccess = diag?.DiagnosticsManagement as IDSCDiagMngDeviceAccess;
                if (diagnosticsManagementAccess == null)
                {
                    throw new System.NullReferenceException(DiagDeviceExtension2Resources.ERROR_MESSAGE_INTERNAL_INTERFACE_NOT_OBTAINED + " " + typeof(IDSCDiagMngDeviceAccess));
                }

                return diagnosticsManagementAccess;
            }
        }

        /// <summary>
        /// Forwarded without catching COMException, so device errors reach the caller directly,
        /// unlike most property-page calls in this class.
        /// </summary>
        public void AddDatabase(string databaseName)
        {
            DeviceAccessForPropertyPage.AddDatabase(databaseName);
        }

        /// <summary>
        /// True only when the device reports a positive count. A count of zero or below gives
        /// false, and so does a COMException once HandleCOMException returns.
        /// </summary>
        public bool DeviceHasVariableDescription()
        {
            try
            {
                int existVariableDescriptionNumber;
                this.DeviceAccessForPropertyPage.ExistVariableDescription(out existVariableDescriptionNumber);
                if (existVariableDescriptionNumber > 0)
                {
                    return true;
                }
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "ExistVariableDescription");
            }

            return false;
        }

        /// <summary>
        /// Discards the edit session. Flags are cleared before the device call, so a later finish
        /// sees no pending modifications even if the call throws. Command 39900 is then sent with 2
        /// and the valuesChanged flag, and OnDatabaseChanged listeners are notified.
        /// </summary>
        public void ExecuteCommandCancel(bool valuesChanged)
        {
            // Arguments are boxed into object locals because ExecuteCommand takes them by ref;
            // package and errormsg go in as null.
            object command = 2;
            object save = valuesChanged;
            object package = null;
            object errormsg = null;

            this.GeneralFlagTracker.ResetFlags();

            // The integer result is not inspected here, so the event below is raised whatever the
            // device returns, as long as the call itself does not throw.
            this._deviceAdapter.Platform.Device.ExecuteCommand(39900, ref command, ref save, ref package, ref errormsg);
            if (OnDatabaseChanged != null)
            {
                OnDatabaseChanged();
            }
        }

        /// <summary>
        /// Finish the transaction.
        /// </summary>
        /// <param name="varDescRelevantModification">If true the VarDesc need to be performed</param>
        /// <param name="removeOnlyBackup">If true the files are only renamed - not removed</param>
        public void ExecuteCommandFinish(bool varDescRelevantModification, bool removeOnlyBackup)
        {
            // Commits the session with command 39900; 12325 and the other arguments are boxed
            // because the device takes them by ref.
            int command = 39900;

            object validAll = 12325;
            object onlyBackup = removeOnlyBackup;
            // we need to use also the also the general flag tracker (even in this context, here we need to obtain all modifications, even unrelated file change operations (_varDescRelevantModification) 
            object varDesc = varDescRelevantModification || this._generalFlagTracker.GeneralVarDescModification;
            // Services are reloaded when the tracker asked for it (vehicle, logical-link selection
            // or database info changes) or when any variable description change applies. Example:
            // a vehicle change alone gives varDesc false but loadParametrizedServices true.
            object loadParametrizedServices = this._generalFlagTracker.ParametrizedServicesNeedToBeReloaded || varDescRelevantModification || this._generalFlagTracker.GeneralVarDescModification;
            // The same expression kept as a plain bool. loadParametrizedServices is passed by ref
            // and can be rewritten by the device, while this copy still decides after the call
            // whether to notify listeners.
            bool canAccessParameterizedServices = this._generalFlagTracker.ParametrizedServicesNeedToBeReloaded || varDescRelevantModification || this._generalFlagTracker.GeneralVarDescModification;

            // Cleared before the call, so the flags stay cleared even when the call fails or the
            // result check below throws; everything needed afterwards is already held in locals.
            this._generalFlagTracker.ResetFlags();

            // A nonzero result is treated as a custom HRESULT. It is turned into a message stack
            // id, the stacked message is read, and its text is thrown as a new COMException, which
            // also skips the notification below.
            int resultFromCall = this._deviceAdapter.Platform.Device.ExecuteCommand(command, ref validAll, ref onlyBackup, ref varDesc, ref loadParametrizedServices);

            // Log DiagDevice warnings if the return value is a torneTec COM custom HRESULT.
            if (resultFromCall != 0)
            {
                IMessageStackHandler msgStackHandler = this._deviceAdapter.MessagesHandlerWrapper.MessageStackHandler;
                int msgStackId = msgStackHandler.GetMessageStackIdFromCustomHresult(resultFromCall);
                var message = msgStackHandler.GetMessageFromStack(msgStackId);
                throw new COMException(message.GetMessageText());
            }

            if (canAccessParameterizedServices)
            {
                // Reached only after a zero result and only when a reload was requested, so
                // adapter listeners learn the parameterized services may have changed.
                this._deviceAdapter.FireParametrizedServicesChanged();
            }
        }

        /// <summary>
        /// Finish the transaction.
        /// </summary>
        public void ExecuteCommandFinish()
        {
            // Commits with every rebuild option off. The flag tracker is neither read nor reset,
            // and the command's return value is not checked.
            int command = 39900;

            object validAll = 12325;
            object onlyBackup = false;
            object varDesc = false;
            object loadParametrizedServices = false;

            this._deviceAdapter.Platform.Device.ExecuteCommand(command, ref validAll, ref onlyBackup, ref varDesc, ref loadParametrizedServices);
        }

        /// <summary>
        /// Builds the device-side file list from the extension's database files and asks
        /// diagnostics management to generate the database folder, which comes back through
        /// databasePath. Each file is also checked for a variable-description relevant change along
        /// the way.
        /// </summary>
        public void GenerateDBProjectFolder(string databaseName, List<PmECUDiagnostics2DatabaseFile> completeFileList, bool useI2SFormatFlag, out string databasePath)
        {
            IFileDatas diagObjectFiles = new FileDatas();

            // change the valid flag temporary to true during usage
            bool tmpValidFlag;
            // Valid is set to true around CheckVarDescReloadNeeded and then restored, so each file
            // keeps its original Valid value once its step completes normally.
            for (int i = 0; i < completeFileList.Count; i++)
            {
                tmpValidFlag = completeFileList[i].Valid;
                completeFileList[i].Valid = true;
                // Only Date, SourcePathInternal and ModificationType reach the device entry; the
                // file name and extension are used only for the relevance check.
                IFileData fileData = new FileData
                {
                    Date = completeFileList[i].Date,
                    Path = completeFileList[i].SourcePathInternal,
                    State = completeFileList[i].ModificationType
                };
                CheckVarDescReloadNeeded(completeFileList[i]);
                completeFileList[i].Valid = tmpValidFlag;
                diagObjectFiles.Add(fileData);
            }

            string diagDeviceName;
            // The device name from the property page is passed together with the database name to
            // diagnostics management.
            this.DeviceAccessForPropertyPage.GetDiagDeviceName(out diagDeviceName);

            this.DiagnosticsManagementAccess.GenerateDBFolder(diagDeviceName, databaseName, diagObjectFiles, out databasePath);
        }

        /// <summary>
        /// Reads the active communication parameters of a logical link. A COMException here is
        /// logged rather than rethrown, and the caller gets an empty collection instead.
        /// </summary>
        public IComparamDatas GetActiveComparamValues(string logicalLinkName)
        {
            IComparamDatas comparamDatas = new ComparamDatas();
            IDSDiagnosticItemProtocolParameterSet protocolParameterSet = GetComparamsInternal(logicalLinkName);
            if (protocolParameterSet != null)
            {
                try
                {
                    comparamDatas = protocolParameterSet.GetActiveValues();
                }
                catch (COMException exception)
                {
                    IMessage comException = null;
                    comException = this._deviceAdapter.MessagesHandlerWrapper.MessageStackHandler.GetMessageFromCOMException(exception);
                    // When the exception maps to a stacked message, the logged entry carries that
                    // message plus text referring to the log file; otherwise the raw exception
                    // message goes into the entry.
                    IDS_ERROR_COM_PARAM_ACTIVE_VALUES message = new IDS_ERROR_COM_PARAM_ACTIVE_VALUES(logicalLinkName, (comException == null) ? exception.Message : DiagDeviceExtension2Resources.COMDeviceAdapterConfigurationHelper_GetActiveComparamValues_See_torneTec_log_file_for_more_information_);
                    this._deviceAdapter.MessagesHandlerWrapper.LogMessage(message, comException);
                }
            }

            // A null result from GetActiveValues is also replaced by an empty collection, so this
            // method does not return null.
            return comparamDatas ?? new ComparamDatas();
        }

        /// <summary>
        /// Any nonzero device flag means automatic detection.
        /// </summary>
        public bool GetAutomaticOdxVersionDetection(string databaseName)
        {
            try
            {
                int isAutomatic;
                this.DeviceAccessForPropertyPage.GetAutomaticOdxVersionDetection(databaseName, out isAutomatic);
                return isAutomatic != 0;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetAutomaticOdxVersionDetection");
            }

            // After a handled COM error this getter falls back to true, unlike the optimize
            // getters, which fall back to false.
            return true;
        }

        /// <summary>
        /// Like the other parameterless overloads here, passes string.Empty as the database name to
        /// the named overload.
        /// </summary>
        public bool GetAutomaticOdxVersionDetection()
        {
            return this.GetAutomaticOdxVersionDetection(string.Empty);
        }

        public IReadOnlyList<string> GetAvailableEthernetInterfaces()
        {
            // Read before the try block, so a failure while reading the options string does not go
            // through HandleCOMException.
            string deviceOptionString = this._configurationAdapter.OptionsString;

            try
            {
                string[] availableInterfaces;
                int count;
                // The count output is ignored; the array returned by the device is handed to the
                // caller as is.
                this.DeviceAccessForPropertyPage.GetAvailableEthernetInterfaces(deviceOptionString, out count, out availableInterfaces);
                return availableInterfaces;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetAvailableEthernetInterfaces");
            }

            // Fallback after a handled COM error: a cached empty array rather than a new one.
            return System.Array.Empty<string>();
        }

        public IEnumerable<KLineChannelIdentity> GetAvailableKLineChannels()
        {
            // The result is built in a new list, so a COM error yields an empty list rather than
            // null.
            var availableChannels = new List<KLineChannelIdentity>();
            try
            {
                int numberOfChannels;
                KLineChannelIdentity[] channelInfos;
                this.DeviceAccessForPropertyPage.GetAvailableKLineChannels(out numberOfChannels, out channelInfos);
                availableChannels.AddRange(channelInfos);
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetAvailableKLineChannels");
            }

            return availableChannels;
        }

        /// <summary>
        /// The name starts empty and is filled by reference, so a handled COM error returns the
        /// empty string.
        /// </summary>
        public string GetCANInterfaceName(uint interfaceType)
        {
            string interfaceName = string.Empty;
            try
            {
                this.DeviceAccessForPropertyPage.GetInterfaceNameFromCANAPI(interfaceType, ref interfaceName);
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetInterfaceNameFromCANAPI");
            }

            return interfaceName;
        }

        /// <summary>
        /// Starts at 0 and is filled by reference, so 0 is returned after a handled COM error.
        /// </summary>
        public uint GetCANInterfaceType(string vendorName, string interfaceName)
        {
            uint interfaceType = 0;
            try
            {
                this.DeviceAccessForPropertyPage.GetIntefaceTypeFromCANAPI(vendorName, interfaceName, ref interfaceType);
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetInterfaceTypeFromCANAPI");
            }

            return interfaceType;
        }

        /// <summary>
        /// Same pattern as GetCANInterfaceName: empty string unless the device fills it.
        /// </summary>
        public string GetCANVendorName(uint interfaceType)
        {
            string vendorName = string.Empty;
            try
            {
                this.DeviceAccessForPropertyPage.GetVendorNameFromCANAPI(interfaceType, ref vendorName);
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetVendorNameFromCANAPI");
            }

            return vendorName;
        }

        /// <summary>
        /// Returns the caller's collection unchanged when the link has no protocol parameter set,
        /// otherwise whatever the device returns. COM errors are not caught here.
        /// </summary>
        public IComparamDatas GetComparamClasses(string logicalLinkName, IComparamDatas comparamDatas)
        {
            IDSDiagnosticItemProtocolParameterSet protocolParameterSet = GetComparamsInternal(logicalLinkName);
            var newComparamDatas = comparamDatas;
            if (protocolParameterSet != null)
            {
                newComparamDatas = protocolParameterSet.GetComparamClasses(comparamDatas);
            }

            return newComparamDatas;
        }

        /// <summary>
        /// No neutral fallback exists: if HandleCOMException returns after an error, the method
        /// throws InvalidOperationException.
        /// </summary>
        public IHardwareInterfaceBase GetConnectedInterfaceInfos(string logicalLinkName)
        {
            try
            {
                IHardwareInterfaceBase connectedInterfaceInfos;
                this.DeviceAccessForPropertyPage.GetConnectedInterfaceInfos(logicalLinkName, out connectedInterfaceInfos);
                return connectedInterfaceInfos;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetConnectedInterfaceInfos");
            }

            throw new System.InvalidOperationException();
        }

        /// <summary>
        /// Any COMException from either call is kept and rethrown from the finally block, so there
        /// is no fallback value. The empty string set first is the value the device receives by
        /// ref.
        /// </summary>
        public void GetDBProjectFolder(out string databasePath, string databaseName)
        {
            COMException comex = null;
            databasePath = string.Empty;
            try
            {
                string diagDeviceName;
                this.DeviceAccessForPropertyPage.GetDiagDeviceName(out diagDeviceName);
                this.DiagnosticsManagementAccess.GetOdxDatabasePath(diagDeviceName, databaseName, ref databasePath);
            }
            catch (COMException ex)
            {
                comex = ex;
            }
            finally
            {
                if (comex != null)
                {
                    throw comex;
                }
            }
        }

        /// <summary>
        /// Same flow as the named overload, but it asks for the device's runtime database path
        /// instead of a named database path. GetOdxTemplate calls this signature through the
        /// adapter's DeviceConfigurationAccess.
        /// </summary>
        public void GetDBProjectFolder(out string databasePath)
        {
            COMException comex = null;
            databasePath = string.Empty;
            try
            {
                string diagDeviceName;
                this.DeviceAccessForPropertyPage.GetDiagDeviceName(out diagDeviceName);
                this.DiagnosticsManagementAccess.GetRunTimeOdxDatabasePath(diagDeviceName, ref databasePath);
            }
            catch (COMException ex)
            {
                comex = ex;
            }
            finally
            {
                if (comex != null)
                {
                    throw comex;
                }
            }
        }

        /// <summary>
        /// Reads the file list of a named database from diagnostics management and wraps each entry
        /// as an extension file belonging to the given database. It then notifies
        /// OnGetActiveDatabaseInfos. COM errors are not caught.
        /// </summary>
        public void GetDatabaseInfoFromDevice(string databaseName, out List<PmECUDiagnostics2DatabaseFile> databasefiles, PmECUDiagnostics2DatabaseBase database)
        {
            var usedFiles = new List<PmECUDiagnostics2DatabaseFile>();

            string deviceName;
            this.DeviceAccessForPropertyPage.GetDiagDeviceName(out deviceName);

            object databaseFilesObject;
            this.DiagnosticsManagementAccess.GetOdxDatabaseInfoForDatabaseName(deviceName, databaseName, out databaseFilesObject);
            // The device returns the list as a plain object. The cast to IFileDatas throws
            // InvalidCastException if the device returns any other type.
            foreach (IFileData map in (IFileDatas)databaseFilesObject)
            {
                usedFiles.Add(GetExtensionFileFromInternalFile(map, database));
            }

            databasefiles = usedFiles;
            if (OnGetActiveDatabaseInfos != null)
            {
                OnGetActiveDatabaseInfos();
            }
        }

        public void GetDatabases(out int numberOfDatabase, out string[] databaseNames)
        {
            // Forwarded directly; COM errors reach the caller.
            this.DeviceAccessForPropertyPage.GetDatabases(out numberOfDatabase, out databaseNames);
        }

        /// <summary>
        /// Returns an empty string when the adapter does not resolve the link name.
        /// </summary>
        public string GetDefaultParametrizedService(string logicalLinkName)
        {
            IDSLogicalLink linkInternal = this._deviceAdapter.GetInternalLLInterface(logicalLinkName);
            if (linkInternal != null)
            {
                return linkInternal.ParameterizedServices.DefaultItem;
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts each environment-read entry of the named service into an extension object,
        /// treating any positive Selected value as selected. The service lookup result is used
        /// without a null check, so the service name must exist on the link.
        /// </summary>
        public List<PmECUDiagnostics2Envread> GetEnvreadServices(string logicalLinkName, string parametrizedService)
        {
            var envReadeServices = new List<PmECUDiagnostics2Envread>();
            IDSParameterizedService parameterizedServiceInternal = GetParametrizedService(logicalLinkName, parametrizedService);
            foreach (IDSParameterizedEnvread envreadService in parameterizedServiceInternal.ParameterizedEnvreads)
            {
                PmECUDiagnostics2Envread item = new PmECUDiagnostics2Envread(
                    envreadService.ShortName,
                    envreadService.LongName,
                    envreadService.UniqueName,
                    envreadService.Description,
                    envreadService.DisplayName,
                    envreadService.Selected > 0);
                envReadeServices.Add(item);
            }

            return envReadeServices;
        }

        /// <summary>
        /// Same conversion as GetEnvreadServices, applied to the service's fault-clear-all entries.
        /// </summary>
        public List<PmECUDiagnostics2FaultclearAll> GetFaultClearAllServices(string logicalLinkName, string parametrizedService)
        {
            var faultClarAllList = new List<PmECUDiagnostics2FaultclearAll>();
            IDSParameterizedService parameterizedServiceInternal = GetParametrizedService(logicalLinkName, parametrizedService);
            foreach (IDSParameterizedFaultclearAll faultclearAllService in parameterizedServiceInternal.ParameterizedFaultclearAlls)
            {
                PmECUDiagnostics2FaultclearAll item = new PmECUDiagnostics2FaultclearAll(
                    faultclearAllService.ShortName,
                    faultclearAllService.LongName,
                    faultclearAllService.UniqueName,
                    faultclearAllService.Description,
                    faultclearAllService.DisplayName,
                    faultclearAllService.Selected > 0);
                faultClarAllList.Add(item);
            }

            return faultClarAllList;
        }

        /// <summary>
        /// Same conversion as GetEnvreadServices, applied to the service's fault-clear-single
        /// entries.
        /// </summary>
        public List<PmECUDiagnostics2FaultclearSingle> GetFaultClearSingleServices(string logicalLinkName, string parametrizedService)
        {
            var faultClearSingleList = new List<PmECUDiagnostics2FaultclearSingle>();
            IDSParameterizedService parameterizedServiceInternal = GetParametrizedService(logicalLinkName, parametrizedService);
            foreach (IDSParameterizedFaultclearSingle faultclearSingleService in parameterizedServiceInternal.ParameterizedFaultclearSingles)
            {
                PmECUDiagnostics2FaultclearSingle item = new PmECUDiagnostics2FaultclearSingle(
                    faultclearSingleService.ShortName,
                    faultclearSingleService.LongName,
                    faultclearSingleService.UniqueName,
                    faultclearSingleService.Description,
                    faultclearSingleService.DisplayName,
                    faultclearSingleService.Selected > 0);
                faultClearSingleList.Add(item);
            }

            return faultClearSingleList;
        }

        /// <summary>
        /// Wraps every parameterized service of the link as a fault-read item, passing the link
        /// name and this helper to each one. A link name the adapter does not resolve gives an
        /// empty list.
        /// </summary>
        public List<PmECUDiagnostics2FaultreadService> GetFaultReadServices(string logicalLinkName)
        {
            var faultReadList = new List<PmECUDiagnostics2FaultreadService>();
            IDSLogicalLink linkInternal = this._deviceAdapter.GetInternalLLInterface(logicalLinkName);
            if (linkInternal != null)
            {
                foreach (IDSParameterizedService parameterizedService in linkInternal.ParameterizedServices)
                {
                    var faultreadItem = new PmECUDiagnostics2FaultreadService(
                        parameterizedService.ShortName,
                        parameterizedService.LongName,
                        parameterizedService.ParameterizedServiceUniqueName,
                        parameterizedService.Description,
                        parameterizedService.DisplayName,
                        parameterizedService.Selected > 0,
                        logicalLinkName,
                        this);
                    faultReadList.Add(faultreadItem);
                }
            }

            return faultReadList;
        }

        public IConnectionCheckData GetGlobalConnectionCheck()
        {
            return this.DeviceConnectionCheckProvider.GlobalConnectionCheckData;
        }

        /// <summary>
        /// Reads the hide flag, the variable description flag and the logical link data in one
        /// device call, then wraps each link for the extension. COM errors are not caught.
        /// </summary>
        public void GetLogicalLinksInfoFromDevice(out bool hideProtocolFunctionalGroup, out bool createVarDesc, out List<PmECUDiagnostics2LogicalLink> logicalLinks, PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection)
        {
            var logicalLinkList = new List<PmECUDiagnostics2LogicalLink>();

            int hideFlag;
            int varDescFlag;
            ILogicalLinkDatas logicalLinkDatas;

            this.DeviceAccessForPropertyPage.GetLogicalLinksDataBaseInfo(out hideFlag, out varDescFlag, out logicalLinkDatas);

            for (int i = 0; i < logicalLinkDatas.Count; i++)
            {
                PmECUDiagnostics2LogicalLink exLogicalLink = GetExtensionLlFromInternalLl(logicalLinkDatas[i], logicalLinkSelection);
                logicalLinkList.Add(exLogicalLink);
            }

            // Converted with > 0, so a negative device value counts as false.
            hideProtocolFunctionalGroup = hideFlag > 0;
            createVarDesc = varDescFlag > 0;
            logicalLinks = logicalLinkList;
            // The value read from the device is recorded as the tracker's OldValue for the
            // create-VarDesc setting.
            this._generalFlagTracker.CreateVarDescFlagTracker.OldValue = createVarDesc;
        }

        public OdxTemplate GetOdxTemplate()
        {
            return this.GetOdxTemplate(string.Empty);
        }

        /// <summary>
        /// Returns null when the device has no template for the database, which it signals by
        /// leaving the template's Name null or empty. It also returns null after a handled COM
        /// error.
        /// </summary>
        public OdxTemplate GetOdxTemplate(string databaseName)
        {
            try
            {
                var odxTemplate = new OdxTemplate();
                this.DeviceAccessForPropertyPage.GetOdxTemplate(databaseName, odxTemplate);
                if (string.IsNullOrEmpty(odxTemplate.Name))
                {
                    // No odx template for this device
                    return null;
                }

                // The runtime project folder is the base of the ODX_DB path given to the template
                // helper, not a folder tied to databaseName.
                this._deviceAdapter.DeviceConfigurationAccess.GetDBProjectFolder(out string projectPath);
                string templatePath = System.IO.Path.Combine(projectPath, "ODX_DB");

                var helper = new OdxTemplatesHelper(this._deviceAdapter.MessagesHandlerWrapper);
                helper.UpdateOdxTemplate(odxTemplate, templatePath);

                return odxTemplate;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetOdxTemplate");
            }

            return null;
        }

        /// <summary>
        /// The device fills an OdxVersion by ref, which is returned as OdxVersionType through a
        /// conversion between the two types. After a handled COM error the type's default value is
        /// returned.
        /// </summary>
        public OdxVersionType GetOdxVersion(string databaseName)
        {
            OdxVersion version = default(OdxVersion);

            try
            {
                this.DeviceAccessForPropertyPage.GetOdxVersion(databaseName, ref version);
                return version;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetOdxVersion");
            }

            return default(OdxVersionType);
        }

        public OdxVersionType GetOdxVersion()
        {
            return this.GetOdxVersion(string.Empty);
        }

        /// <summary>
        /// Any nonzero device flag means optimized; false after a handled COM error, which is
        /// logged under the OptimizeDatabase label also used by the setters.
        /// </summary>
        public bool GetOptimizeDatabase(string databaseName)
        {
            try
            {
                int isOptimized;
                this.DeviceAccessForPropertyPage.GetOptimizeDatabase(databaseName, out isOptimized);
                return isOptimized != 0;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "OptimizeDatabase");
            }

            return false;
        }

        public bool GetOptimizeDatabase()
        {
            return this.GetOptimizeDatabase(string.Empty);
        }

        public bool GetOptimizeDatabase201()
        {
            return this.GetOptimizeDatabase201(string.Empty);
        }

        /// <summary>
        /// Same pattern as GetOptimizeDatabase, for the separate 201 setting with its own device
        /// call.
        /// </summary>
        public bool GetOptimizeDatabase201(string databaseName)
        {
            try
            {
                int isOptimized201;
                this.DeviceAccessForPropertyPage.GetOptimizeDatabase201(databaseName, out isOptimized201);
                return isOptimized201 != 0;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "OptimizeDatabase201");
            }

            return false;
        }

        public DeviceExtensionBase GetPlatform()
        {
            return this._deviceAdapter.Platform;
        }

        /// <summary>
        /// Passed straight to the platform, with no exception handling; the value is whatever the
        /// platform writes to the out parameter.
        /// </summary>
        public object GetPropertyValueFromDevice(string propertyName)
        {
            object value;
            this._deviceAdapter.Platform.GetDevicePropertyValue(propertyName, out value);
            return value;
        }

        /// <summary>
        /// SelectedVehicle is read only when Selected is true; otherwise the name is empty. COM
        /// errors are not caught.
        /// </summary>
        public void GetSelectedVehicleNameFromProperties(out string selectedVehicleName)
        {
            ISelectedVehicleData selectedVehicleData;
            this.DeviceAccessForPropertyPage.GetSelectedVehicle(out selectedVehicleData);
            selectedVehicleName = selectedVehicleData.Selected ? selectedVehicleData.SelectedVehicle.ShortName : string.Empty;
        }

        /// <summary>
        /// Returns an empty collection for a link without a protocol parameter set. The device
        /// result is returned without the null replacement that GetActiveComparamValues applies.
        /// </summary>
        public IComparamDatas GetSerializedComparamValues(string logicalLinkName)
        {
            IDSDiagnosticItemProtocolParameterSet protocolParameterSet = GetComparamsInternal(logicalLinkName);
            IComparamDatas comparamDatas = new ComparamDatas();
            if (protocolParameterSet != null)
            {
                comparamDatas = protocolParameterSet.GetSerializedValues();
            }

            return comparamDatas;
        }

        /// <summary>
        /// Returns the device's version string, or an empty string after a handled COM error.
        /// </summary>
        public string GetTransformatorVersion(string databaseName)
        {
            try
            {
                string transVersion;
                this.DeviceAccessForPropertyPage.GetTransformatorVersion(databaseName, out transVersion);
                return transVersion;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "TransformatorVersion");
            }

            return string.Empty;
        }

        public string GetTransformatorVersion()
        {
            return this.GetTransformatorVersion(string.Empty);
        }

        /// <summary>
        /// All four outputs start false, so a failing call leaves them false and returns false. On
        /// success each nonzero device flag becomes true, the tracker's old values are recorded and
        /// true is returned.
        /// </summary>
        public bool GetVariableDescriptionConfiguration(out bool useProtocol, out bool generateDTCMeasurments, out bool useBaseVariantShortName, out bool addMeasurementsAdditionalToParameters)
        {
            useProtocol = false;
            generateDTCMeasurments = false;
            useBaseVariantShortName = false;
            addMeasurementsAdditionalToParameters = false;
            try
            {
                int useProtocolFlag;
                int generateDTCMeasurmentsFlag;
                int useBaseVariantShortNameFlag;
                int addMeasurementsAdditionalToParametersFlag;
                this.DeviceAccessForPropertyPage.GetVariableDescriptionConfiguration(out useProtocolFlag, out generateDTCMeasurmentsFlag, out useBaseVariantShortNameFlag, out addMeasurementsAdditionalToParametersFlag);
                useProtocol = useProtocolFlag != 0;
                generateDTCMeasurments = generateDTCMeasurmentsFlag != 0;
                useBaseVariantShortName = useBaseVariantShortNameFlag != 0;
                addMeasurementsAdditionalToParameters = addMeasurementsAdditionalToParametersFlag != 0;
                this._generalFlagTracker.GenerateDTCFlagTracker.OldValue = generateDTCMeasurments;
                this._generalFlagTracker.UseProtocolFlagTracker.OldValue = useProtocol;
                this._generalFlagTracker.UseBaseVariantShortNameFlagTracker.OldValue = useBaseVariantShortName;
                this._generalFlagTracker.AddMeasurementsAdditionalToParametersFlagTracker.OldValue = addMeasurementsAdditionalToParametersFlag;
                return true;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "GetVariableDescriptionConfiguration");
            }

            return false;
        }

        /// <summary>
        /// Wraps every vehicle the device lists and reports the selected vehicle's short name, or
        /// empty when the device marks nothing as selected.
        /// </summary>
        public void GetVehicleInformationsFromDevice(out string selectedVehicleName, out List<PmECUDiagnostics2Vehicle> vehicleList)
        {
            var exVehicleList = new List<PmECUDiagnostics2Vehicle>();
            ISelectedVehicleData selectedVdata;
            IVehicleInformationDatas vehicleInformationDatasList;
            this.DeviceAccessForPropertyPage.GetVehicleInformations(out selectedVdata, out vehicleInformationDatasList);
            foreach (IVehicleInformationData vehicle in vehicleInformationDatasList)
            {
                exVehicleList.Add(GetExtensionVehicleFromInternalVehicle(vehicle));
            }

            selectedVehicleName = selectedVdata.Selected ? selectedVdata.SelectedVehicle.ShortName : string.Empty;
            vehicleList = exVehicleList;
        }

        /// <summary>
        /// Every COMException is replaced by a new COMException with readable text. The text is the
        /// message mapped from the exception when one exists; otherwise it is the text of a newly
        /// logged variant-identification message built from the raw exception message. The original
        /// exception is not attached as inner exception.
        /// </summary>
        public string IdentifyVariant(ILogicalLinkData logicalLink)
        {
            string variantName = string.Empty;
            try
            {
                variantName = this.DeviceAccessForPropertyPage.IdentifyVariant(logicalLink);
            }
            catch (COMException ex)
            {
                IMessage errorMessage = this._deviceAdapter.MessagesHandlerWrapper.MessageStackHandler.GetMessageFromCOMException(ex);
                string messageText;
                if (errorMessage == null)
                {
                    IDS_VARIANT_IDENTIFICATION_FAILED_2 message = new IDS_VARIANT_IDENTIFICATION_FAILED_2(ex.Message);
                    messageText = this._deviceAdapter.MessagesHandlerWrapper.LogMessage(message).Text;
                }
                else
                {
                    messageText = errorMessage.GetMessageText();
                }

                throw new COMException(messageText);
            }

            return variantName;
        }

        /// <summary>
        /// A link counts as available when the adapter resolves the short name to a non-null
        /// interface.
        /// </summary>
        public bool IsLogicalLinkAvailable(string shortName)
        {
            return this._deviceAdapter.GetInternalLLInterface(shortName) != null;
        }

        /// <summary>
        /// Forwarded directly; unlike RenameDatabase, no flag is set and no adapter-side entry is
        /// touched.
        /// </summary>
        public void RemoveDatabase(string databaseName)
        {
            DeviceAccessForPropertyPage.RemoveDatabase(databaseName);
        }

        public void RemoveSelectedVehicle()
        {
            DeviceAccessForPropertyPage.RemoveSelectedVehicle();
        }

        /// <summary>
        /// The device is renamed first. Only when both names are non-null is the adapter's database
        /// entry renamed and a variable description rebuild requested for the next finish. The
        /// entry is looked up by its old name, so it must still carry that name when this runs.
        /// </summary>
        public void RenameDatabase(string oldDbName, string newDbName)
        {
            DeviceAccessForPropertyPage.RenameDatabase(oldDbName, newDbName);

            if (newDbName != null && oldDbName != null)
            {
                this._deviceAdapter.DatabasesManagement.DiagnosticsDatabases.Item(oldDbName).SetName(newDbName);
                this._generalFlagTracker.DatabaseVarDescModification = true;
            }
        }

        /// <summary>
        /// Selects the first envread whose unique name equals envreadName, using ordinal,
        /// case-sensitive string equality. If no entry matches, nothing is selected and no error is
        /// raised.
        /// </summary>
        public void SelectEnvread(string logicalLink, string parametrizedService, string envreadName)
        {
            IDSParameterizedService parameterizedServiceInternal = GetParametrizedService(logicalLink, parametrizedService);
            foreach (IDSParameterizedEnvread envreadService in parameterizedServiceInternal.ParameterizedEnvreads)
            {
                if (envreadService.UniqueName.Equals(envreadName))
                {
                    envreadService.Select();
                    break;
                }
            }
        }

        /// <summary>
        /// Same search as SelectEnvread, over the service's fault-clear-all entries.
        /// </summary>
        public void SelectFaultClearAll(string logicalLink, string parametrizedService, string faultClearAllName)
        {
            IDSParameterizedService parameterizedServiceInternal = GetParametrizedService(logicalLink, parametrizedService);
            foreach (IDSParameterizedFaultclearAll faultclearAllService in parameterizedServiceInternal.ParameterizedFaultclearAlls)
            {
                if (faultclearAllService.UniqueName.Equals(faultClearAllName))
                {
                    faultclearAllService.Select();
                    break;
                }
            }
        }

        /// <summary>
        /// Same search as SelectEnvread, over the service's fault-clear-single entries.
        /// </summary>
        public void SelectFaultClearSingle(string logicalLink, string parametrizedService, string faultClearSingleName)
        {
            IDSParameterizedService parameterizedServiceInternal = GetParametrizedService(logicalLink, parametrizedService);
            foreach (IDSParameterizedFaultclearSingle faultclearSingleService in parameterizedServiceInternal.ParameterizedFaultclearSingles)
            {
                if (faultclearSingleService.UniqueName.Equals(faultClearSingleName))
                {
                    faultclearSingleService.Select();
                    break;
                }
            }
        }

        /// <summary>
        /// A changed vehicle marks parameterized services for reload at the next
        /// ExecuteCommandFinish. The device receives a selection holding a clone of the given
        /// vehicle data, not the caller's instance.
        /// </summary>
        public void SelectVehicle(IVehicleInformationData vehicleData, bool vehicleChanged)
        {
            if (vehicleChanged)
            {
                this._generalFlagTracker.ParametrizedServicesNeedToBeReloaded = true;
            }

            ISelectedVehicleData newSelVehicleData = new SelectedVehicleData
            {
                Selected = true,
                SelectedVehicle = vehicleData.Clone()
            };
            DeviceAccessForPropertyPage.SetSelectedVehicle(newSelVehicleData);
        }

        /// <summary>
        /// Does nothing when the link has no protocol parameter set; the comparams are then not
        /// stored.
        /// </summary>
        public void SerializeComparams(string logicalLinkName, IComparamDatas comparamDatas)
        {
            IDSDiagnosticItemProtocolParameterSet protocolParameterSet = GetComparamsInternal(logicalLinkName);
            protocolParameterSet?.SerializeValues(comparamDatas);
        }

        /// <summary>
        /// The bool is sent as 1 or 0; errors go through HandleCOMException under the SetOdxVersion
        /// label.
        /// </summary>
        public void SetAutomaticOdxVersionDetection(string databaseName, bool automaticOdxVersionDetection)
        {
            try
            {
                this.DeviceAccessForPropertyPage.SetAutomaticOdxVersionDetection(databaseName, automaticOdxVersionDetection ? 1 : 0);
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "SetOdxVersion");
            }
        }

        public void SetAutomaticOdxVersionDetection(bool automaticOdxVersionDetection)
        {
            this.SetAutomaticOdxVersionDetection(string.Empty, automaticOdxVersionDetection);
        }

        /// <summary>
        /// Nothing happens unless dirtyFlag or updateViAndLl is set. In that case services are
        /// marked for reload, the info goes to diagnostics management with the three flags as 1 or
        /// 0 plus a trailing 0, and OnDatabaseChanged is raised. Example: dirtyFlag false,
        /// databaseFilesDirty true, updateViAndLl false makes no device call.
        /// </summary>
        public void SetDatabaseInfoToDevice(bool dirtyFlag, bool databaseFilesDirty, string databaseName, bool updateViAndLl)
        {
            if (dirtyFlag || updateViAndLl)
            {
                this._generalFlagTracker.ParametrizedServicesNeedToBeReloaded = true;
            }

            if (dirtyFlag || updateViAndLl)
            {
                string diagDeviceName;
                this.DeviceAccessForPropertyPage.GetDiagDeviceName(out diagDeviceName);

                this.DiagnosticsManagementAccess.SetOdxDatabaseInfo2(
                    diagDeviceName,
                    databaseName,
                    dirtyFlag ? 1 : 0,
                    databaseFilesDirty ? 1 : 0,
                    updateViAndLl ? 1 : 0,
                    0);

                if (OnDatabaseChanged != null)
                {
                    OnDatabaseChanged();
                }
            }
        }

        /// <summary>
        /// Ignored without error when the adapter does not resolve the link name.
        /// </summary>
        public void SetDefaultParametrizedService(string logicalLinkName, string defaultService)
        {
            IDSLogicalLink linkInternal = this._deviceAdapter.GetInternalLLInterface(logicalLinkName);
            if (linkInternal != null)
            {
                linkInternal.ParameterizedServices.DefaultItem = defaultService;
            }
        }

        public void SetGlobalConnectionCheck(IConnectionCheckData connectionCheckData)
        {
            DeviceConnectionCheckProvider.GlobalConnectionCheckData = connectionCheckData;
        }

        /// <summary>
        /// A selection change marks services for reload. Link data is written with the hide and
        /// VarDesc flags as 1 or 0, then the four variable description settings follow. The boolean
        /// result of that second call is discarded, so a handled COM error there is not reported to
        /// the caller.
        /// </summary>
        public void SetLogicalLinksInfoToDevice(ILogicalLinkDatas logicalLinkDatas, bool hideFunctionalGroupFlag, bool createVarDescFlag, bool logicalLinksSelectionChanged, bool useProtocol, bool generateDTCVariables, bool useBaseVariantShortName, bool addAdditionalMeasurementsForParameters)
        {
            if (logicalLinksSelectionChanged)
            {
                this._generalFlagTracker.ParametrizedServicesNeedToBeReloaded = true;
            }

            this.DeviceAccessForPropertyPage.SetLogicalLinksDataBaseInfo(hideFunctionalGroupFlag ? 1 : 0, createVarDescFlag ? 1 : 0, logicalLinkDatas);
            SetVariableDescriptionConfiguration(
                useProtocol,
                generateDTCVariables,
                useBaseVariantShortName,
                addAdditionalMeasurementsForParameters);
        }

        /// <summary>
        /// A null template removes the stored template for the database; a non-null one is passed
        /// to the device to be stored.
        /// </summary>
        public void SetOdxTemplate(string databaseName, IOdxTemplateInernal odxTemplate)
        {
            try
            {
                if (odxTemplate != null)
                {
                    this.DeviceAccessForPropertyPage.SetOdxTemplate(databaseName, odxTemplate);
                }
                else
                {
                    this.DeviceAccessForPropertyPage.RemoveOdxTemplate(databaseName);
                }
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "SetOdxTemplate");
            }
        }

        public void SetOdxTemplate(IOdxTemplateInernal odxTemplate)
        {
            this.SetOdxTemplate(string.Empty, odxTemplate);
        }

        public void SetOdxVersion(OdxVersionType odxVersion)
        {
            this.SetOdxVersion(string.Empty, odxVersion);
        }

        /// <summary>
        /// Failures go through HandleCOMException; the method returns nothing to signal them.
        /// </summary>
        public void SetOdxVersion(string databaseName, OdxVersionType odxVersion)
        {
            try
            {
                this.DeviceAccessForPropertyPage.SetOdxVersion(databaseName, odxVersion);
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "SetOdxVersion");
            }
        }

        public void SetOptimizeDatabase(bool optimizeDatabase)
        {
            this.SetOptimizeDatabase(string.Empty, optimizeDatabase);
        }

        /// <summary>
        /// Sends 1 or 0 for the flag and logs errors under the OptimizeDatabase label.
        /// </summary>
        public void SetOptimizeDatabase(string databaseName, bool optimizedDatabase)
        {
            try
            {
                this.DeviceAccessForPropertyPage.SetOptimizeDatabase(databaseName, optimizedDatabase ? 1 : 0);
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "OptimizeDatabase");
            }
        }

        /// <summary>
        /// Same as SetOptimizeDatabase, for the 201 setting, and logs under the same
        /// OptimizeDatabase label.
        /// </summary>
        public void SetOptimizeDatabase201(string databaseName, bool optimizedDatabase)
        {
            try
            {
                this.DeviceAccessForPropertyPage.SetOptimizeDatabase201(databaseName, optimizedDatabase ? 1 : 0);
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "OptimizeDatabase");
            }
        }

        public void SetOptimizeDatabase201(bool optimizeDatabase)
        {
            this.SetOptimizeDatabase201(string.Empty, optimizeDatabase);
        }

        public void SetPropertyValueToDevice(string propertyName, object value)
        {
            // Passed straight to the platform, with no exception handling.
            this._deviceAdapter.Platform.SetDevicePropertyValue(propertyName, value);
        }

        public void SetTransformatorVersion(string transformatorVersion)
        {
            this.SetTransformatorVersion(string.Empty, transformatorVersion);
        }

        /// <summary>
        /// Failures go through HandleCOMException under the TransformatorVersion label, which the
        /// getter also uses.
        /// </summary>
        public void SetTransformatorVersion(string databaseName, string transformatorVersion)
        {
            try
            {
                this.DeviceAccessForPropertyPage.SetTransformatorVersion(databaseName, transformatorVersion);
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "TransformatorVersion");
            }
        }

        /// <summary>
        /// Returns true when the device took the four values, each sent as 1 or 0, and false after
        /// a handled COM error. The flag tracker's old values are not changed here.
        /// </summary>
        public bool SetVariableDescriptionConfiguration(bool useProtocol, bool generateDTCMeasurments, bool useBaseVariantConfiguration, bool addAdditionalMeasurementsForParameters)
        {
            try
            {
                this.DeviceAccessForPropertyPage.SetVariableDescriptionConfiguration(useProtocol ? 1 : 0, generateDTCMeasurments ? 1 : 0, useBaseVariantConfiguration ? 1 : 0, addAdditionalMeasurementsForParameters ? 1 : 0);
                return true;
            }
            catch (COMException ex)
            {
                this._deviceAdapter.HandleCOMException(ex, "SetVariableDescriptionConfiguration");
            }

            return false;
        }

        /// <summary>
        /// Sets the database VarDesc flag once a modified file that OdxFileHelper reports as
        /// relevant is seen. After that, later files skip the check. Example: file A unmodified and
        /// file B modified, both relevant, leave the flag false after A and true after B.
        /// </summary>
        private void CheckVarDescReloadNeeded(PmECUDiagnostics2DatabaseFile file)
        {
            if (!this._generalFlagTracker.DatabaseVarDescModification && OdxFileHelper.IsVarDescRelevantFile(file.Name, file.Extension) && file.ModificationType != ModifyFileFlag.None)
            {
                this._generalFlagTracker.DatabaseVarDescModification = true;
            }
        }

        IDSDiagnosticItemProtocolParameterSet GetComparamsInternal(string logicalLinkName)
        {
            // Callers must pass a name the adapter resolves, since the link is used without a null
            // check. A null result therefore means only that the resolved link has no protocol
            // parameter set.
            return this._deviceAdapter.GetInternalLLInterface(logicalLinkName).ProtocolParameterSet;
        }

        /// <summary>
        /// The device's file state becomes ModificationType, the value GenerateDBProjectFolder
        /// later sends back as State.
        /// </summary>
        PmECUDiagnostics2DatabaseFile GetExtensionFileFromInternalFile(IFileData internalFile, PmECUDiagnostics2DatabaseBase database)
        {
            return new PmECUDiagnostics2DatabaseFile(internalFile.Path, internalFile.Date, database)
            {
                ModificationType = internalFile.State
            };
        }

        /// <summary>
        /// Each logical link receives this helper, the adapter's UI helper, device state access and
        /// message handler, and the caller's selection object.
        /// </summary>
        PmECUDiagnostics2LogicalLink GetExtensionLlFromInternalLl(ILogicalLinkData internalLogicalLink, PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection)
        {
            return new PmECUDiagnostics2LogicalLink(internalLogicalLink, this._deviceAdapter.UiHelper, this, this._deviceAdapter.DeviceStateAccess, this._deviceAdapter.MessagesHandlerWrapper, logicalLinkSelection);
        }

        PmECUDiagnostics2Vehicle GetExtensionVehicleFromInternalVehicle(IVehicleInformationData internalVehicle)
        {
            // Device state access is passed for two constructor parameters, followed by the
            // adapter's error handler and this helper.
            return new PmECUDiagnostics2Vehicle(internalVehicle, this._deviceAdapter.DeviceStateAccess, this._deviceAdapter.DeviceStateAccess, this._deviceAdapter.ErrorHandler, this);
        }

        /// <summary>
        /// Linear search by unique name using ordinal, case-sensitive equality; returns null when
        /// no service matches. The link is used without a null check, so the link name must resolve
        /// on the adapter.
        /// </summary>
        IDSParameterizedService GetParametrizedService(string logicalLinkName, string parametrizedService)
        {
            IDSLogicalLink internalLogicalLink = this._deviceAdapter.GetInternalLLInterface(logicalLinkName);
            foreach (IDSParameterizedService parameterizedService in internalLogicalLink.ParameterizedServices)
            {
                if (parameterizedService.ParameterizedServiceUniqueName.Equals(parametrizedService))
                {
                    return parameterizedService;
                }
            }

            return null;
        }
    }
}
