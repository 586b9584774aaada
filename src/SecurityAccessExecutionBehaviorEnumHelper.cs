using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using DiagnosticSecurityAccessExecutionBehavior = torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.SecurityAccessExecutionBehavior;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// The alias names the interface-library enum so it stays apart from the same-named enum used
    /// unqualified here. Members pair up by name in both directions.
    /// </summary>
    public static class SecurityAccessExecutionBehaviorEnumHelper
    {
        /// <summary>
        /// COnverts the service handing to the enum displayed in the GUI
        /// </summary>
        /// <param name="handling">The current handling which should be displayed in the UI</param>
        /// <returns>converted handling for UI (display etc.)</returns>
        public static SecurityAccessExecutionBehavior ConvertServiceHandlingToServiceOption(DiagnosticSecurityAccessExecutionBehavior handling)
        {
            switch (handling)
            {
                case DiagnosticSecurityAccessExecutionBehavior.NoExecution:
                    return SecurityAccessExecutionBehavior.NoExecution;
                case DiagnosticSecurityAccessExecutionBehavior.Execute:
                    return SecurityAccessExecutionBehavior.Execute;
                case DiagnosticSecurityAccessExecutionBehavior.ExecuteIfVariableDescriptionExsits:
                    return SecurityAccessExecutionBehavior.ExecuteIfVariableDescriptionExsits;
                // Unknown values, such as cast integers, become
                // ExecuteIfVariableDescriptionExsits. This is the conditional option, not
                // NoExecution.
                default:
                    return SecurityAccessExecutionBehavior.ExecuteIfVariableDescriptionExsits;
            }
        }

        /// <summary>
        /// Converts the displayed version to the plugin behaviour
        /// </summary>
        /// <param name="behavior">the behaviour to convert</param>
        /// <returns>converted behaviour</returns>
        public static DiagnosticSecurityAccessExecutionBehavior ConvertServiceOptionToServiceHandling(SecurityAccessExecutionBehavior behavior)
        {
            // This is the inverse of the switch above, so defined members round-trip unchanged.
            switch (behavior)
            {
                case SecurityAccessExecutionBehavior.NoExecution:
                    return DiagnosticSecurityAccessExecutionBehavior.NoExecution;
                case SecurityAccessExecutionBehavior.Execute:
                    return DiagnosticSecurityAccessExecutionBehavior.Execute;
                case SecurityAccessExecutionBehavior.ExecuteIfVariableDescriptionExsits:
                    return DiagnosticSecurityAccessExecutionBehavior.ExecuteIfVariableDescriptionExsits;
                // The fallback is ExecuteIfVariableDescriptionExsits, matching the other
                // direction.
                default:
                    return DiagnosticSecurityAccessExecutionBehavior.ExecuteIfVariableDescriptionExsits;
            }
        }
    }
}
