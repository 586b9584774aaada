using System.Collections.Generic;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker;
using torneTec.PlatformObjects.KLine;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Access to the configuration of the diagnostics device: databases, vehicles, logical links, comparams,
    /// connection checks and parametrized services.
    /// </summary>
    public interface IDeviceConfigurationAccess
    {
        /// <summary>Occurs when the active database changed.</summary>
        event DatabaseChanged OnDatabaseChanged;

        /// <summary>Occurs when the infos of the active database are read.</summary>
        event DatabaseChanged OnGetActiveDatabaseInfos;

        /// <summary>Gets the display mode of numeric values.</summary>
        DiagnosticsDefaultNumericDisplayMode DisplayModeFlags { get; }

        /// <summary>Gets the tracker of the configuration changes.</summary>
        IGeneralFlagTracker GeneralFlagTracker { get; }

        /// <summary>Gets the state of the diagnostics server.</summary>
        ServerStates ServerState { get; }

        void AddDatabase(string databaseName);

        bool DeviceHasVariableDescription();

        void ExecuteCommandCancel(bool valuesChanged);

        void ExecuteCommandFinish();

        void ExecuteCommandFinish(bool varDescRelevantModification, bool removeOnlyBackup);

        /// <summary>
        /// databasePath is an out parameter, so it is always assigned on a normal return.
        /// </summary>
        void GenerateDBProjectFolder(string databaseName, List<PmECUDiagnostics2DatabaseFile> completeFileList, bool useI2SFormatFlag, out string databasePath);

        /// <summary>
        /// ComparamsConfiguration calls this only while the link is connected and has comparams,
        /// and matches entries by ShortNamePath.
        /// </summary>
        IComparamDatas GetActiveComparamValues(string logicalLinkName);

        bool GetAutomaticOdxVersionDetection();

        bool GetAutomaticOdxVersionDetection(string databaseName);

        IReadOnlyList<string> GetAvailableEthernetInterfaces();

        IEnumerable<KLineChannelIdentity> GetAvailableKLineChannels();

        /// <summary>
        /// Receives the current comparam datas of the link. Callers copy each returned Class only
        /// onto comparams whose ShortNamePath they already hold.
        /// </summary>
        IComparamDatas GetComparamClasses(string logicalLinkName, IComparamDatas comparamDatas);

        torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces.DataInterfaces.IHardwareInterfaceBase GetConnectedInterfaceInfos(string logicalLinkName);

        void GetDatabaseInfoFromDevice(string databaseName, out List<PmECUDiagnostics2DatabaseFile> databasefiles, PmECUDiagnostics2DatabaseBase database);

        /// <summary>
        /// The count is returned separately from the array of names.
        /// </summary>
        void GetDatabases(out int numberOfDatabase, out string[] databaseNames);

        void GetDBProjectFolder(out string databasePath);

        void GetDBProjectFolder(out string databasePath, string databaseName);

        string GetDefaultParametrizedService(string logicalLinkName);

        List<PmECUDiagnostics2Envread> GetEnvreadServices(string logicalLinkName, string parametrizedService);

        List<PmECUDiagnostics2FaultclearAll> GetFaultClearAllServices(string logicalLinkName, string parametrizedService);

        List<PmECUDiagnostics2FaultclearSingle> GetFaultClearSingleServices(string logicalLinkName, string parametrizedService);

        List<PmECUDiagnostics2FaultreadService> GetFaultReadServices(string logicalLinkName);

        IConnectionCheckData GetGlobalConnectionCheck();

        /// <summary>
        /// Both flags and the link list are out parameters; only logicalLinkSelection is passed in.
        /// </summary>
        void GetLogicalLinksInfoFromDevice(out bool hideProtocolFunctionalGroup, out bool createVarDesc, out List<PmECUDiagnostics2LogicalLink> logicalLinks, PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection);

        OdxTemplate GetOdxTemplate();

        OdxTemplate GetOdxTemplate(string databaseName);

        /// <summary>
        /// ComparamsConfiguration compares the result with eOdxVersion2_2_0 to choose the message
        /// for ambiguous comparams.
        /// </summary>
        OdxVersionType GetOdxVersion();

        OdxVersionType GetOdxVersion(string databaseName);

        bool GetOptimizeDatabase();

        bool GetOptimizeDatabase(string databaseName);

        bool GetOptimizeDatabase201();

        bool GetOptimizeDatabase201(string databaseName);

        DeviceExtensionBase GetPlatform();

        object GetPropertyValueFromDevice(string propertyName);

        /// <summary>
        /// The result carries the ComparamsHandling as well as the values. Its count may differ
        /// from the count of the protocol parameter set.
        /// </summary>
        IComparamDatas GetSerializedComparamValues(string logicalLinkName);

        string GetTransformatorVersion();

        bool GetVariableDescriptionConfiguration(out bool useProtocol, out bool generateDTCMeasurments, out bool useBaseVariantShortName, out bool addMeasurementsAdditionalToParameters);

        void GetVehicleInformationsFromDevice(out string selectedVehicleName, out List<PmECUDiagnostics2Vehicle> vehicleList);

        string IdentifyVariant(ILogicalLinkData logicalLink);

        void RemoveDatabase(string databaseName);

        void RemoveSelectedVehicle();

        void RenameDatabase(string oldDbName, string newDbName);

        void SelectEnvread(string logicalLink, string parametrizedService, string envreadName);

        void SelectFaultClearAll(string logicalLink, string parametrizedService, string faultClearAllName);

        void SelectFaultClearSingle(string logicalLink, string parametrizedService, string faultClearSingleName);

        void SelectVehicle(IVehicleInformationData vehicleData, bool vehicleChanged);

        /// <summary>
        /// The datas include the ComparamsHandling. ComparamsConfiguration calls this after every
        /// reload and after applying initial values.
        /// </summary>
        void SerializeComparams(string logicalLinkName, IComparamDatas comparamDatas);

        void SetAutomaticOdxVersionDetection(bool automaticOdxVersionDetection);

        void SetAutomaticOdxVersionDetection(string databaseName, bool automaticOdxVersionDetection);

        void SetDatabaseInfoToDevice(bool dirtyFlag, bool databaseFilesDirty, string databaseName, bool updateViAndLl);

        void SetDefaultParametrizedService(string logicalLinkName, string defaultService);

        void SetGlobalConnectionCheck(IConnectionCheckData connectionCheckData);

        void SetLogicalLinksInfoToDevice(ILogicalLinkDatas logicalLinkDatas, bool hideFunctionalGroupFlag, bool createVarDescFlag, bool logicalLinksSelectionChanged, bool useProtocol, bool generateDTCVariables, bool useBaseVariantShortName, bool addAdditionalMeasurementsForParameters);

        void SetOdxTemplate(IOdxTemplateInernal odxTemplate);

        void SetOdxTemplate(string databaseName, IOdxTemplateInernal odxTemplate);

        void SetOdxVersion(OdxVersionType odxVersion);

        void SetOdxVersion(string databaseName, OdxVersionType odxVersion);

        void SetOptimizeDatabase(bool optimizeDatabase);

        void SetOptimizeDatabase(string databaseName, bool optimizedDatabase);

        void SetOptimizeDatabase201(bool optimizeDatabase);

        void SetOptimizeDatabase201(string databaseName, bool optimizedDatabase);

        void SetPropertyValueToDevice(string propertyName, object value);

        void SetTransformatorVersion(string transformatorVersion);

        void SetTransformatorVersion(string databaseName, string transformatorVersion);
    }
}
