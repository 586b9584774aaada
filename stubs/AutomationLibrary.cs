// Stand-in for the host's automation type library (torneTec.PlatformManagement.Automation): the COM automation
// interfaces that the extension's objects implement for automation clients, and the automation enums.
using System;
using System.Collections;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{
    public interface IPmCANChannels
    {
    }

    public interface IPmCANInterfaceSearchAttributes
    {
    }

    public interface IPmCANInterfaceVendors
    {
    }

    public interface IPmCANSelectedChannel
    {
    }

    public interface IPmInheritanceSettings
    {
    }

    public interface IPmECUDiagnostics2ActiveLogicalLink
    {
        string ShortName { get; }
        string LongName { get; }
        string Description { get; }
        string DisplayName { get; }
        ECUDiagnosticsLogicalLinkType Type { get; }
        ECUDiagnosticsProtocol Protocol { get; }
        ECUDiagnosticsPhysicalConnection PhysicalConnection { get; }
        IPmECUDiagnostics2Services Services { get; }
        IPmECUDiagnostics2Jobs SingleECUJobs { get; }
        IPmECUDiagnostics2ControlPrimitives ControlPrimitives { get; }
        IPmECUDiagnostics2FunctionalClasses FunctionalClasses { get; }
        IPmECUDiagnostics2ConfiguredFaultreadServices ConfiguredFaultreadServices { get; }
        IPmECUDiagnostics2FaultreadServiceConfiguration FaultreadServiceConfiguration { get; }
        IPmECUDiagnostics2FlashSessions FlashSessions { get; }
        IPmECUDiagnostics2ProtocolParameterSet ProtocolParameterSet { get; }
        IPmECUDiagnostics2ComParamsConfiguration ComParamsConfiguration { get; }
        IPmECUDiagnostics2ConnectionCheckSettings ConnectionCheckSettings { get; }
        IPmECUDiagnostics2SecurityAccessSettings SecurityAccessSettings { get; }
    }

    public interface IPmECUDiagnostics2ConnectionCheckSettings
    {
        bool CyclicConnectionStateCheckEnabled { get; set; }
        bool ExecuteStartCommEnabled { get; set; }
        bool ExecuteTesterPresentEnabled { get; set; }
        IPmECUDiagnostics2TesterPresentConfiguration TesterPresentConfiguration { get; }
        void Reset();
    }

    public interface IPmECUDiagnostics2ConnectionCheckSelection
    {
    }

    public interface IPmECUDiagnostics2ConnectionCheckWithCustomPDUAnyResponse
    {
    }

    public interface IPmECUDiagnostics2ConnectionCheckWithCustomPDUPositiveResponse
    {
    }

    public interface IPmECUDiagnostics2ConnectionCheckWithCustomPDUSpecifiedResponse
    {
    }

    public interface IPmECUDiagnostics2ConnectionCheckWithServiceSemantic
    {
    }

    public interface IPmECUDiagnostics2ControlPrimitiveResponse
    {
        DateTime ResponseTimeStamp { get; }
        ECUDiagnosticsResponseType ResponseType { get; }
    }

    public interface IPmECUDiagnostics2ControlPrimitivesResponses
    {
        int Count { get; }
        IEnumerator GetEnumerator();
        DateTime ExecutionTimeStamp { get; }
        string LogicalLinkName { get; }
        ECUDiagnosticsRequestStatus RequestState { get; }
        string ControlPrimitiveName { get; }
    }

    public interface IPmCANInterfaceSelection
    {
        bool AutomaticAssignment { get; set; }
        IPmCANChannels AvailableChannels { get; }
        IPmCANInterfaceSearchAttributes InterfaceSearchAttributes { get; }
        IPmCANSelectedChannel SelectedChannel { get; }
        IPmCANInterfaceVendors Vendors { get; }
    }

    public interface IPmECUDiagnostics2ActiveLogicalLinks : IEnumerable
    {
        bool Contains(Object Item);
        new IEnumerator GetEnumerator();
        IPmECUDiagnostics2ActiveLogicalLink Item(Object Index);
        IPmECUDiagnostics2GlobalConnectionCheckSettings ConnectionCheckSettings { get; }
        int Count { get; }
    }

    public interface IPmECUDiagnostics2ComParam
    {
        object ActiveValue { get; }
        string Class { get; }
        object ConfiguredValue { get; set; }
        string Description { get; }
        string LongName { get; }
        object ODXValue { get; }
        ECUDiagnosticsRadixType Radix { get; }
        string ShortName { get; }
        ECUDiagnosticsParameterType Type { get; }
        string Unit { get; }
        object ValueRestrictions { get; }
    }

    public interface IPmECUDiagnostics2ComParams
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2ComParam Item(object Index);
        void ResetConfiguredValuesToODXValues();
        int Count { get; }
    }

    public interface IPmECUDiagnostics2ComParamsConfiguration
    {
        void Update();
        IPmECUDiagnostics2ComParams ComParams { get; }
        bool UseConfiguredValuesEnabled { get; set; }
    }

    public interface IPmECUDiagnostics2ConfiguredFaultreadService
    {
        IPmECUDiagnostics2FaultclearAllResponses ClearAllDTCs();
        IPmECUDiagnostics2FaultclearSingleResponses ClearDTC(object DTC);
        IPmECUDiagnostics2FaultreadResponses ReadDTCs();
        IPmECUDiagnostics2EnvreadResponses ReadDTCsWithEnvironmentData();
        IPmECUDiagnostics2EnvreadResponses ReadEnvironmentData(object DTC);
        string Description { get; }
        string DisplayName { get; }
        IPmECUDiagnostics2FaultreadService FaultreadServiceConfiguration { get; }
        IPmECUDiagnostics2ActiveLogicalLink LogicalLink { get; }
        string LongName { get; }
        string ShortName { get; }
        string UniqueName { get; }
    }

    public interface IPmECUDiagnostics2ConfiguredFaultreadServices
    {
        bool Contains(object Item);
        System.Collections.IEnumerator GetEnumerator();
        IPmECUDiagnostics2ConfiguredFaultreadService Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2ControlPrimitive
    {
        IPmECUDiagnostics2ControlPrimitivesResponses Execute();
        string Description { get; }
        IPmECUDiagnostics2FunctionalClasses FunctionalClasses { get; }
        IPmECUDiagnostics2ActiveLogicalLink LogicalLink { get; }
        string LongName { get; }
        IPmECUDiagnostics2RequestParameters RequestParameters { get; }
        string Semantic { get; }
        string ShortName { get; }
    }

    public interface IPmECUDiagnostics2ControlPrimitives
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2ControlPrimitive Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2Database
    {
        void Update();
        bool AutomaticOdxVersionDetectionEnabled { get; set; }
        IPmECUDiagnostics2DatabaseFiles DatabaseFiles { get; }
        string Name { get; set; }
        OdxVersionType OdxVersion { get; set; }
        bool OptimizeDatabaseEnabled { get; set; }
        IPmECUDiagnostics2DatabaseTemplateSelection TemplateSelection { get; }
        IPmECUDiagnostics2VehicleSelection VehicleSelection { get; }
    }

    public interface IPmECUDiagnostics2DatabaseConfiguration
    {
        IPmECUDiagnostics2Database Activate();
        bool Active { get; }
        IPmECUDiagnostics2DatabaseConfigurationFiles DatabaseFiles { get; }
        string Name { get; }
    }

    public interface IPmECUDiagnostics2DatabaseConfigurationFiles
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2DatabaseFile Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2DatabaseConfigurations
    {
        IPmECUDiagnostics2DatabaseConfiguration Add(string DatabaseName);
        bool Contains(object Obj);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2DatabaseConfiguration Item(object Index);
        void Remove(object Item);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2DatabaseFile
    {
        DateTime Date { get; }
        string Extension { get; }
        string Name { get; }
        string SourcePath { get; }
    }

    public interface IPmECUDiagnostics2DatabaseFiles
    {
        IPmECUDiagnostics2DatabaseFile Add(string SourcePath);
        void AddFilesFromDirectory(string DirectoryPath);
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2DatabaseFile Item(object Index);
        void Remove(object Item);
        void RemoveAll();
        int Count { get; }
    }

    public interface IPmECUDiagnostics2DatabaseTemplate
    {
        IPmECUDiagnostics2SelectedDatabaseTemplate Select();
        string Description { get; }
        bool IsSelected { get; }
        string Name { get; }
        string OdxVersion { get; }
        string SourcePath { get; }
        string Version { get; }
    }

    public interface IPmECUDiagnostics2DatabaseTemplates
    {
        bool Contains(object Obj);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2DatabaseTemplate Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2DatabaseTemplateSelection
    {
        IPmECUDiagnostics2DatabaseTemplates BuiltInTemplates { get; }
        IPmECUDiagnostics2DatabaseTemplates CustomTemplates { get; }
        IPmECUDiagnostics2SelectedDatabaseTemplate SelectedTemplate { get; }
    }

    public interface IPmECUDiagnostics2DiagnosticsSettings
    {
        bool CyclicConnectionStateCheck { get; set; }
        bool DiagComParameterLimitsCheck { get; set; }
        bool ExecuteStartCommDuringConnectionCheck { get; set; }
        bool ExecuteTesterPresentDuringConnectionCheck { get; set; }
    }

    public interface IPmECUDiagnostics2DTC
    {
        string Description { get; }
        string DisplayTroubleCode { get; }
        int DTCNumber { get; }
        int Level { get; }
        string LongName { get; }
        IPmECUDiagnostics2ResponseParameters Parameters { get; }
        string ShortName { get; }
        string Text { get; }
    }

    public interface IPmECUDiagnostics2DTCs
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2DTC Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2Envread
    {
        void Select();
        string Description { get; }
        string DisplayName { get; }
        bool IsSelected { get; }
        string LongName { get; }
        string ShortName { get; }
        string UniqueName { get; }
    }

    public interface IPmECUDiagnostics2EnvreadResponse
    {
        IPmECUDiagnostics2DTCs DTCs { get; }
        IPmECUDiagnostics2ErrorInformation ErrorInformation { get; }
        IPmECUDiagnostics2ServiceResponseRequestParameters RequestParameters { get; }
        int[] RequestPDU { get; }
        IPmECUDiagnostics2ServiceResponseParameters ResponseParameters { get; }
        int[] ResponsePDU { get; }
        DateTime ResponseTimeStamp { get; }
        ECUDiagnosticsResponseType ResponseType { get; }
    }

    public interface IPmECUDiagnostics2EnvreadResponses
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2EnvreadResponse Item(object Item);
        int Count { get; }
        string EnvreadServiceUniqueName { get; }
        DateTime ExecutionTimeStamp { get; }
        string FaultreadServiceUniqueName { get; }
        string LogicalLinkName { get; }
        ECUDiagnosticsRequestStatus RequestState { get; }
    }

    public interface IPmECUDiagnostics2Envreads
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2Envread GetSelectedEnvread();
        IPmECUDiagnostics2Envread Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2ErrorInformation
    {
        string ErrorText { get; }
    }

    public interface IPmECUDiagnostics2FaultclearAll
    {
        void Select();
        string Description { get; }
        string DisplayName { get; }
        bool IsSelected { get; }
        string LongName { get; }
        string ShortName { get; }
        string UniqueName { get; }
    }

    public interface IPmECUDiagnostics2FaultclearAllResponses
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2ServiceResponse Item(object Item);
        int Count { get; }
        DateTime ExecutionTimeStamp { get; }
        string FaultclearAllServiceUniqueName { get; }
        string FaultreadServiceUniqueName { get; }
        string LogicalLinkName { get; }
        ECUDiagnosticsRequestStatus RequestState { get; }
    }

    public interface IPmECUDiagnostics2FaultclearAlls
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2FaultclearAll GetSelectedFaultclearAll();
        IPmECUDiagnostics2FaultclearAll Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2FaultclearSingle
    {
        void Select();
        string Description { get; }
        string DisplayName { get; }
        bool IsSelected { get; }
        string LongName { get; }
        string ShortName { get; }
        string UniqueName { get; }
    }

    public interface IPmECUDiagnostics2FaultclearSingleResponses
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2ServiceResponse Item(object Item);
        int Count { get; }
        DateTime ExecutionTimeStamp { get; }
        string FaultclearSingleServiceUniqueName { get; }
        string FaultreadServiceUniqueName { get; }
        string LogicalLinkName { get; }
        ECUDiagnosticsRequestStatus RequestState { get; }
    }

    public interface IPmECUDiagnostics2FaultclearSingles
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2FaultclearSingle GetSelectedFaultclearSingle();
        IPmECUDiagnostics2FaultclearSingle Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2FaultreadResponse
    {
        IPmECUDiagnostics2DTCs DTCs { get; }
        IPmECUDiagnostics2ErrorInformation ErrorInformation { get; }
        IPmECUDiagnostics2ServiceResponseRequestParameters RequestParameters { get; }
        int[] RequestPDU { get; }
        IPmECUDiagnostics2ServiceResponseParameters ResponseParameters { get; }
        int[] ResponsePDU { get; }
        DateTime ResponseTimeStamp { get; }
        ECUDiagnosticsResponseType ResponseType { get; }
    }

    public interface IPmECUDiagnostics2FaultreadResponses
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2FaultreadResponse Item(object Item);
        int Count { get; }
        DateTime ExecutionTimeStamp { get; }
        string FaultreadServiceUniqueName { get; }
        string LogicalLinkName { get; }
        ECUDiagnosticsRequestStatus RequestState { get; }
    }

    public interface IPmECUDiagnostics2FaultreadService
    {
        string Description { get; }
        string DisplayName { get; }
        IPmECUDiagnostics2Envreads EnvreadServices { get; }
        IPmECUDiagnostics2FaultclearAlls FaultclearAllServices { get; }
        IPmECUDiagnostics2FaultclearSingles FaultclearSingleServices { get; }
        string LongName { get; }
        string ShortName { get; }
        string UniqueName { get; }
    }

    public interface IPmECUDiagnostics2FaultreadServiceConfiguration
    {
        IPmECUDiagnostics2FaultreadServices FaultreadServices { get; }
    }

    public interface IPmECUDiagnostics2FaultreadServices
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2FaultreadService Item(object Index);
        int Count { get; }
        IPmECUDiagnostics2FaultreadService DefaultItem { get; }
    }

    public interface IPmECUDiagnostics2FlashDataBlock
    {
        string DataFile { get; set; }
        string Description { get; }
        bool Latebound { get; }
        string LongName { get; }
        string ShortName { get; }
    }

    public interface IPmECUDiagnostics2FlashDataBlocks
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2FlashDataBlock Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2FlashOptions
    {
        bool FlashJobContainsStartCommunication { get; set; }
    }

    public interface IPmECUDiagnostics2FlashSession
    {
        void Cancel();
        void ExecuteAsync();
        IPmECUDiagnostics2FlashDataBlocks DataBlocks { get; }
        string Description { get; }
        IPmECUDiagnostics2RequestParameters InputParameters { get; }
        IPmECUDiagnostics2ActiveLogicalLink LogicalLink { get; }
        string LongName { get; }
        IPmECUDiagnostics2FlashOptions Options { get; }
        IPmECUDiagnostics2FlashSessionResponses Responses { get; }
        string ShortName { get; }
        ECUDiagnosticsPrimitiveState State { get; }
    }

    public interface IPmECUDiagnostics2FlashSessionResponse
    {
        IPmECUDiagnostics2ErrorInformation ErrorInformation { get; }
        IPmECUDiagnostics2ResponseRequestParameters InputParameters { get; }
        IPmECUDiagnostics2ResponseParameters OutputParameters { get; }
        DateTime ResponseTimeStamp { get; }
        ECUDiagnosticsResponseType ResponseType { get; }
    }

    public interface IPmECUDiagnostics2FlashSessionResponses
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2FlashSessionResponse Item(object Index);
        int Count { get; }
        DateTime ExecutionTimeStamp { get; }
        string FlashSessionName { get; }
        string LogicalLinkName { get; }
        ECUDiagnosticsRequestStatus RequestState { get; }
    }

    public interface IPmECUDiagnostics2FlashSessions
    {
        bool Contains(object Item);
        System.Collections.IEnumerator GetEnumerator();
        IPmECUDiagnostics2FlashSession Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2FloatingPointValueRestrictions
    {
        double LowerLimit { get; }
        double UpperLimit { get; }
    }

    public interface IPmECUDiagnostics2FunctionalClass
    {
        IPmECUDiagnostics2ControlPrimitives ControlPrimitives { get; }
        string Description { get; }
        string LongName { get; }
        IPmECUDiagnostics2Services Services { get; }
        string ShortName { get; }
        IPmECUDiagnostics2Jobs SingleECUJobs { get; }
    }

    public interface IPmECUDiagnostics2FunctionalClasses
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2FunctionalClass Item(object Item);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2GeneralSettings
    {
        bool SupportsResumeOnlineCalibrationBehavior(OnlineCalibrationBehavior Behavior);
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior Behavior);
        AutomaticReconnectBehavior AutomaticReconnectBehavior { get; set; }
        bool DisplayStatusInformation { get; set; }
        bool EnablePlatform { get; set; }
        OnlineCalibrationBehavior ResumeOnlineCalibrationBehavior { get; set; }
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }
    }

    public interface IPmECUDiagnostics2GlobalConnectionCheckSettings
    {
        bool CyclicConnectionStateCheckEnabled { get; set; }
        bool ExecuteStartCommEnabled { get; set; }
        bool ExecuteTesterPresentEnabled { get; set; }
    }

    public interface IPmECUDiagnostics2IntegerValueRestrictions
    {
        long LowerLimit { get; }
        long UpperLimit { get; }
    }

    public interface IPmECUDiagnostics2Job
    {
        IPmECUDiagnostics2JobResponses Execute();
        string Description { get; }
        IPmECUDiagnostics2FunctionalClasses FunctionalClasses { get; }
        IPmECUDiagnostics2RequestParameters InputParameters { get; }
        IPmECUDiagnostics2ActiveLogicalLink LogicalLink { get; }
        string LongName { get; }
        string Semantic { get; }
        string ShortName { get; }
    }

    public interface IPmECUDiagnostics2JobResponse
    {
        IPmECUDiagnostics2ErrorInformation ErrorInformation { get; }
        IPmECUDiagnostics2ResponseRequestParameters InputParameters { get; }
        IPmECUDiagnostics2ResponseParameters OutputParameters { get; }
        DateTime ResponseTimeStamp { get; }
        ECUDiagnosticsResponseType ResponseType { get; }
    }

    public interface IPmECUDiagnostics2JobResponses
    {
        bool Contains(Object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2JobResponse Item(Object Item);
        int Count { get; }
        DateTime ExecutionTimeStamp { get; }
        String JobName { get; }
        String LogicalLinkName { get; }
        ECUDiagnosticsRequestStatus RequestState { get; }
    }

    public interface IPmECUDiagnostics2Jobs
    {
        bool Contains(Object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2Job Item(Object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2LengthValueRestrictions
    {
        int MaximumLength { get; }
        int MinimumLength { get; }
    }

    public interface IPmECUDiagnostics2LogicalLink
    {
        void Deselect();
        void Select();
        string Description { get; }
        string DisplayName { get; }
        object InterfaceSelection { get; }
        bool IsSelected { get; }
        string LongName { get; }
        IPmECUDiagnostics2LogicalLink Parent { get; }
        ECUDiagnosticsPhysicalConnection PhysicalConnection { get; set; }
        ECUDiagnosticsProtocol Protocol { get; set; }
        string ShortName { get; }
        ECUDiagnosticsLogicalLinkType Type { get; }
        IPmECUDiagnostics2VariantIdentification VariantIdentification { get; }
    }

    public interface IPmECUDiagnostics2LogicalLinks
    {
        bool Contains(object Item);
        System.Collections.IEnumerator GetEnumerator();
        IPmECUDiagnostics2LogicalLink Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2LogicalLinkSelection
    {
        void Update();
        IPmECUDiagnostics2ActiveLogicalLinks ActiveLogicalLinks { get; }
        bool CreateVariableDescriptionForSelectedLogicalLinks { get; set; }
        IPmECUDiagnostics2LogicalLinks LogicalLinks { get; }
        IPmECUDiagnostics2VariableDescriptionConfiguration VariableDescriptionConfiguration { get; }
    }

    public interface IPmECUDiagnostics2ParameterErrorInformation
    {
        string ErrorText { get; }
    }

    public interface IPmECUDiagnostics2Platform
    {
        bool CanStartMeasurement();
        bool CanStartOnlineCalibration();
        bool CanStopMeasurement();
        bool CanStopOnlineCalibration();
        void Connect();
        void Disconnect();
        void StartMeasurement();
        void StartOnlineCalibration();
        void StopMeasurement();
        void StopOnlineCalibration();
        IPmECUDiagnostics2Database ActiveDiagnosticsDatabase { get; }
        IPmECUDiagnostics2ActiveLogicalLinks ActiveLogicalLinks { get; }
        object ActiveVariableDescription { get; }
        PlatformCalibrationState CalibrationState { get; }
        Capabilities Capabilities { get; }
        ConnectionState ConnectionState { get; }
        IPmECUDiagnostics2DatabaseConfigurations DiagnosticsDatabases { get; }
        IPmECUDiagnostics2DiagnosticsSettings DiagnosticsSettings { get; }
        string DisplayName { get; }
        IPmECUDiagnostics2GeneralSettings GeneralSettings { get; }
        IPmInheritanceSettings InheritanceSettings { get; }
        bool IsAssignable { get; }
        IPmECUDiagnostics2LogicalLinkSelection LogicalLinkSelection { get; }
        MeasurementState MeasurementState { get; }
        string Name { get; }
        PlugState PlugState { get; }
        PlatformProposedCalibrationState ProposedCalibrationState { get; }
        PlatformType Type { get; }
        string UniqueName { get; }
        object VariableDescriptions { get; }
        IPmECUDiagnostics2VehicleSelection VehicleSelection { get; }
    }

    public interface IPmECUDiagnostics2ProtocolParameterSet
    {
        IPmECUDiagnostics2ProtocolParameterSetResponse Update();
        IPmECUDiagnostics2ResponseParameters ActiveValues { get; }
        IPmECUDiagnostics2ActiveLogicalLink LogicalLink { get; }
        IPmECUDiagnostics2RequestParameters ProtocolParameters { get; }
    }

    public interface IPmECUDiagnostics2ProtocolParameterSetResponse
    {
        IPmECUDiagnostics2ErrorInformation ErrorInformation { get; }
        DateTime ExecutionTimeStamp { get; }
        string LogicalLinkName { get; }
        IPmECUDiagnostics2ResponseRequestParameters RequestParameters { get; }
        ECUDiagnosticsRequestStatus RequestState { get; }
        IPmECUDiagnostics2ResponseParameters ResponseParameters { get; }
        DateTime ResponseTimeStamp { get; }
        ECUDiagnosticsResponseType ResponseType { get; }
    }

    public interface IPmECUDiagnostics2RequestParameter
    {
        object DefaultValue { get; }
        string Description { get; }
        bool IsKEYParameter { get; }
        bool IsReadOnly { get; }
        string LongName { get; }
        string Path { get; }
        ECUDiagnosticsRadixType Radix { get; }
        string Semantic { get; }
        string ShortName { get; }
        ECUDiagnosticsParameterType Type { get; }
        string Unit { get; }
        ECUDiagnosticsValidityType Validity { get; }
        object Value { get; set; }
        object ValueRestrictions { get; }
    }

    public interface IPmECUDiagnostics2RequestParameters
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2RequestParameter Item(object Item);
        void ResetToDefault();
        int Count { get; }
    }

    public interface IPmECUDiagnostics2ResponseParameter
    {
        string Description { get; }
        IPmECUDiagnostics2ParameterErrorInformation ErrorInformation { get; }
        string LongName { get; }
        string Path { get; }
        ECUDiagnosticsRadixType Radix { get; }
        string Semantic { get; }
        string ShortName { get; }
        ECUDiagnosticsParameterType Type { get; }
        string Unit { get; }
        ECUDiagnosticsValidityType Validity { get; }
        object Value { get; }
        object ValueRestrictions { get; }
    }

    public interface IPmECUDiagnostics2ResponseParameters
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2ResponseParameter Item(object Item);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2ResponseRequestParameter
    {
        string Description { get; }
        string LongName { get; }
        string Path { get; }
        ECUDiagnosticsRadixType Radix { get; }
        string Semantic { get; }
        string ShortName { get; }
        ECUDiagnosticsParameterType Type { get; }
        string Unit { get; }
        ECUDiagnosticsValidityType Validity { get; }
        object Value { get; }
    }

    public interface IPmECUDiagnostics2ResponseRequestParameters
    {
        bool Contains(object Item);
        System.Collections.IEnumerator GetEnumerator();
        IPmECUDiagnostics2ResponseRequestParameter Item(object Item);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2SecurityAccessSettings
    {
        void Reset();
        ECUDiagnosticsSecurityAccessExecutionBehavior ExecutionBehavior { get; set; }
    }

    public interface IPmECUDiagnostics2SelectedDatabaseTemplate
    {
        void Deselect();
        string Description { get; }
        string Name { get; }
        string OdxVersion { get; }
        string SourcePath { get; }
        ECUDiagnosticsDatabaseTemplateTypes Type { get; }
        string Version { get; }
    }

    public interface IPmECUDiagnostics2SelectedVehicle
    {
        string Description { get; }
        IPmECUDiagnostics2LogicalLinkSelection LogicalLinkSelection { get; }
        string LongName { get; }
        string ShortName { get; }
    }

    public interface IPmECUDiagnostics2Service
    {
        IPmECUDiagnostics2ServiceResponses Execute();
        IPmECUDiagnostics2ServiceResponses ExecuteUsingCustomPDU(object PDU);
        string Description { get; }
        IPmECUDiagnostics2FunctionalClasses FunctionalClasses { get; }
        IPmECUDiagnostics2ActiveLogicalLink LogicalLink { get; }
        string LongName { get; }
        IPmECUDiagnostics2ServiceRequestParameters RequestParameters { get; }
        int[] RequestPDU { get; }
        string Semantic { get; }
        int ServiceID { get; }
        string ShortName { get; }
    }

    public interface IPmECUDiagnostics2ServiceRequestParameter
    {
        int BitLength { get; }
        int BitPosition { get; }
        int BytePosition { get; }
        object DefaultValue { get; }
        string Description { get; }
        bool IsKEYParameter { get; }
        bool IsReadOnly { get; }
        string LongName { get; }
        string Path { get; }
        ECUDiagnosticsRadixType Radix { get; }
        string Semantic { get; }
        string ShortName { get; }
        ECUDiagnosticsParameterType Type { get; }
        string Unit { get; }
        ECUDiagnosticsValidityType Validity { get; }
        object Value { get; set; }
        object ValueRestrictions { get; }
    }

    public interface IPmECUDiagnostics2ServiceRequestParameters
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2ServiceRequestParameter Item(object Index);
        void ResetToDefault();
        int Count { get; }
    }

    public interface IPmECUDiagnostics2ServiceResponse
    {
        IPmECUDiagnostics2ErrorInformation ErrorInformation { get; }
        IPmECUDiagnostics2ServiceResponseRequestParameters RequestParameters { get; }
        int[] RequestPDU { get; }
        IPmECUDiagnostics2ServiceResponseParameters ResponseParameters { get; }
        int[] ResponsePDU { get; }
        DateTime ResponseTimeStamp { get; }
        ECUDiagnosticsResponseType ResponseType { get; }
    }

    public interface IPmECUDiagnostics2ServiceResponseParameter
    {
        IPmECUDiagnostics2DTC AdditionalDTCInformation { get; }
        int BitLength { get; }
        int BitPosition { get; }
        int BytePosition { get; }
        string Description { get; }
        IPmECUDiagnostics2ParameterErrorInformation ErrorInformation { get; }
        string LongName { get; }
        string Path { get; }
        ECUDiagnosticsRadixType Radix { get; }
        string Semantic { get; }
        string ShortName { get; }
        ECUDiagnosticsParameterType Type { get; }
        string Unit { get; }
        ECUDiagnosticsValidityType Validity { get; }
        object Value { get; }
        object ValueRestrictions { get; }
    }

    public interface IPmECUDiagnostics2ServiceResponseParameters
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2ServiceResponseParameter Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2ServiceResponseRequestParameter
    {
        int BitLength { get; }
        int BitPosition { get; }
        int BytePosition { get; }
        string Description { get; }
        string LongName { get; }
        string Path { get; }
        ECUDiagnosticsRadixType Radix { get; }
        string Semantic { get; }
        string ShortName { get; }
        ECUDiagnosticsParameterType Type { get; }
        string Unit { get; }
        ECUDiagnosticsValidityType Validity { get; }
        object Value { get; }
    }

    public interface IPmECUDiagnostics2ServiceResponseRequestParameters
    {
        bool Contains(object Item);
        System.Collections.IEnumerator GetEnumerator();
        IPmECUDiagnostics2ServiceResponseRequestParameter Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2ServiceResponses
    {
        bool Contains(object Item);
        IEnumerator GetEnumerator();
        IPmECUDiagnostics2ServiceResponse Item(object Item);
        int Count { get; }
        DateTime ExecutionTimeStamp { get; }
        string LogicalLinkName { get; }
        ECUDiagnosticsRequestStatus RequestState { get; }
        string ServiceName { get; }
    }

    public interface IPmECUDiagnostics2Services
    {
        bool Contains(object Item);
        System.Collections.IEnumerator GetEnumerator();
        IPmECUDiagnostics2Service Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2TesterPresentConfiguration
    {
        string[] AvailableSemantics { get; }
        object RequestPDU { get; set; }
        object ResponsePDU { get; set; }
        string Semantic { get; set; }
        ECUDiagnosticsTesterPresentBehavior TesterPresentBehavior { get; set; }
    }

    public interface IPmECUDiagnostics2TexttableRestrictions
    {
        bool Contains(string Item);
        System.Collections.IEnumerator GetEnumerator();
        string Item(object Item);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2UnsignedIntegerValueRestrictions
    {
        ulong LowerLimit { get; }
        ulong UpperLimit { get; }
    }

    public interface IPmECUDiagnostics2VariableDescriptionConfiguration
    {
        bool GenerateDTCVariables { get; set; }
        bool UseECUBaseVariantNameInsteadOfECUVariantNameEnabled { get; set; }
        bool UseProtocolInformation { get; set; }
    }

    public interface IPmECUDiagnostics2VariantIdentification
    {
        IPmECUDiagnostics2LogicalLink IdentifyVariant();
        IPmECUDiagnostics2LogicalLink IdentifiedVariant { get; }
    }

    public interface IPmECUDiagnostics2Vehicle
    {
        IPmECUDiagnostics2SelectedVehicle Select();
        string Description { get; }
        bool IsSelected { get; }
        string LongName { get; }
        string ShortName { get; }
    }

    public interface IPmECUDiagnostics2Vehicles
    {
        bool Contains(object Item);
        System.Collections.IEnumerator GetEnumerator();
        IPmECUDiagnostics2Vehicle Item(object Index);
        int Count { get; }
    }

    public interface IPmECUDiagnostics2VehicleSelection
    {
        IPmECUDiagnostics2SelectedVehicle SelectedVehicle { get; }
        IPmECUDiagnostics2Vehicles Vehicles { get; }
    }

    public enum ConnectionState
    {
        Disconnected = 0, CONNECTIONSTATE_DISCONNECTED = 0, DISCONNECTED = 0, EccsOffline = 0, Idle = 0,
        Connected = 1, CS_Online = 1, EccsOnline = 1, eCON_STATE_CONNECTED = 1, eLsConnected = 1,
    }

    public enum PlugState { Plugged = 0, Unplugged = 1 }

    public enum MeasurementState { MeasurementStateOffline = 0, MeasurementStateOnline = 1, MS_STARTED = 1 }

    public enum PlatformCalibrationState { PlatformCalibrationStateOffline = 0, PlatformCalibrationStateOnline = 1, PCS_STARTED = 1 }

    public enum PlatformProposedCalibrationState { }

    public enum PlatformType { }

    public enum Capabilities { }

    public enum OnlineCalibrationBehavior { ApplyCalValuesFromRAMToMemory, StartUnplugged }

    public enum AutomaticReconnectBehavior { OnOpen, UserActivity }

    public enum ECUDiagnosticsDatabaseTemplateTypes { Builtin = 0, Custom = 1, ECUDiagnosticsDatabaseTemplateTypesCustom = 1 }

    public enum ECUDiagnosticsLogicalLinkType
    {
        Protocol = 0, ProtocolLogicalLink = 0, IECUProtocol = 0,
        FunctionalGroup = 1, FunctionalGroupLogicalLink = 1, IECUFunctionalGroup = 1,
        BaseVariant = 2, EcuBaseVariantLogicalLink = 2, IECUBaseVariant = 2, EQUIPMENT = 2,
        Variant = 3, VARIANT = 3, EcuVariantLogicalLink = 3, IECUVariant = 3, ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_VARIANT = 3,
        IDENTIFIEDVARIANT = 4,
        ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_LOGICAL_ECU = 5,
        ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_GATEWAY_DATABASE = 6,
        ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_GATEWAY_MODEL = 7,
        DiagLinkCAN = 8, DiagLinkEthernet = 9, DiagLinkFlexRay = 10, DiagLinkLIN = 11,
        eDCecudiagCanBusExt = 12,
    }

    public enum ECUDiagnosticsParameterType
    {
        NotSet = 0,
        ECUDiagnosticsParameterTypeInteger = 1, IntegerParameter = 1, NumericalValue = 1,
        ECUDiagnosticsParameterTypeFloat = 2, FloatingPoint = 2, FloatingPointParameter = 2,
        ECUDiagnosticsParameterTypeString = 3, StringParameter = 3, MasterRuleDynamic = 3,
        ECUDiagnosticsParameterTypeBytefield = 4, ByteArrayParameter = 4, PDUParameter = 4, MasterRuleFixedLength = 4, eEDUserChangeable = 4,
        ECUDiagnosticsParameterTypeText = 5, Texttable = 5,
        edpt_DTC = 6,
    }

    /// <summary>Physical connection of a logical link; the values the screens offer carry their display names.</summary>
    public enum ECUDiagnosticsPhysicalConnection
    {
        [LocalizableEnumDescription(nameof(EnumTexts.NotSet), EnumTexts.Name, EnumTexts.Assembly)] NotSet = 0,
        [LocalizableEnumDescription(nameof(EnumTexts.NotSet), EnumTexts.Name, EnumTexts.Assembly)] eDCecudiagPhysicalConnectionNone = 0,
        ECU_DIAGNOSTICS_PHYSICALCONNECTION_DONOTCARE = 1,
        [LocalizableEnumDescription(nameof(EnumTexts.CAN), EnumTexts.Name, EnumTexts.Assembly)] CAN = 2,
        [LocalizableEnumDescription(nameof(EnumTexts.CAN), EnumTexts.Name, EnumTexts.Assembly)] ecuDiagnosticsPhysicalConnection_CAN = 2,
        [LocalizableEnumDescription(nameof(EnumTexts.CAN), EnumTexts.Name, EnumTexts.Assembly)] ECUDiagnosticsPhysicalConnection_VCICAN = 2,
        [LocalizableEnumDescription(nameof(EnumTexts.KLine), EnumTexts.Name, EnumTexts.Assembly)] K_Line = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.KLine), EnumTexts.Name, EnumTexts.Assembly)] ecuDiagnosticsPhysicalConnection_KLine = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.KLine), EnumTexts.Name, EnumTexts.Assembly)] ECUDiagnosticsPhysicalConnection_isKLine = 3,
        ecuDiagnosticsPhysicalConnection_FlexRay = 4, ECUDiagnosticsPhysicalConnection_FlexRay = 4,
        [LocalizableEnumDescription(nameof(EnumTexts.Ethernet), EnumTexts.Name, EnumTexts.Assembly)] Ethernet = 5,
        [LocalizableEnumDescription(nameof(EnumTexts.Ethernet), EnumTexts.Name, EnumTexts.Assembly)] LAN = 5,
        [LocalizableEnumDescription(nameof(EnumTexts.Ethernet), EnumTexts.Name, EnumTexts.Assembly)] ecuDiagnosticsPhysicalConnection_Ethernet = 5,
        [LocalizableEnumDescription(nameof(EnumTexts.Ethernet), EnumTexts.Name, EnumTexts.Assembly)] ECUDiagnosticsPhysicalConnection_DoIp = 5,
        ECUDiagnosticsPhysicalConnection_AUTOSAR = 6,
        LOGFILE = 7,
    }

    public enum ECUDiagnosticsPrimitiveState { ECUDiagnosticsPrimitiveState_Idle = 0, UeIdle = 0, UeExecute = 1 }

    /// <summary>Protocol of a logical link; the values the screens offer or the device reports carry their display names.</summary>
    public enum ECUDiagnosticsProtocol
    {
        [LocalizableEnumDescription(nameof(EnumTexts.NotSet), EnumTexts.Name, EnumTexts.Assembly)] NotSet = 0,
        [LocalizableEnumDescription(nameof(EnumTexts.NotSet), EnumTexts.Name, EnumTexts.Assembly)] ecuDiagnosticsProtocol_UNDEF = 0,
        ECU_DIAGNOSTICS_PROTOCOL_DONOTCARE = 1,
        [LocalizableEnumDescription(nameof(EnumTexts.UDSonCAN), EnumTexts.Name, EnumTexts.Assembly)] UDSonCAN = 2,
        [LocalizableEnumDescription(nameof(EnumTexts.UDSonCAN), EnumTexts.Name, EnumTexts.Assembly)] ECUDiagnosticsProtocol_UDS = 2,
        [LocalizableEnumDescription(nameof(EnumTexts.KWP2000), EnumTexts.Name, EnumTexts.Assembly)] KWP2000S = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.KWP2000), EnumTexts.Name, EnumTexts.Assembly)] ECUDiagnosticsProtocol_KWP2000 = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.KWP2000), EnumTexts.Name, EnumTexts.Assembly)] ecuDiagnosticsProtocol_KWP = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.KWP2000), EnumTexts.Name, EnumTexts.Assembly)] K_Line = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.KWP2000), EnumTexts.Name, EnumTexts.Assembly)] eKWP2000D2 = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.KWP2000), EnumTexts.Name, EnumTexts.Assembly)] eKWP2000D20 = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.KWP2000), EnumTexts.Name, EnumTexts.Assembly)] eKWP2000D3 = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.KWP2000), EnumTexts.Name, EnumTexts.Assembly)] eKWP2000D4 = 3,
        [LocalizableEnumDescription(nameof(EnumTexts.UDSonLIN), EnumTexts.Name, EnumTexts.Assembly)] UDSonLIN = 4,
        [LocalizableEnumDescription(nameof(EnumTexts.KWP2000onCAN), EnumTexts.Name, EnumTexts.Assembly)] KWP2KOnCAN = 5,
        [LocalizableEnumDescription(nameof(EnumTexts.LocalFlash), EnumTexts.Name, EnumTexts.Assembly)] LocalFlash = 6,
        ECUDiagnosticsProtocol_OBD2 = 7,
        ECUDiagnosticsProtocol_Generic = 8,
        ECUDiagnosticsProtocol_SCP = 9,
        ECUDiagnosticsProtocol_FlexRayEnabledUDS = 10,
        [LocalizableEnumDescription(nameof(EnumTexts.UDSonIP), EnumTexts.Name, EnumTexts.Assembly)] ECUDiagnosticsProtocol_IPv4_UDS = 11,
        ecuDiagnosticsProtocol_GMLAN = 12,
        ecuDiagnosticsProtocol_AUTOSAR4 = 13,
        ecuDiagnosticsProtocol_SAEJ1939 = 14,
        ecuDiagnosticsProtocol_HIS = 15,
        ecuDiagnosticsProtocol_ClassicAUTOSAR = 16,
    }

    public enum ECUDiagnosticsRadixType { ECUDiagnosticsRadixDecimal = 0, ECUDiagnosticsRadixHexadecimal = 1, ECUDiagnosticsRadixBinary = 2 }

    public enum ECUDiagnosticsRequestStatus
    {
        Undefined = 0,
        InProgress = 1, requestPending = 1,
        Succeeded = 2, Success = 2, requestSuccess = 2,
        Failed = 3, Error = 3, requestFailed = 3, ecuDiagnosticsRequestStatusError = 3,
        Canceled = 4, Cancelled = 4, requestCanceled = 4,
    }

    public enum ECUDiagnosticsResponseType
    {
        Unknown = 0, EcuDiagnosticsResponseTypeUnknown = 0,
        Positive = 1,
        Negative = 2,
        Error = 3, ECUDiagnosticsResponseTypeError = 3, EcuDiagnosticsResponseTypeError = 3, UActiveDiagnosticError = 3,
        Timeout = 4,
        ResponseSuppressed = 5,
        Info = 6,
        ecuDiagnosticsResponseTypeMissing = 7,
    }

    public enum ECUDiagnosticsSecurityAccessExecutionBehavior { }

    public enum ECUDiagnosticsTesterPresentBehavior
    {
        SendProtocolSpecificTesterPresentService, ExecuteServiceWithSpecifiedSemantic, SendPDUAcceptAnyResponse,
        SendPDUAcceptPositiveResponse, SendPDUAcceptSpecifiedResponsePDU,
    }

    public enum ECUDiagnosticsValidityType { Valid, Invalid, InvalidType, Missing, NotEqual, TooHigh, TooLow, NotSet }

    public enum ModifyOdxFileFlag { ModifyOdxFileFlagNotActive, ModifyOdxFileFlagNew, ModifyOdxFileFlagModify, ModifyOdxFileFlagDelete }

    public enum OdxVersionType
    {
        Undefined = 0, unknown = 0, Version_Undefined = 0, ODX_NONE = 0,
        V201 = 1, ODX_2_0_1 = 1, OdxClassic2_X = 1, OdxVersion201 = 1, Version_2_0_1 = 1,
        V220 = 2, OdxVersion220 = 2, Version_2_2_0 = 2, eOdxVersion2_2_0 = 2,
    }

    /// <summary>The host's display names of the automation enum values, read through <see cref="LocalizableEnumDescription"/>.</summary>
    internal static class EnumTexts
    {
        internal const string Name = "torneTec.PlatformManagement.Automation.EnumTexts", Assembly = "torneTec.Stubs";

        internal static string NotSet => "Not set";

        internal static string CAN => "CAN";

        internal static string KLine => "K-Line";

        internal static string Ethernet => "Ethernet";

        internal static string UDSonCAN => "UDS on CAN";

        internal static string KWP2000 => "KWP2000 on K-Line";

        internal static string UDSonLIN => "UDS on LIN";

        internal static string KWP2000onCAN => "KWP2000 on CAN";

        internal static string LocalFlash => "Local flash";

        internal static string UDSonIP => "UDS on IP";
    }
}
