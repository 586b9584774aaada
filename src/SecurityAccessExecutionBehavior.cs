using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Behavior to execute services</summary>
    public enum SecurityAccessExecutionBehavior
    {
        /// <summary>
        /// All services which is execute except security access
        /// </summary>
        [LocalizableEnumDescription("ENUM_SECURITY_ACCESS_EXECUTION_BEHAVIOR_NONE", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        NoExecution = 0,
        
        /// <summary>
        /// All services are sending to ECU
        /// </summary>
        [LocalizableEnumDescription("ENUM_SECURITY_ACCESS_EXECUTION_BEHAVIOR_EXECUTE", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        Execute = 1,

        /// <summary>
        /// All services are sending to ECU, which have a variable description.
        /// </summary>
        [LocalizableEnumDescription("ENUM_SECURITY_ACCESS_EXECUTION_BEHAVIOR_EXECUTE_IF_VAR_DESC", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
        ExecuteIfVariableDescriptionExsits = 2,
    }
}
