/*
 * Wraps an IConnectionCheckSettings object so automation clients can read and change how tester
 * present messages are sent: the request and response PDUs, the semantic and the behavior. Each
 * explicit interface member either hands the call to m_STAInvoker when InvokeRequired is true, or
 * opens an AutomationFlag scope and calls the matching public property. Interface setters also
 * read an AppDomain data slot that can block configuration before the value reaches the public
 * setter. Public setters call IsValid, then run the disconnectedCheck callback inside a
 * DiagDeviceExtensionInnerCall scope, then validate the value and write it into the settings
 * object. Two switch methods translate between the internal and the automation behavior enums.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// <see cref="IPmECUDiagnostics2TesterPresentConfiguration"/>
    /// </summary>
    [Guid("45E8FD67-3B8D-42B8-9466-6895050344FF"), ComVisible(true), ComDefaultInterface(typeof(IPmECUDiagnostics2TesterPresentConfiguration))]
    [ClassInterface(ClassInterfaceType.None)]
    public class PmECUDiagnostics2TesterPresentConfiguration : AECUDiagnostics2Object, IPmECUDiagnostics2TesterPresentConfiguration
    {
        #region fields

        /// <summary>
        /// The STA invoker.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The parent check method.
        /// </summary>
        private readonly Action disconnectedCheck;

        #endregion

        /// <summary>
        /// Creates a new instance of <see cref="PmECUDiagnostics2TesterPresentConfiguration"/>.
        /// </summary>
        /// <param name="connectionCheckSettingsInternal">The internal settings object.</param>
        /// <param name="disconnectedCheck">The check function whether pudad led is disconnected.</param>
        public PmECUDiagnostics2TesterPresentConfiguration(IConnectionCheckSettings connectionCheckSettingsInternal,
            Action disconnectedCheck)
        {
            // Every public property dereferences this object and none checks it for null, so it is
            // the only state the properties read and write.
            ConnectionCheckSettingsInternal = connectionCheckSettingsInternal;
            // The creator supplies this callback; every public setter runs it before changing a
            // setting, and no getter runs it.
            this.disconnectedCheck = disconnectedCheck;
        }

        #region properties

        /// <summary>
        /// Gets the supported semantic values.
        /// </summary>
        string[] IPmECUDiagnostics2TesterPresentConfiguration.AvailableSemantics
        {
            get
            {
                // When InvokeRequired is true, the lambda calls this same explicit member again
                // through m_STAInvoker, and its result is returned unchanged.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string[]> callWrapper = () => ((IPmECUDiagnostics2TesterPresentConfiguration)this).AvailableSemantics;
                    return m_STAInvoker.Call(callWrapper);
                }
                else
                {
                    // Because of the using block, the AutomationFlag is disposed whether the
                    // public getter returns or throws.
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        // Inside the class, the simple name binds to the public property and not
                        // to this explicit member, so the call does not recurse.
                        return AvailableSemantics;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the request PDU.
        /// </summary>
        object IPmECUDiagnostics2TesterPresentConfiguration.RequestPDU
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> callWrapper = () => ((IPmECUDiagnostics2TesterPresentConfiguration)this).RequestPDU;
                    return m_STAInvoker.Call(callWrapper);
                }
                else
                {
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        return RequestPDU;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter wrapper takes the new value as its lambda argument, and Call
                    // passes value through to it.
                    STAInvoker.STACallWrapperVoid<object> callWrapper = newValue => ((IPmECUDiagnostics2TesterPresentConfiguration)this).RequestPDU = newValue;
                    m_STAInvoker.Call(callWrapper, value);
                }
                else
                {
                    // Configuration is refused only when the slot holds an object[] of exactly two
                    // items, the first a bool equal to false and the second a string. For example,
                    // {false, "text"} throws InvalidOperationException("text"). A missing slot,
                    // {true, "text"}, or an array of any other length lets the assignment go
                    // through. Getters never check this slot.
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        // Check if scripting is allowed
                        if (AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] values &&
                              values.Length == 2 &&
                              values[0] is bool && !(bool)values[0] &&
                              values[1] is string message)
                        {
                            // Throw exception when script execution is not allowed
                            throw new InvalidOperationException(message);
                        }

                        // The assignment goes to the public setter, which does the behavior,
                        // disconnection and PDU checks.
                        RequestPDU = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the expected response PDU.
        /// </summary>
        object IPmECUDiagnostics2TesterPresentConfiguration.ResponsePDU
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> callWrapper = () => ((IPmECUDiagnostics2TesterPresentConfiguration)this).ResponsePDU;
                    return m_STAInvoker.Call(callWrapper);
                }
                else
                {
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        return ResponsePDU;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The ResponsePDU value is forwarded the same way as RequestPDU, through a
                    // one-argument wrapper.
                    STAInvoker.STACallWrapperVoid<object> callWrapper = newValue => ((IPmECUDiagnostics2TesterPresentConfiguration)this).ResponsePDU = newValue;
                    m_STAInvoker.Call(callWrapper, value);
                }
                else
                {
                    // The ResponsePDU setter uses the same two-item AppDomain gate as RequestPDU
                    // before it delegates.
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        // Check if scripting is allowed
                        if (AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] values &&
                              values.Length == 2 &&
                              values[0] is bool && !(bool)values[0] &&
                              values[1] is string message)
                        {
                            // Throw exception when script execution is not allowed
                            throw new InvalidOperationException(message);
                        }

                        ResponsePDU = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the semantic used to send tester present messages.
        /// </summary>
        string IPmECUDiagnostics2TesterPresentConfiguration.Semantic
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = () => ((IPmECUDiagnostics2TesterPresentConfiguration)this).Semantic;
                    return m_STAInvoker.Call(callWrapper);
                }
                else
                {
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        return Semantic;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string value is handed to the invoker as the lambda's argument.
                    STAInvoker.STACallWrapperVoid<string> callWrapper = newValue => ((IPmECUDiagnostics2TesterPresentConfiguration)this).Semantic = newValue;
                    m_STAInvoker.Call(callWrapper, value);
                }
                else
                {
                    // The Semantic setter uses the same AppDomain gate, so a blocked configuration
                    // throws before the list of supported semantics is checked.
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        // Check if scripting is allowed
                        if (AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] values &&
                              values.Length == 2 &&
                              values[0] is bool && !(bool)values[0] &&
                              values[1] is string message)
                        {
                            // Throw exception when script execution is not allowed
                            throw new InvalidOperationException(message);
                        }

                        Semantic = value;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the wanted tester present behavior.
        /// </summary>
        ECUDiagnosticsTesterPresentBehavior IPmECUDiagnostics2TesterPresentConfiguration.TesterPresentBehavior
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsTesterPresentBehavior> callWrapper = () => ((IPmECUDiagnostics2TesterPresentConfiguration)this).TesterPresentBehavior;
                    return m_STAInvoker.Call(callWrapper);
                }
                else
                {
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        return TesterPresentBehavior;
                    }
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The enum value is passed through unchanged, and the public setter converts
                    // it.
                    STAInvoker.STACallWrapperVoid<ECUDiagnosticsTesterPresentBehavior> callWrapper = newValue => ((IPmECUDiagnostics2TesterPresentConfiguration)this).TesterPresentBehavior = newValue;
                    m_STAInvoker.Call(callWrapper, value);
                }
                else
                {
                    // Blocking here means a script cannot switch the behavior, and so cannot
                    // unlock the PDU setters either.
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        // Check if scripting is allowed
                        if (AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] values &&
                              values.Length == 2 &&
                              values[0] is bool && !(bool)values[0] &&
                              values[1] is string message)
                        {
                            // Throw exception when script execution is not allowed
                            throw new InvalidOperationException(message);
                        }

                        TesterPresentBehavior = value;
                    }
                }
            }
        }

        #endregion IPmECU2TesterPresent implementation

        #region Automation properties implementations

        /// <summary>
        /// Gets the supported semantic values.
        /// </summary>
        public string[] AvailableSemantics
        {
            get
            {
                // Every public member calls IsValid before it touches the settings object.
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // ToArray builds a new array, so a caller that changes the returned array does
                    // not change SupportedSemanticValues.
                    return ConnectionCheckSettingsInternal.SupportedSemanticValues.ToArray();
                }
            }
        }

        /// <summary>
        /// Gets or sets the request PDU.
        /// </summary>
        public object RequestPDU
        {
            get
            {
                IsValid();
                // The stored value is returned as it is, without the DiagDeviceExtensionInnerCall
                // scope and without disconnectedCheck, unlike in the setter.
                return ConnectionCheckSettingsInternal.RequestPDU;
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // While the behavior is SendProtocolSpecificTesterPresentService, the PDU
                    // cannot be written. A caller must first set TesterPresentBehavior to another
                    // value, and only then set RequestPDU.
                    if (ConnectionCheckSettingsInternal.ServiceConnectionCheckBehavior == ServiceConnectionCheckBehavior.SendProtocolSpecificTesterPresentService)
                    {
                        throw new InvalidOperationException(DiagDeviceExtension2Resources.PmECUDiagnostics2TesterPresentConfiguration_RequestPDU_Change_request_PDU_not_possible_if_tester_present_behavior_is_send_standard_tester_presend_service_is_enabled_);
                    }

                    // This runs after the behavior check, so in locked mode the behavior error is
                    // raised and the callback is not reached.
                    disconnectedCheck();
                    // The automation value is turned into an int array. An empty result throws
                    // ArgumentException, and the stored PDU then stays unchanged, because the
                    // assignment below is never reached.
                    int[] bpdu = DiagDeviceExtension2Constants.ConvertToByteField(value);
                    if (bpdu.Length == 0)
                    {
                        throw new ArgumentException();
                    }

                    ConnectionCheckSettingsInternal.RequestPDU = bpdu;
                }
            }
        }

        /// <summary>
        /// Gets or sets the expected response PDU.
        /// </summary>
        public object ResponsePDU
        {
            get
            {
                IsValid();
                return ConnectionCheckSettingsInternal.ResponsePDU;
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The same lock as for RequestPDU applies, and the same resource message is
                    // thrown.
                    if (ConnectionCheckSettingsInternal.ServiceConnectionCheckBehavior == ServiceConnectionCheckBehavior.SendProtocolSpecificTesterPresentService)
                    {
                        throw new InvalidOperationException(DiagDeviceExtension2Resources.PmECUDiagnostics2TesterPresentConfiguration_RequestPDU_Change_request_PDU_not_possible_if_tester_present_behavior_is_send_standard_tester_presend_service_is_enabled_);
                    }

                    // The order matches the RequestPDU setter: behavior lock first, then the
                    // disconnection callback, then conversion.
                    disconnectedCheck();
                    // An empty conversion result is rejected before the assignment, so the
                    // previous response PDU is kept.
                    int[] bpdu = DiagDeviceExtension2Constants.ConvertToByteField(value);
                    if (bpdu.Length == 0)
                    {
                        throw new ArgumentException();
                    }

                    ConnectionCheckSettingsInternal.ResponsePDU = bpdu;
                }
            }
        }

        /// <summary>
        /// Gets or sets the semantic used to send tester present messages.
        /// </summary>
        public string Semantic
        {
            get
            {
                IsValid();
                // The semantic is read straight from ServiceSemantic, with no check against the
                // supported list.
                return ConnectionCheckSettingsInternal.ServiceSemantic;
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    disconnectedCheck();
                    // This is a linear search using string.Equals, which is ordinal and
                    // case-sensitive. For example, with supported values {"Abc"}, the value "abc"
                    // finds no match and throws ArgumentException, and ServiceSemantic keeps its
                    // old value. A null value never matches.
                    bool found = false;
                    foreach (string semantic in ConnectionCheckSettingsInternal.SupportedSemanticValues)
                    {
                        if (semantic.Equals(value))
                        {
                            found = true;
                            // The value is stored on the first match, and break ends the search at
                            // once.
                            ConnectionCheckSettingsInternal.ServiceSemantic = value;
                            break;
                        }
                    }
                    if (!found)
                    {
                        throw new ArgumentException();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the wanted tester present behavior.
        /// </summary>
        public ECUDiagnosticsTesterPresentBehavior TesterPresentBehavior
        {
            get
            {
                IsValid();
                // An internal value that the switch does not name makes this getter throw
                // ArgumentException.
                return ToAutomationTesterPresentBehavior(ConnectionCheckSettingsInternal.ServiceConnectionCheckBehavior);
            }
            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    disconnectedCheck();
                    // disconnectedCheck runs before the conversion. If the conversion throws, the
                    // stored behavior is unchanged. This setter does not touch the PDUs or the
                    // semantic.
                    ConnectionCheckSettingsInternal.ServiceConnectionCheckBehavior = ToInternalTesterPresentBehavior(value);
                }
            }
        }

        /// <summary>
        /// Gets the internal representation wrapped by this class.
        /// </summary>
        private IConnectionCheckSettings ConnectionCheckSettingsInternal { get; set; }

        #endregion

        #region private methods

        /// <summary>
        /// Converts a behavior of the internal interface <see cref="ServiceConnectionCheckBehavior"/> to the
        /// Automation representation <see cref="ECUDiagnosticsTesterPresentBehavior"/>.
        /// </summary>
        /// <param name="behavior">Behavior to convert.</param>
        /// <returns>Converted behavior.</returns>
        private static ECUDiagnosticsTesterPresentBehavior ToAutomationTesterPresentBehavior(ServiceConnectionCheckBehavior behavior)
        {
            // Members are mapped one to one by equal names. Any other value, such as an integer
            // cast to the enum, reaches default and throws ArgumentException.
            switch (behavior)
            {
                case ServiceConnectionCheckBehavior.ExecuteServiceWithSpecifiedSemantic:
                    return ECUDiagnosticsTesterPresentBehavior.ExecuteServiceWithSpecifiedSemantic;
                case ServiceConnectionCheckBehavior.SendPDUAcceptAnyResponse:
                    return ECUDiagnosticsTesterPresentBehavior.SendPDUAcceptAnyResponse;
                case ServiceConnectionCheckBehavior.SendPDUAcceptPositiveResponse:
                    return ECUDiagnosticsTesterPresentBehavior.SendPDUAcceptPositiveResponse;
                case ServiceConnectionCheckBehavior.SendPDUAcceptSpecifiedResponsePDU:
                    return ECUDiagnosticsTesterPresentBehavior.SendPDUAcceptSpecifiedResponsePDU;
                case ServiceConnectionCheckBehavior.SendProtocolSpecificTesterPresentService:
                    return ECUDiagnosticsTesterPresentBehavior.SendProtocolSpecificTesterPresentService;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Converts an automation tester present behavior to the internally defined one.
        /// </summary>
        /// <param name="behavior">The behavior to convert.</param>
        /// <returns>The internal defined behavior.</returns>
        private static ServiceConnectionCheckBehavior ToInternalTesterPresentBehavior(ECUDiagnosticsTesterPresentBehavior behavior)
        {
            // This is the mirror of ToAutomationTesterPresentBehavior. A member added to either
            // enum needs a case in both switches, or getting or setting that behavior throws.
            switch (behavior)
            {
                case ECUDiagnosticsTesterPresentBehavior.ExecuteServiceWithSpecifiedSemantic:
                    return ServiceConnectionCheckBehavior.ExecuteServiceWithSpecifiedSemantic;
                case ECUDiagnosticsTesterPresentBehavior.SendPDUAcceptAnyResponse:
                    return ServiceConnectionCheckBehavior.SendPDUAcceptAnyResponse;
                case ECUDiagnosticsTesterPresentBehavior.SendPDUAcceptPositiveResponse:
                    return ServiceConnectionCheckBehavior.SendPDUAcceptPositiveResponse;
                case ECUDiagnosticsTesterPresentBehavior.SendPDUAcceptSpecifiedResponsePDU:
                    return ServiceConnectionCheckBehavior.SendPDUAcceptSpecifiedResponsePDU;
                case ECUDiagnosticsTesterPresentBehavior.SendProtocolSpecificTesterPresentService:
                    return ServiceConnectionCheckBehavior.SendProtocolSpecificTesterPresentService;
                default:
                    throw new ArgumentException();
            }
        }

        #endregion private methods
    }
}
