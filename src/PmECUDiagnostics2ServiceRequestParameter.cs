/*
 * Wraps one ECU diagnostics service request parameter for COM automation. ARequestParameter holds
 * the shared descriptive data and the value, and this class adds the byte position, bit position
 * and bit length. Each automation member is an explicit interface implementation. It either
 * re-issues the call through the instance's STAInvoker or reads the matching public property
 * inside an AutomationFlag(true) scope. The public properties call IsValid() before returning the
 * stored or inherited value. UpdateValues refreshes an existing instance in place from another
 * parameter.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Exposes the parameter type for automation interface.
    /// </summary>
    [Guid("25E77206-438E-4873-A4D2-0C0CE9E68B96")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ServiceRequestParameter))]
    public class PmECUDiagnostics2ServiceRequestParameter : ARequestParameter, IPmECUDiagnostics2ServiceRequestParameter
    {
        #region Members

        /// <summary>
        /// Each instance has its own invoker. Every explicit automation member checks it to decide
        /// whether the call must be re-issued through it.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// bitLength, bitPosition and bytePosition live only in this class, not in
        /// ARequestParameter. They are written only by the constructor and UpdateValues, so any new
        /// path that changes the layout must go through one of these two.
        /// </summary>
        private int bitLength;
        private int bitPosition;
        private int bytePosition;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of parameter type.
        /// </summary>
        public PmECUDiagnostics2ServiceRequestParameter(string shortName,
                                                         string longName,
                                                         string description,
                                                         string path,
                                                         string semantic,
                                                         ECUDiagnosticsParameterType type,
                                                         DataTypes deviceInternalType,
                                                         string unit,
                                                         object value,
                                                         object defaultValue,
                                                         bool readOnly,
                                                         AECUDiagnostics2Object valueRestrictions,
                                                         int bytePosition, int bitPosition,
                                                         bool keyParameter, int bitLength,
                                                         DisplayModeFlags radix,
                                                         ECUDiagnosticsValidityType validity,
                                                         PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings, string errorText) :
           base(shortName, longName, description, path, semantic, type, deviceInternalType, unit, value, defaultValue, readOnly, keyParameter,
               valueRestrictions, radix, validity, diagnosticsSettings, errorText)
        {
            // Only the three layout values stay here, and everything else is forwarded to
            // ARequestParameter. keyParameter is passed to the base ahead of valueRestrictions, so
            // the argument order differs between the two constructors and must be kept in step
            // when either one changes.
            this.bitPosition = bitPosition;
            this.bytePosition = bytePosition;
            this.bitLength = bitLength;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This explicit interface implementation is reachable only through
        /// IPmECUDiagnostics2ServiceRequestParameter, which ComDefaultInterface exposes to COM
        /// clients. The public BitLength below serves direct callers.
        /// </summary>
        int IPmECUDiagnostics2ServiceRequestParameter.BitLength
        {
            get
            {
                // On the marshalled path the delegate is bound to this same explicit getter by
                // name, so the call is re-entered through m_STAInvoker rather than executed here.
                if (m_STAInvoker.InvokeRequired)
                {
                    // CreateDelegate finds the method by its full name string, including the
                    // interface namespace. Renaming or moving the interface, or renaming the
                    // property, makes this fail at run time with an ArgumentException rather than
                    // at compile time. The same pattern repeats for every explicit member below.
                    var d = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_BitLength");
                    return m_STAInvoker.Call(d);
                }
                // On the direct path the AutomationFlag(true) scope wraps the read of the public
                // property. It is disposed as soon as the value is returned, so the flag covers
                // only this call.
                using (new AutomationFlag(true)) return BitLength;
            }
        }

        /// <summary>
        /// The bit length of the parameter
        /// </summary>
        public int BitLength
        {
            // IsValid() runs first, so an automation read and a direct read go through the same
            // check before the stored bit length is returned.
            get { IsValid(); return bitLength; }
        }

        int IPmECUDiagnostics2ServiceRequestParameter.BitPosition
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_BitPosition");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return BitPosition;
            }
        }

        /// <summary>
        /// The bit position of the parameter within the byte stream.
        /// </summary>
        public int BitPosition
        {
            // This follows the BitLength pattern: IsValid() runs, then the field set by the
            // constructor or the last UpdateValues is returned.
            get { IsValid(); return bitPosition; }
        }

        int IPmECUDiagnostics2ServiceRequestParameter.BytePosition
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_BytePosition");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return BytePosition;
            }
        }

        /// <summary>
        /// The byte position of the parameter within the byte stream.
        /// </summary>
        public int BytePosition
        {
            get { IsValid(); return bytePosition; }
        }

        object IPmECUDiagnostics2ServiceRequestParameter.DefaultValue
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_DefaultValue");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return DefaultValue;
            }
        }

        /// <summary>
        /// the default value of the service parameter.
        /// </summary>
        public object DefaultValue
        {
            // The public members here share names with ARequestParameter members and read them
            // through base. The explicit interface getters above therefore end up at the inherited
            // data after the IsValid() call.
            get { IsValid(); return base.DefaultValue; }
        }

        string IPmECUDiagnostics2ServiceRequestParameter.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_Description");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return Description;
            }
        }

        /// <summary>
        /// The short description of the parameter.
        /// </summary>
        public string Description
        {
            get { IsValid(); return base.Description; }
        }

        /// <summary>
        /// The display name of the parameter.
        /// </summary>
        public string DisplayName
        {
            // The inherited DisplayName is read inside a DiagDeviceExtensionInnerCall scope, which
            // is disposed right after the value is returned. Unlike most getters here, this one
            // has no explicit automation counterpart in this class.
            get { IsValid(); using (new DiagDeviceExtensionInnerCall()) return base.DisplayName; }
        }

        bool IPmECUDiagnostics2ServiceRequestParameter.IsKEYParameter
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_IsKEYParameter");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return IsKEYParameter;
            }
        }

        /// <summary>
        /// Indicates whether the parameter is a key parameter.
        /// </summary>
        public bool IsKEYParameter
        {
            // This returns the inherited key flag, which UpdateValues can overwrite directly
            // through the keyParameter field.
            get { IsValid(); return base.IsKEYParameter; }
        }

        bool IPmECUDiagnostics2ServiceRequestParameter.IsReadOnly
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_IsReadOnly");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return IsReadOnly;
            }
        }

        /// <summary>
        /// Indicates whether the value can be overwritten.
        /// </summary>
        public bool IsReadOnly
        {
            get 
            { 
                IsValid(); return base.IsReadOnly; 
            }
        }

        string IPmECUDiagnostics2ServiceRequestParameter.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_LongName");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return LongName;
            }
        }

        /// <summary>
        /// the extended name for the service parameter
        /// </summary>
        public string LongName
        {
            get { IsValid(); return base.LongName; }
        }

        string IPmECUDiagnostics2ServiceRequestParameter.Path
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_Path");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return Path;
            }
        }

        /// <summary>
        /// the path that identifies the parameter within the ECU description
        /// </summary>
        public string Path
        {
            get { IsValid(); return base.Path; }
        }

        /// <summary>
        /// No Radix member is declared in this class, so the unqualified Radix on the direct path
        /// resolves to the inherited one. It does not go through an IsValid() call made in this
        /// class. Validity below works the same way.
        /// </summary>
        ECUDiagnosticsRadixType IPmECUDiagnostics2ServiceRequestParameter.Radix
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<ECUDiagnosticsRadixType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsRadixType>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_Radix");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return Radix;
            }
        }

        string IPmECUDiagnostics2ServiceRequestParameter.Semantic
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_Semantic");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return Semantic;
            }
        }

        /// <summary>
        /// Provides the semantic information about the service parameter
        /// </summary>
        public string Semantic
        {
            get { IsValid(); return base.Semantic; }
        }

        string IPmECUDiagnostics2ServiceRequestParameter.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_ShortName");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return ShortName;
            }
        }

        /// <summary>
        /// the short name of the service parameter.
        /// </summary>
        public string ShortName
        {
            get { IsValid(); return base.ShortName; }
        }

        ECUDiagnosticsParameterType IPmECUDiagnostics2ServiceRequestParameter.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<ECUDiagnosticsParameterType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsParameterType>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_Type");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return Type;
            }
        }

        /// <summary>
        /// Provides information how to interpret the service parameter
        /// </summary>
        public ECUDiagnosticsParameterType Type
        {
            get { IsValid(); return base.Type; }
        }

        string IPmECUDiagnostics2ServiceRequestParameter.Unit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_Unit");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return Unit;
            }
        }

        /// <summary>
        /// The unit of the parameter.
        /// </summary>
        public string Unit
        {
            get { IsValid(); return base.Unit; }
        }

        ECUDiagnosticsValidityType IPmECUDiagnostics2ServiceRequestParameter.Validity
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<ECUDiagnosticsValidityType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsValidityType>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_Validity");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return Validity;
            }
        }

        /// <summary>
        /// Value is the only automation member with a setter, and both of its accessors follow the
        /// same marshal-or-direct split.
        /// </summary>
        object IPmECUDiagnostics2ServiceRequestParameter.Value
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_Value");
                    return m_STAInvoker.Call(d);
                }
                else
                {
                    using (new AutomationFlag(true)) return Value;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter uses STACallWrapperVoid<object> and passes the incoming value as
                    // the call argument. The marshalled call therefore lands back on set_Value
                    // with the same value.
                    var d = (STAInvoker.STACallWrapperVoid<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<object>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.set_Value");
                    m_STAInvoker.Call(d, value);
                }
                else
                {
                    // The assignment goes through the public Value setter, so IsValid() runs
                    // before base.Value is written.
                    using (new AutomationFlag(true)) Value = value;
                }
            }
        }

        object IPmECUDiagnostics2ServiceRequestParameter.ValueRestrictions
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var d = (STAInvoker.STACallWrapper<object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<object>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceRequestParameter.get_ValueRestrictions");
                    return m_STAInvoker.Call(d);
                }
                using (new AutomationFlag(true)) return ValueRestrictions;
            }
        }

        /// <summary>
        /// The value of the parameter.
        /// </summary>
        public object Value
        {
            get { IsValid(); return base.Value; }
            // Writes get the same IsValid() call as reads before the value is stored in the
            // inherited Value.
            set { IsValid(); base.Value = value; }
        }

        /// <summary>
        /// Provides the values and constraints for the value types "Enum", "Range" and "MinMax"
        /// </summary>
        public object ValueRestrictions
        {
            // This uses the same inner-call scope as DisplayName around the inherited read, ended
            // once the value is returned.
            get { IsValid(); using (new DiagDeviceExtensionInnerCall()) return base.ValueRestrictions; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Updates the values of the service request parameter
        /// </summary>
        /// <param name="requestParameter">The parameter whose values are taken over.</param>
        public void UpdateValues(PmECUDiagnostics2ServiceRequestParameter requestParameter)
        {
            // Base data is refreshed first, then the layout values. The source is read through its
            // public getters, so its IsValid() check runs for each value taken over. keyParameter
            // is a base field assigned here after base.UpdateValues, so this assignment is the
            // value the instance keeps.
            base.UpdateValues(requestParameter);
            this.bitPosition = requestParameter.BitPosition;
            this.bytePosition = requestParameter.BytePosition;
            this.keyParameter = requestParameter.IsKEYParameter;
            this.bitLength = requestParameter.BitLength;
        }

        #endregion
    }

}
