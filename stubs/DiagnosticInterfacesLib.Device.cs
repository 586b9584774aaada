// Stand-in for the diagnostics device's COM interop interfaces (torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib,
// torneTec.DiagnosticsInterfaces): what the device implements and the extension calls, and the event and result
// interfaces the extension implements and the device calls. Plain interfaces; the device stand-in implements them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Enumerations;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DataInterfaces;
using torneTec.PlatformObjects.KLine;

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib
{
    /// <summary>The diagnostics device: its logical links.</summary>
    public interface IDSDiagDevice
    {
        IEnumerable<IDSLogicalLink> LogicalLinks { get; }
    }

    /// <summary>The device's general diagnostics settings and state.</summary>
    public interface IDSDiagDeviceDiagnostics
    {
        string OdxDatabaseName { get; set; }

        ServerStates ServerState { get; }

        /// <summary>The host's diagnostics management (an <c>IDSCDiagMngDeviceAccess</c>).</summary>
        object DiagnosticsManagement { get; }

        DisplayNameFlags DisplayName { get; }

        DisplayModeFlags DisplayRadix { get; }

        int DeviceActiveFlag { get; }

        void DeselectProject(out int result);

        void SignalAdded(string rasterName, string variableName);
    }

    /// <summary>The device's configuration: databases, vehicle, logical links, ODX settings, interfaces.</summary>
    public interface IDSDiagDevicePropertyPage
    {
        void GetDiagDeviceName(out string deviceName);

        void GetDatabases(out int numberOfDatabases, out string[] databaseNames);

        void AddDatabase(string databaseName);

        void RemoveDatabase(string databaseName);

        void RenameDatabase(string oldDatabaseName, string newDatabaseName);

        void ExistVariableDescription(out int variableDescriptionFlag);

        void GetVehicleInformations(out ISelectedVehicleData selectedVehicle, out IVehicleInformationDatas vehicles);

        void GetSelectedVehicle(out ISelectedVehicleData selectedVehicle);

        void SetSelectedVehicle(ISelectedVehicleData selectedVehicle);

        void RemoveSelectedVehicle();

        void GetLogicalLinksDataBaseInfo(out int hideProtocolFunctionalGroupFlag, out int createVariableDescriptionFlag, out ILogicalLinkDatas logicalLinks);

        void SetLogicalLinksDataBaseInfo(int hideProtocolFunctionalGroupFlag, int createVariableDescriptionFlag, ILogicalLinkDatas logicalLinks);

        string IdentifyVariant(ILogicalLinkData logicalLink);

        void GetVariableDescriptionConfiguration(out int useProtocol, out int generateDtcMeasurements, out int useBaseVariantShortName, out int addMeasurementsAdditionalToParameters);

        void SetVariableDescriptionConfiguration(int useProtocol, int generateDtcMeasurements, int useBaseVariantShortName, int addMeasurementsAdditionalToParameters);

        /// <summary>Fills <paramref name="odxTemplate"/> with the template of the database (no name if there is none).</summary>
        void GetOdxTemplate(string databaseName, OdxTemplate odxTemplate);

        void SetOdxTemplate(string databaseName, IOdxTemplateInernal odxTemplate);

        void RemoveOdxTemplate(string databaseName);

        void GetOdxVersion(string databaseName, ref OdxVersion odxVersion);

        void SetOdxVersion(string databaseName, OdxVersion odxVersion);

        void GetAutomaticOdxVersionDetection(string databaseName, out int automatic);

        void SetAutomaticOdxVersionDetection(string databaseName, int automatic);

        void GetOptimizeDatabase(string databaseName, out int optimize);

        void SetOptimizeDatabase(string databaseName, int optimize);

        void GetOptimizeDatabase201(string databaseName, out int optimize);

        void SetOptimizeDatabase201(string databaseName, int optimize);

        void GetTransformatorVersion(string databaseName, out string transformatorVersion);

        void SetTransformatorVersion(string databaseName, string transformatorVersion);

        void GetAvailableEthernetInterfaces(string options, out int count, out string[] interfaces);

        void GetAvailableKLineChannels(out int count, out KLineChannelIdentity[] channels);

        void GetConnectedInterfaceInfos(string logicalLinkName, out IHardwareInterfaceBase connectedInterface);

        void GetVendorNameFromCANAPI(uint interfaceType, ref string vendorName);

        void GetInterfaceNameFromCANAPI(uint interfaceType, ref string interfaceName);

        void GetIntefaceTypeFromCANAPI(string vendorName, string interfaceName, ref uint interfaceType);
    }

    /// <summary>The device's flash sessions of a logical link and their execution.</summary>
    public interface IDSDiagDeviceFlashEcu
    {
        bool IsExecutionRunning { get; }

        void GetLogicalLinkNames(out int count, out string[] shortNames, out string[] displayNames, out string selectedLogicalLink);

        void SerializeLogicalLinkName(string logicalLinkName);

        void GetFlashSessionsForLogicalLink(string logicalLinkName, out int count, out string[] shortNames, out string[] uniqueNames, out string[] longNames, out string[] descriptions, out string selectedFlashSession);

        void SerializeFlashSessionForLogicalLink(string logicalLinkName, string flashSessionName);

        void GetFlashJobRefFromFlashSession(string logicalLinkName, string flashSessionName, ref string flashJobName);

        void GetFlashDataForFlashSession(string logicalLinkName, string flashSessionName, out string[] blockNames, out string[] uniqueNames, out string[] longNames, out string[] displayNames, out string[] fileNames, out string[] dataNames, out int[] lateBound, int resetToDefaults);

        void SerializeFlashDataForFlashSession(string logicalLinkName, string flashSessionName, int count, string[] dataNames, string[] fileNames);

        void HasFlashJobInludeStartCommunication(string logicalLinkName, string flashSessionName, out int includeStartCommunication, int resetToDefaults);

        void SerializeFlashJobInludeStartCommunication(string logicalLinkName, string flashSessionName, int includeStartCommunication);

        void RequestParametersChanged(string logicalLinkName, string flashSessionName, int count, string[] paths, object[] values, out IDSRequestParameters parameters, int resetToDefaults);

        void SerializeInputParameter(string logicalLinkName, string flashSessionName, int count, string[] paths, object[] values);

        void ExecuteFlashSession(string logicalLinkName, string flashSessionName, int blockCount, string[] blockNames, string[] fileNames, int[] lateBound, int parameterCount, string[] paths, object[] values, int startCommunication, IDSDiagnosticResult result);

        IDSDiagnosticExecuteAccessor GetExecuteAccessor(string logicalLinkName, string flashSessionName);
    }

    /// <summary>The names every device object has.</summary>
    public interface IDSNamedObject
    {
        string ShortName { get; }

        string LongName { get; }

        string Description { get; }
    }

    /// <summary>A logical link of the device with its diagnostic objects.</summary>
    public interface IDSLogicalLink
    {
        string ShortName { get; }

        LogicalLinkConnectionState ConnectionState { get; }

        IDSParameterizedServices ParameterizedServices { get; }

        IDSDiagnosticItemProtocolParameterSet ProtocolParameterSet { get; }

        IDSDiagnosticsServices DiagnosticsServices { get; }

        IDSControlPrimitives ControlPrimitives { get; }

        IDSDiagnosticJobs DiagnosticJobs { get; }

        IDSDiagnosticItemServices HexService { get; }

        IDSDiagnosticItemPrimitives StartComm { get; }

        IDSConnectionCheckOptions ConnectionCheckOptions { get; }

        void ExecuteHexService(double cyclicTime, object pdu, IDSDiagnosticResult result, out IDSDiagnosticExecuteAccessor executeAccessor);

        /// <summary>Per DTC an object[] of description, fault types, display trouble code, level, long name, trouble code, short name, text.</summary>
        object[] GetDTCInformation(int[] dtcNumbers);
    }

    public interface IDSDiagnosticsServices : IEnumerable<IDSDiagnosticItemServices> { }

    public interface IDSControlPrimitives : IEnumerable<IDSDiagnosticItem> { }

    public interface IDSDiagnosticJobs : IEnumerable<IDSDiagnosticItemJobs> { }

    /// <summary>A service, job, control primitive or protocol parameter set of a logical link.</summary>
    public interface IDSDiagnosticItem : IDSNamedObject
    {
        void Execute(double cyclicTime, int count, string[] paths, object[] values, IDSDiagnosticResult result, out IDSDiagnosticExecuteAccessor executeAccessor);

        void RequestParametersChanged(int count, string[] paths, object[] values, string changedParameterPath, IDSRequestParameterChangedResult result);

        void GetShortNameFunctionalClasses(out int count, out string[] shortNames);

        void GetDisplayFunctionalClasses(ref int count, ref string[] displayNames);
    }

    public interface IDSDiagnosticItemServices : IDSDiagnosticItem
    {
        string Semantic { get; }

        int ServiceID { get; }

        void ExecuteSync(int count, string[] paths, object[] values, IDSDiagnosticResult result);

        void ExecutePduSync(object pdu, IDSDiagnosticResult result);

        void GetDisplayFunctionalClassesLongNames(ref int count, ref string[] longNames);

        void GetDisplayFunctionalClassesDescriptions(ref int count, ref string[] descriptions);
    }

    public interface IDSDiagnosticItemJobs : IDSDiagnosticItem
    {
        string Semantic { get; }

        DiagnosticsJobType JobType { get; }

        void GetDisplayFunctionalClassesLongNames(ref int count, ref string[] longNames);

        void GetDisplayFunctionalClassesDescriptions(ref int count, ref string[] descriptions);
    }

    public interface IDSDiagnosticItemPrimitives : IDSDiagnosticItem
    {
        string Semantic { get; }

        bool HasOperation { get; }

        bool SuppressPositiveResponse { get; }

        void GetDisplayFunctionalClassesLongNames(ref int count, ref string[] longNames);

        void GetDisplayFunctionalClassesDescriptions(ref int count, ref string[] descriptions);
    }

    /// <summary>The comparams of a logical link.</summary>
    public interface IDSDiagnosticItemProtocolParameterSet : IDSDiagnosticItem
    {
        IComparamDatas GetActiveValues();

        IComparamDatas GetSerializedValues();

        void SerializeValues(IComparamDatas comparamDatas);

        IComparamDatas GetComparamClasses(IComparamDatas comparamDatas);
    }

    /// <summary>A request parameter of a diagnostic item.</summary>
    public interface IDSRequestParameter
    {
        string ShortName { get; }

        string LongName { get; }

        string DisplayName { get; }

        string Description { get; }

        string ShortNamePath { get; }

        string DisplayPath { get; }

        string Semantic { get; }

        DataTypes ParameterType { get; }

        DisplayModeFlags DisplayMode { get; }

        string Unit { get; }

        object Value { get; }

        object DefaultValue { get; }

        object Min { get; }

        object Max { get; }

        int ReadOnly { get; }

        int BytePosition { get; }

        int BitPosition { get; }

        int Length { get; }

        IDSRangeInfo RangeInfo { get; }

        string ErrorText { get; }

        IDSRequestParameterOptions RequestParameterOptions { get; }
    }

    public interface IDSRequestParameters : IEnumerable<IDSRequestParameter>
    {
        int Count { get; }

        IDSRequestParameter this[int index] { get; }
    }

    /// <summary>The texttable values a request parameter offers.</summary>
    public interface IDSRequestParameterOptions
    {
        int Count { get; }

        IDSRequestParameterOption this[int index] { get; }
    }

    public interface IDSRequestParameterOption
    {
        string Text { get; }

        object Value { get; }
    }

    /// <summary>The range of a parameter value and how a value fits it.</summary>
    public interface IDSRangeInfo
    {
        object MinValue { get; }

        object MaxValue { get; }

        ValueRangeInformations ValueRangeInformation { get; }
    }

    /// <summary>A response parameter the device delivers with its results.</summary>
    public interface IDSDiagnosticParameter
    {
        string ShortName { get; }

        string LongName { get; }

        string DisplayName { get; }

        string Description { get; }

        string ShortPath { get; }

        string ShortNamePath { get; }

        DataTypes ParameterType { get; }

        string Unit { get; }

        object Value { get; }

        IDSRangeInfo RangeInfo { get; }
    }

    /// <summary>A response parameter with its position in the PDU.</summary>
    public interface IDSDiagnosticParameterExtended : IDSDiagnosticParameter
    {
        string Semantic { get; }

        int BytePosition { get; }

        int BitPosition { get; }

        int Length { get; }
    }

    /// <summary>Receives the results of an execution (implemented by the extension, called by the device).</summary>
    public interface IDSDiagnosticResult
    {
        void NewResults(int count, IDSDiagnosticParameter[] parameters, ResponseStateFlag responseState, DateTime time, string pdu);

        void RequestPDUChanged(string pdu, DateTime time);

        void RequestFinished();

        void RequestFailed(string errorInfo, long errorCode);

        void RequestCanceled();

        /// <summary>Reports the progress of a long execution (a flash session) in percent.</summary>
        void NewProgressState(int progress);
    }

    /// <summary>Receives the request parameters after a parameter change (implemented by the extension).</summary>
    public interface IDSRequestParameterChangedResult
    {
        void OnUpdateRequestParameters(IDSRequestParameters requestParameters, object pdu);

        void OnUpdateRequestParametersFailed();
    }

    /// <summary>Controls a running execution.</summary>
    public interface IDSDiagnosticExecuteAccessor
    {
        void Cancel();
    }

    public interface IDSParameterizedServices : IEnumerable<IDSParameterizedService>
    {
        string DefaultItem { get; set; }

        IDSParameterizedService this[string uniqueName] { get; }
    }

    /// <summary>A fault read service with its environment read and fault clear services.</summary>
    public interface IDSParameterizedService : IDSNamedObject
    {
        string DisplayName { get; }

        string ParameterizedServiceUniqueName { get; }

        int Selected { get; }

        IDSParameterizedEnvreads ParameterizedEnvreads { get; }

        IDSParameterizedFaultclearSingles ParameterizedFaultclearSingles { get; }

        IDSParameterizedFaultclearAlls ParameterizedFaultclearAlls { get; }

        void ExecuteReadDTC(IDSDiagnosticResult result, ref string[] externalParameters, ref IDSRequestParameters requestParameters, ref object pdu);

        void ExecuteClearAllDTCs(IDSDiagnosticResult result, out IDSRequestParameters requestParameters, out object pdu);

        void ExecuteClearSingleDTC(object dtc, IDSDiagnosticResult result, out IDSRequestParameters requestParameters, out object pdu);

        void ExecuteReadEnvironmentData(object dtc, IDSDiagnosticResult result, string[] externalParameters, object[] externalParameterValues, out IDSRequestParameters requestParameters, out object pdu);
    }

    public interface IDSParameterizedEnvread : IDSNamedObject
    {
        string DisplayName { get; }

        string UniqueName { get; }

        int Selected { get; }

        void Select();
    }

    public interface IDSParameterizedEnvreads : IEnumerable<IDSParameterizedEnvread>
    {
        IDSParameterizedEnvread Selected { get; }
    }

    public interface IDSParameterizedFaultclearSingle : IDSNamedObject
    {
        string DisplayName { get; }

        string UniqueName { get; }

        int Selected { get; }

        void Select();
    }

    public interface IDSParameterizedFaultclearSingles : IEnumerable<IDSParameterizedFaultclearSingle>
    {
        IDSParameterizedFaultclearSingle Selected { get; }
    }

    public interface IDSParameterizedFaultclearAll : IDSNamedObject
    {
        string DisplayName { get; }

        string UniqueName { get; }

        int Selected { get; }

        void Select();
    }

    public interface IDSParameterizedFaultclearAlls : IEnumerable<IDSParameterizedFaultclearAll>
    {
        IDSParameterizedFaultclearAll Selected { get; }
    }

    /// <summary>The connection check of a logical link.</summary>
    public interface IDSConnectionCheckOptions
    {
        IConnectionCheckData ConnectionCheckData { get; }

        void ResetToSerializedValues();

        void SerializeValues();
    }

    /// <summary>The device's global connection check.</summary>
    public interface IDeviceConnectionOptionsProvider
    {
        IConnectionCheckData GlobalConnectionCheckData { get; set; }
    }

    /// <summary>DTC and logical link events of the device (implemented by the extension).</summary>
    [Guid("1F81FE96-38C6-4C97-BF07-B03815600B1A")]
    public interface IDtcInstrumentEvents
    {
        void OnDTCDataChanged(string logicalLinkShortName, string parameterizedServiceUniqueName, int troubleCode);

        void OnDTCPropertyChanged(string logicalLinkShortName, string parameterizedServiceUniqueName);

        void OnDTCsChanged(string logicalLinkShortName, string parameterizedServiceUniqueName);

        void OnDisplayDefaultsChanged();

        void OnLogicalLinkChanged(string logicalLinkShortName, string parameterizedServiceUniqueName);

        void OnLogicalLinkCyclicUpdateEnabledChanged(string logicalLinkShortName, string parameterizedServiceUniqueName);

        void OnLogicalLinkDTCLockStateChanged(string logicalLinkShortName, string parameterizedServiceUniqueName);

        void OnLogicalLinksChanged();
    }

    /// <summary>Database and menu events of the device (implemented by the extension's platform).</summary>
    [Guid("D09238E7-8C98-4098-AC44-B9D5814B354D")]
    public interface IDiagExtensionEvents
    {
        void FirePropertyChanged(string propertyName);

        void OnActivateDatabase(string databaseName);

        void OnAddDatabase();

        void OnCheckBinaryDatabase(out uint newBinaryProjectWasCreated, out uint regenerateVariableDescription);

        void OnConfigureDatabase(string databaseName);

        void OnConfigureReadService(string readServiceUniqueName, string logicalLinkShortName);

        void OnMainWindowVisibleStateChanged(bool isVisible);

        void OnProtocolParameterSetExecuted(string logicalLinkName);

        void OnRemoveDatabase(string databaseName);

        void OnResetComparamAndConnectionCheckConfiguration(string logicalLinkName);

        void OnSelectDatabase(string databaseName);

        void OnSelectLL(string databaseName, string logicalLinkName);

        void OnStartFlashSessionMenuCommand();
    }

    public struct DSTStructDTCInformation { }

    public struct tagDSTStructLogicalLinks { }

    public struct tagDSTStructVehicleInfo { }
}

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DiagnosticsManagement
{
    /// <summary>The host's diagnostics management component.</summary>
    public interface IDiagnosticsManagementComponent
    {
        /// <summary>The automation object of diagnostics management (an <see cref="IDiagnosticsManagementEvents"/>).</summary>
        object DiagnosticsManagementAutomation { get; }
    }

    /// <summary>Raises the flash session events of diagnostics management to automation clients.</summary>
    public interface IDiagnosticsManagementEvents
    {
        void FireFlashSessionResponseReceived(object platform, object flashSession, object response);

        void FireFlashSessionTerminated(object platform, object flashSession);

        void FireFlashSessionProgressInfoReceived(object platform, object flashSession, int progress);
    }
}

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.VariableDescription
{
    /// <summary>Lets the device generate the variable description of a database.</summary>
    public interface IGenerateVariableDescription
    {
        void GenerateVariableDescription(string databaseName);
    }
}

namespace torneTec.DiagnosticsInterfaces
{
    using torneTec.Common.ECUDiagnostics.Base.LogicalLinkConfiguration;

    /// <summary>The host's diagnostics management as the device sees it: database folders and their files.</summary>
    public interface IDSCDiagMngDeviceAccess
    {
        bool IsMainWindowVisible { get; }

        int IsDeviceConfigurable(string deviceName, out string reason);

        void GenerateDBFolder(string deviceName, string databaseName, IFileDatas files, out string databasePath);

        void GetOdxDatabasePath(string deviceName, string databaseName, ref string databasePath);

        void GetRunTimeOdxDatabasePath(string deviceName, ref string databasePath);

        /// <summary>Returns the files of the database as <see cref="IFileDatas"/>.</summary>
        void GetOdxDatabaseInfoForDatabaseName(string deviceName, string databaseName, out object files);

        void SetOdxDatabaseInfo2(string deviceName, string databaseName, int dirty, int filesDirty, int updateVehicleAndLogicalLinks, int reserved);

        void StartHelp(int helpId);
    }
}
