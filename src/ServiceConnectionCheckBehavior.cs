using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Behavior of the service that checks the connection (tester present).</summary>
    public enum ServiceConnectionCheckBehavior
    {
        /// <summary>
        /// The protocol specific tester present service is sent.
        /// </summary>
        [LocalizableEnumDescription("ENUM_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_OPTIONS_SEND_STANDARD_TESTER_PRESENT_SERVICE", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        SendProtocolSpecificTesterPresentService = 0,

        /// <summary>
        /// A service with the specified semantic is executed.
        /// </summary>
        [LocalizableEnumDescription("ENUM_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_OPTIONS_EXECUTE_SERVICE_WITH_SEMANTIC", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        ExecuteServiceWithSpecifiedSemantic = 1,

        /// <summary>
        /// A PDU is sent and any response is accepted.
        /// </summary>
        [LocalizableEnumDescription("ENUM_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_OPTIONS_SEND_PDU_ANY_RESPONSE", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        SendPDUAcceptAnyResponse = 2,

        /// <summary>
        /// A PDU is sent and a positive response is expected.
        /// </summary>
        [LocalizableEnumDescription("ENUM_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_OPTIONS_SEND_PDU_POSITIVE_RESPONSE", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        SendPDUAcceptPositiveResponse = 3,

        /// <summary>
        /// A PDU is sent and the specified response PDU is expected.
        /// </summary>
        [LocalizableEnumDescription("ENUM_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_OPTIONS_SEND_PDU_SPECIFIED_RESPONSE", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        SendPDUAcceptSpecifiedResponsePDU = 4,
    }
}
