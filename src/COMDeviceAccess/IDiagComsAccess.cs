using System.Collections.Generic;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.FlashDialog;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Access to the diagnostic communication of the device: services, jobs, control primitives, protocol parameter
    /// sets, fault memory, connection checks and flash sessions.
    /// </summary>
    public interface IDiagComsAccess
    {
        /// <summary>Gets a value indicating whether a flash session runs.</summary>
        bool IsFlashSessionRunning { get; }

        /// <summary>Gets the helper that shows the flash dialog.</summary>
        FlashEcu FlashDialogHelper { get; }

        PmECUDiagnostics2FaultclearSingleResponses ClearDTC(string logicalLinkName, string parameterizedServiceUniqueName, object dtc);

        PmECUDiagnostics2FaultclearAllResponses ClearDTCs(string logicalLinkName, string parameterizedServiceUniqueName);

        PmECUDiagnostics2ControlPrimitivesResponses ExecuteControlPrimitive(string logicalLinkName, PmECUDiagnostics2ControlPrimitive primitive);

        PmECUDiagnostics2FlashSessionResponses ExecuteFlashSessionAsync(PmECUDiagnostics2ActiveLogicalLink logicalLink, PmECUDiagnostics2FlashSession flashSession);

        /// <summary>
        /// The PDU is given as int values. ExecutePDU additionally names a service short name.
        /// </summary>
        PmECUDiagnostics2ServiceResponses ExecuteHexService(string logicalLinkName, int[] pdu);

        PmECUDiagnostics2JobResponses ExecuteJob(string logicalLinkName, PmECUDiagnostics2Job job);

        PmECUDiagnostics2ServiceResponses ExecutePDU(string logicalLinkName, string serviceShortName, int[] requestPDU);

        /// <summary>
        /// activeValuesManager is typed as IResponseListener, the interface for response, progress,
        /// cancellation, failure and finish notifications.
        /// </summary>
        PmECUDiagnostics2ProtocolParameterSetResponse ExecuteProtocolParameterSet(string logicalLinkName, PmECUDiagnostics2ProtocolParameterSet protocolParameterSet, List<ARequestParameter> requestParameters, IResponseListener activeValuesManager);

        PmECUDiagnostics2ServiceResponses ExecuteService(string logicalLinkName, PmECUDiagnostics2Service service);

        void FireFlashSessionProgressInfoReceived(PmECUDiagnostics2FlashSession flashSession, int progress);

        void FireFlashSessionResponseReceived(PmECUDiagnostics2FlashSession flashSession, PmECUDiagnostics2FlashSessionResponse response);

        void FireFlashSessionTerminated(PmECUDiagnostics2FlashSession flashSession);

        /// <summary>
        /// dtcs is passed by ref, so the caller's list may be replaced, not only its entries
        /// changed.
        /// </summary>
        void GetAdditionalDTCInformation(string logicalLinkName, ref List<PmECUDiagnostics2DTC> dtcs);

        List<PmECUDiagnostics2ControlPrimitive> GetControlPrimitivesForLogicalLink(string logicalLinkName);

        IDSDiagnosticExecuteAccessor GetExecuteAccessor(string logicalLinkShortName, string flashSessionShortName);

        List<PmECUDiagnostics2FlashDataBlock> GetFlashDataBlocksForFlashSession(string logicalLinkName, string flashSessionName);

        PmECUDiagnostics2Job GetFlashJobForLogicalLink(PmECUDiagnostics2ActiveLogicalLink logicalLink, PmECUDiagnostics2FlashSession flashSession);

        PmECUDiagnostics2FlashOptions GetFlashOptionsForFlashSession(PmECUDiagnostics2FlashSession flashSession);

        List<PmECUDiagnostics2FlashSession> GetFlashSessionsForLogicalLink(PmECUDiagnostics2ActiveLogicalLink logicalLink);

        PmECUDiagnostics2FunctionalClass GetFunctionalClass(string functionalClassName, string logicalLinkName, string diagComName, DiagDeviceExtension2Constants.DiagComTypes type);

        List<PmECUDiagnostics2Job> GetJobsForLogicalLink(string logicalLinkName);

        /// <summary>
        /// ComparamsConfiguration calls this twice per reload. It updates its user set from the
        /// first result and keeps the second as the default set.
        /// </summary>
        PmECUDiagnostics2ProtocolParameterSet GetProtocolParameterSetForLogicalLink(string logicalLinkName);

        IConnectionCheckData GetSerializedConnectionCheckValues(string logicalLinkName);

        List<PmECUDiagnostics2Service> GetServicesForLogicalLink(string logicalLinkName);

        PmECUDiagnostics2ControlPrimitive GetStartCommForLogicalLink(string shortName);

        PmECUDiagnostics2FaultreadResponses ReadDTCs(string logicalLinkName, string parameterizedServiceUniqueName);

        PmECUDiagnostics2EnvreadResponses ReadDTCsWithEnvironmentData(string logicalLinkName, string parameterizedServiceUniqueName);

        PmECUDiagnostics2EnvreadResponses ReadEnvironmentData(string logicalLinkName, string[] externalParameterNames, object[] externalParameterValues, string parameterizedServiceUniqueName, object dtc);

        /// <summary>
        /// T must derive from ARequestParameter. requestParameters is an out parameter, so it is
        /// assigned on every normal return.
        /// </summary>
        int[] RequestParametersChanged<T>(string logicalLinkName, string diagComName, string changedParameterPath, DiagDeviceExtension2Constants.DiagComTypes type, List<ARequestParameter> parameters, out List<T> requestParameters)
            where T : ARequestParameter;

        void SerializeConnectionCheckValues(string logicalLinkName, IConnectionCheckData connectionCheckSettings);
    }
}
