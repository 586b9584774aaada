/*
 * Translates between the stored connection check handling (ServiceConnectionCheckHandling) and the
 * option shown in the GUI (ServiceConnectionCheckBehavior), one method per direction, with no
 * state of its own. ConnectionCheckSettings calls the first in its ServiceConnectionCheckBehavior
 * getter and the second in that property's setter before the value is serialized. Both methods
 * pair members by name, and both send unrecognized input to ExecuteServiceWithSpecifiedSemantic.
 */
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    public static class ConnectionCheckSettingsEnumHelper
    {
        /// <summary>
        /// COnverts the service handing to the enum displayed in the GUI
        /// </summary>
        /// <param name="handling">The current handling which should be displayed in the UI</param>
        /// <returns>converted handling for UI (display etc.)</returns>
        public static ServiceConnectionCheckBehavior ConvertServiceHandlingToServiceOption(ServiceConnectionCheckHandling handling)
        {
            // Pairing is by member name, not by underlying number, so the two enums may order or
            // number their members differently.
            switch (handling)
            {
                case ServiceConnectionCheckHandling.ExecuteServiceWithSpecifiedSemantic:
                    return ServiceConnectionCheckBehavior.ExecuteServiceWithSpecifiedSemantic;
                case ServiceConnectionCheckHandling.SendPDUAcceptSpecifiedResponsePDU:
                    return ServiceConnectionCheckBehavior.SendPDUAcceptSpecifiedResponsePDU;
                case ServiceConnectionCheckHandling.SendPDUAcceptPositiveResponse:
                    return ServiceConnectionCheckBehavior.SendPDUAcceptPositiveResponse;
                case ServiceConnectionCheckHandling.SendPDUAcceptAnyResponse:
                    return ServiceConnectionCheckBehavior.SendPDUAcceptAnyResponse;
                case ServiceConnectionCheckHandling.SendProtocolSpecificTesterPresentService:
                    return ServiceConnectionCheckBehavior.SendProtocolSpecificTesterPresentService;
                // Reached by values outside the named members, such as an integer cast into the
                // enum; ResetToDefault sets Handling by casting a configuration integer, so an
                // unknown number appears in the GUI as this option.
                default:
                    return ServiceConnectionCheckBehavior.ExecuteServiceWithSpecifiedSemantic;
            }
        }

        /// <summary>
        /// Converts the displayed version to the plugin behaviour
        /// </summary>
        /// <param name="behavior">the behaviour to convert</param>
        /// <returns>converted behaviour</returns>
        public static ServiceConnectionCheckHandling ConvertServiceOptionToServiceHandling(ServiceConnectionCheckBehavior behavior)
        {
            // Inverse of the method above: any named member taken through both methods comes back
            // unchanged.
            switch (behavior)
            {
                case ServiceConnectionCheckBehavior.ExecuteServiceWithSpecifiedSemantic:
                    return ServiceConnectionCheckHandling.ExecuteServiceWithSpecifiedSemantic;
                case ServiceConnectionCheckBehavior.SendPDUAcceptAnyResponse:
                    return ServiceConnectionCheckHandling.SendPDUAcceptAnyResponse;
                case ServiceConnectionCheckBehavior.SendPDUAcceptPositiveResponse:
                    return ServiceConnectionCheckHandling.SendPDUAcceptPositiveResponse;
                case ServiceConnectionCheckBehavior.SendPDUAcceptSpecifiedResponsePDU:
                    return ServiceConnectionCheckHandling.SendPDUAcceptSpecifiedResponsePDU;
                case ServiceConnectionCheckBehavior.SendProtocolSpecificTesterPresentService:
                    return ServiceConnectionCheckHandling.SendProtocolSpecificTesterPresentService;
                // Same fallback as the other direction, so an unknown value read and written back
                // is stored as ExecuteServiceWithSpecifiedSemantic.
                default:
                    return ServiceConnectionCheckHandling.ExecuteServiceWithSpecifiedSemantic;
            }
        }
    }
}
