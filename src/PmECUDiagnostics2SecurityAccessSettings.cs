/*
 * Exposes one setting of an injected IConnectionCheckSettings, the security access execution
 * behaviour, and a reset of those settings through a COM-visible interface. Each explicit
 * interface member first asks m_STAInvoker whether the call must be rerouted. If it must, the
 * member binds itself as a delegate and hands it to m_STAInvoker.Call; otherwise it opens an
 * AutomationFlag scope and forwards to the public member of the same name. The public members call
 * IsValid and open a DiagDeviceExtensionInnerCall scope, and writes run the constructor-supplied
 * disconnectedCheck before touching the settings.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    [ComDefaultInterface(typeof(IPmECUDiagnostics2SecurityAccessSettings))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A772A030-29D7-4529-B42D-157A0AFDAEB5")]
    [ComVisible(true)]
    public class PmECUDiagnostics2SecurityAccessSettings : AECUDiagnostics2Object, IPmECUDiagnostics2SecurityAccessSettings
    {
        /// <summary>
        /// Both arguments are stored without a null check and are dereferenced on first use.
        /// </summary>
        public PmECUDiagnostics2SecurityAccessSettings(IConnectionCheckSettings connectionCheckSettings, Action disconnectedCheck)
        {
            ConnectionCheckSettings = connectionCheckSettings;
            this.disconnectedCheck = disconnectedCheck;
        }

        #region IPmECUDiagnostics2SecurityAccessSettings Members

        ECUDiagnosticsSecurityAccessExecutionBehavior IPmECUDiagnostics2SecurityAccessSettings.ExecutionBehavior
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The method name string must match the compiled name of this explicit
                    // interface accessor exactly; renaming the interface or its namespace without
                    // updating it makes CreateDelegate throw ArgumentException at run time.
                    STAInvoker.STACallWrapper<ECUDiagnosticsSecurityAccessExecutionBehavior> deleg =
                      (STAInvoker.STACallWrapper<ECUDiagnosticsSecurityAccessExecutionBehavior>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<ECUDiagnosticsSecurityAccessExecutionBehavior>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SecurityAccessSettings.get_ExecutionBehavior");

                    // The delegate targets this same accessor, so the returned value is whatever
                    // this accessor yields when Call runs it.
                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return ExecutionBehavior;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<ECUDiagnosticsSecurityAccessExecutionBehavior> deleg =
                      (STAInvoker.STACallWrapperVoid<ECUDiagnosticsSecurityAccessExecutionBehavior>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapperVoid<ECUDiagnosticsSecurityAccessExecutionBehavior>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SecurityAccessSettings.set_ExecutionBehavior");

                    m_STAInvoker.Call(deleg, value);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        // The AppDomain slot is read as a two-element array: element 0 is a bool
                        // saying whether configuration is allowed, element 1 is the reason string.
                        // For example, { false, reason } throws with that reason, while a missing
                        // slot, { true, ... }, another length or a non-string second element lets
                        // the write through.
                        object[] tuple = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                        if (tuple != null && tuple.Length == 2 && tuple[0] is bool && !((bool)tuple[0]) &&
                            tuple[1] is string reason)
                        {
                            throw new InvalidOperationException(reason);
                        }

                        // The gate above only guards writes arriving through the interface; code
                        // calling the public ExecutionBehavior setter directly does not pass it.
                        ExecutionBehavior = value;
                    }
                }
            }
        }

        /// <summary>
        /// Same rerouting pattern as the accessors, but no ConfigurationAllowed check is made
        /// before resetting.
        /// </summary>
        void IPmECUDiagnostics2SecurityAccessSettings.Reset()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid deleg =
                  (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SecurityAccessSettings.Reset");

                m_STAInvoker.Call(deleg);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag())
                {
                    Reset();
                }
            }
        }

        #endregion
        private IConnectionCheckSettings ConnectionCheckSettings { get; set; }

        public ECUDiagnosticsSecurityAccessExecutionBehavior ExecutionBehavior
        {
            get
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall diagDeviceInnerCall = new DiagDeviceExtensionInnerCall())
                {
                    // The helper maps the stored service-option value to service handling. The
                    // cast onto the automation enum is by underlying value, so it relies on both
                    // enums sharing those values.
                    return (ECUDiagnosticsSecurityAccessExecutionBehavior)SecurityAccessExecutionBehaviorEnumHelper.ConvertServiceOptionToServiceHandling(ConnectionCheckSettings.SecurityAccessExecutionBehavior);
                }
            }

            set
            {
                IsValid();
                using (DiagDeviceExtensionInnerCall diagDeviceInnerCall = new DiagDeviceExtensionInnerCall())
                {
                    // Called before the write, so any exception it raises leaves the stored
                    // behaviour unchanged.
                    disconnectedCheck();
                    // This reverses the getter: the value is cast by number to the
                    // InterfaceDefinitions enum, then the helper converts it back to the stored
                    // service-option form.
                    ConnectionCheckSettings.SecurityAccessExecutionBehavior = SecurityAccessExecutionBehaviorEnumHelper.ConvertServiceHandlingToServiceOption((torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.SecurityAccessExecutionBehavior)value);
                }
            }
        }

        public void Reset()
        {
            IsValid();
            using (DiagDeviceExtensionInnerCall diagDeviceInnerCall = new DiagDeviceExtensionInnerCall())
            {
                // As in the setter, the check runs first, so a throw from it leaves the settings
                // unreset.
                disconnectedCheck();
                ConnectionCheckSettings.ResetToDefault();
            }
        }

        public override bool Valid { get => base.Valid; set => base.Valid = value; }
        /// <summary>
        /// Invoked before every change to ConnectionCheckSettings, never before reads.
        /// </summary>
        private readonly Action disconnectedCheck;
        /// <summary>
        /// One invoker per instance, consulted by every explicit interface member.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
    }
}
