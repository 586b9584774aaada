/*
 * Exposes one communication parameter, held in an IComparam, to COM clients, reading and writing
 * each value straight through to that internal object. Every COM call arrives at an explicit
 * interface member. That member either re-dispatches itself through m_STAInvoker when
 * InvokeRequired is true, or runs under an AutomationFlag scope and forwards to the matching
 * public member. Each public member calls IsValid and then touches InternalComparam inside a
 * DiagDeviceExtensionInnerCall scope. Writes to ConfiguredValue raise OnComparamsValueChanged
 * after the new value is stored, so owners can react to edits.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using torneTec.Common.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// COM sees only IPmECUDiagnostics2ComParam, because ClassInterfaceType.None suppresses the
    /// generated class interface. The fixed Guid keeps the class identity stable for clients that
    /// create it by CLSID, and ExpandableObjectConverter lets property grids expand the object's
    /// properties.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ComParam))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("AD7856CC-7DBC-4C2D-95FD-53DB67B772BD")]
    public class PmECUDiagnostics2ComParam: ANamedObject, IPmECUDiagnostics2ComParam
    {
        #region IPmECUDiagnosticsComParam Members
        /// <summary>
        /// Each instance gets its own invoker, and every explicit interface member consults it
        /// first, so all COM access to this object passes through it.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region implementation of interface IPmECUDiagnostics2ComParam

        /// <summary>
        /// The string given to CreateDelegate must match the compiler-generated name of this
        /// explicit accessor: namespace, interface, then get_ActiveValue. It is resolved only at
        /// run time, so renaming the interface, its namespace or the property makes CreateDelegate
        /// throw ArgumentException instead of breaking the build. The delegate is bound to this
        /// same accessor, so the call comes back into it through m_STAInvoker.Call.
        /// </summary>
        object IPmECUDiagnostics2ComParam.ActiveValue
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_ActiveValue");
                    return m_STAInvoker.Call(method);
                }
                // The using block disposes the flag when the forwarded read returns or throws. The
                // same pattern repeats in every accessor below.
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.ActiveValue;
                }
            }
        }

        /// <summary>
        /// Same dispatch as ActiveValue, but the name string here must end in get_Class.
        /// </summary>
        string IPmECUDiagnostics2ComParam.Class
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_Class");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.Class;
                }
            }
        }

        object IPmECUDiagnostics2ComParam.ConfiguredValue
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_ConfiguredValue");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.ConfiguredValue;
                }
            }
            // Setters use STACallWrapperVoid<object> and pass the incoming value as the argument,
            // since no result comes back.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapperVoid<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.set_ConfiguredValue");
                    m_STAInvoker.Call(method, value);
                }
                else
                {
                    using (var autoFlag = new AutomationFlag(true))
                    {
                        // When present, this AppDomain slot gates configuration writes coming in
                        // through COM. The write is blocked only by an object array of exactly two
                        // elements whose first element is the bool false and whose second is a
                        // non-null string. For example, {false, "busy"} throws
                        // InvalidOperationException("busy"), while {false, null}, {true, "busy"},
                        // a missing slot or any other shape lets the assignment below run.
                        var configAllowedObj = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as System.Object[];
                        if ((configAllowedObj != null) && (configAllowedObj.Length == 2) && (configAllowedObj[0] is bool) && (!(bool)(configAllowedObj[0])))
                        {
                            string errorMsg = configAllowedObj[1] as string;
                            if (errorMsg != null)
                            {
                                throw new InvalidOperationException(errorMsg);
                            }
                        }
                        // This calls the public setter, which also raises OnComparamsValueChanged.
                        // Code that calls the public setter directly does not pass through the
                        // AppDomain check above.
                        this.ConfiguredValue = value;
                    }
                }
            }
        }

        string IPmECUDiagnostics2ComParam.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_Description");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.Description;
                }
            }
        }

        string IPmECUDiagnostics2ComParam.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_LongName");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.LongName;
                }
            }
        }

        object IPmECUDiagnostics2ComParam.ODXValue
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_ODXValue");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.ODXValue;
                }
            }
        }

        ECUDiagnosticsRadixType IPmECUDiagnostics2ComParam.Radix
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The wrapper's type argument must match the property type exactly, or
                    // CreateDelegate rejects the signature.
                    var method = (STAInvoker.STACallWrapper<ECUDiagnosticsRadixType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsRadixType>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_Radix");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.Radix;
                }
            }
        }

        string IPmECUDiagnostics2ComParam.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_ShortName");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.ShortName;
                }
            }
        }

        ECUDiagnosticsParameterType IPmECUDiagnostics2ComParam.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<ECUDiagnosticsParameterType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsParameterType>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_Type");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.Type;
                }
            }
        }

        string IPmECUDiagnostics2ComParam.Unit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_Unit");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.Unit;
                }
            }
        }

        object IPmECUDiagnostics2ComParam.ValueRestrictions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var method = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ComParam.get_ValueRestrictions");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    return this.ValueRestrictions;
                }
            }
        }

        #endregion // of "implementation of interface IPmECUDiagnostics2ComParam"

        #endregion


        /// <summary>
        /// The given IComparam is kept as is, and every public member reads or writes through it.
        /// Nothing here checks it for null.
        /// </summary>
        public PmECUDiagnostics2ComParam(IComparam internalComparam)
        {
            this.InternalComparam = internalComparam;
        }

        #region internals

        /// <summary>
        /// The public setter lets the wrapped object be swapped after construction, and later reads
        /// and writes then go to the new object.
        /// </summary>
        public IComparam InternalComparam { get; set; }

        #endregion // of "internals"

        #region implementation of interface IPmECUDiagnostics2ComParam

        /// <inheritdoc />
        public object ODXValue
        {
            get
            {
                // Every public member follows the same order: IsValid first, then the access
                // inside a DiagDeviceExtensionInnerCall scope that is disposed on return or on
                // exception.
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    // The public names differ from the underlying ones here and below: ODXValue
                    // reads ODXDefaultValue, Class reads ComparamClass, ConfiguredValue reads and
                    // writes Value, and ActiveValue reads CurrentValue.
                    return this.InternalComparam.ODXDefaultValue;
                }
            }
        }

        /// <inheritdoc />
        public string Description
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.Description;
                }
            }
        }

        /// <inheritdoc />
        public string LongName
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.LongName;
                }
            }
        }

        /// <inheritdoc />
        public string Class
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.ComparamClass;
                }
            }
        }

        /// <inheritdoc />
        public string ShortName
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.ShortName;
                }
            }
        }

        /// <inheritdoc />
        public ECUDiagnosticsParameterType Type
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.Type;
                }
            }
        }

        /// <inheritdoc />
        public string Unit
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.Unit;
                }
            }
        }

        /// <inheritdoc />
        public object ConfiguredValue
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.Value;
                }
            }
            set
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    // The event is raised only after Value has been stored, and while the
                    // inner-call scope is still open, so handlers run inside it. If the store
                    // throws, the event is skipped.
                    this.InternalComparam.Value = value;
                    // A null event means there are no subscribers, so nothing is raised.
                    if (OnComparamsValueChanged != null)
                        OnComparamsValueChanged();
                }
            }
        }


        /// <inheritdoc />
        public object ActiveValue
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.CurrentValue;
                }
            }
        }

        /// <inheritdoc />
        public object ValueRestrictions
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.ValueRestrictions;
                }
            }
        }

        /// <inheritdoc />
        public ECUDiagnosticsRadixType Radix
        {
            get
            {
                IsValid();
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.InternalComparam.Radix;
                }
            }
        }

        /// <summary>
        /// This goes straight to the internal object without IsValid or the inner-call scope, and
        /// listeners of OnComparamsValueChanged are not notified by this path.
        /// </summary>
        public void ResetToODXValue()
        {
            this.InternalComparam.ResetToODXValue();
        }

        #endregion

        public override string UniqueIdentifier
        {
            get
            {
                // ShortName serves as this object's identity. The ShortName getter opens its own
                // inner-call scope, so that scope nests inside the one opened here.
                using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                {
                    return this.ShortName;
                }
            }
        }

        #region internals

        /// <summary>
        /// The delegate has no parameters, so handlers learn that a value changed but not which
        /// value or to what. They can read ConfiguredValue to find out.
        /// </summary>
        public delegate void ComParamValueChanged();
        public event ComParamValueChanged OnComparamsValueChanged;

        #endregion // of "internals"
    }

}
