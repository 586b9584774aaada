/*
 * Wraps one communication parameter's request parameter and keeps three values side by side. The
 * configured value is read and written straight through the request parameter. The active value is
 * held in a local field and set from outside through CurrentValueInternal. The default value is
 * supplied at construction. A change reported by the request parameter raises both
 * ConfiguredValueChanged and DefaultValueChanged, while setting the active value raises
 * ActiveValueChanged. CreateInstance picks the concrete class, Clone copies through it, and
 * UpdateValues merges a freshly built instance into an existing one.
 */
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.ComParams;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.MessageHandler;
using torneTec.Common.Types.Automation;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    public class Comparam : IComparam
    {
        protected readonly PmECUDiagnostics2RequestParameter requestParameter;
        /// <summary>
        /// Active value; it stays null until CurrentValueInternal is assigned, and CurrentValue and
        /// CurrentValueAsString both treat null specially.
        /// </summary>
        protected object currentValue;
        /// <summary>
        /// Default value passed in by the caller rather than read from the request parameter;
        /// ResetToODXValue writes it back and UpdateValues can replace it.
        /// </summary>
        protected object defaultValue;
        /// <summary>
        /// Class label stored only here, outside the request parameter, so Clone and UpdateValues
        /// must copy it explicitly.
        /// </summary>
        private string comparamClass;

        public Comparam(PmECUDiagnostics2RequestParameter requestParameter, object defaultValue)
        {
            this.requestParameter = requestParameter;
            this.defaultValue = defaultValue;

            // From here on, every change the request parameter reports runs OnValueChanged for
            // this instance.
            this.requestParameter.ParameterValueChangedEvent += this.OnValueChanged;
        }

        public event ValueChanged ActiveValueChanged;

        public event ValueChanged ConfiguredValueChanged;

        public event ValueChanged DefaultValueChanged;

        public string ComparamClass
        {
            get
            {
                return this.comparamClass;
            }

            set
            {
                this.comparamClass = value;
            }
        }

        public virtual object CurrentValue
        {
            get
            {
                // Null is passed through unchanged; any other stored value is converted using both
                // the parameter type and the device-internal data type.
                if (CurrentValueInternal == null)
                {
                    return null;
                }

                return ECUDiagnostics2.Helpers.DiagDeviceExtension2Constants.ConvertParameterValue(CurrentValueInternal, this.requestParameter.Type, this.requestParameter.DeviceInternalDataType);
            }
        }

        public virtual string CurrentValueAsString
        {
            get
            {
                // Checks the same field as CurrentValue; a null active value is shown as "---"
                // instead of being formatted.
                if (this.currentValue == null)
                {
                    return "---";
                }

                return AbstractBaseClasses.AParameter.GetValueAsString(this.currentValue, this.requestParameter.DeviceInternalDataType, this.requestParameter.Type, this.requestParameter.RadixInternal);
            }
        }

        public object CurrentValueInternal
        {
            get
            {
                return this.currentValue;
            }

            set
            {
                // The field is stored before the event is raised, so handlers that read
                // CurrentValue see the new value. The event fires even when the same value is
                // assigned again.
                this.currentValue = value;

                if (this.ActiveValueChanged != null)
                {
                    this.ActiveValueChanged.Invoke();
                }
            }
        }

        public virtual string DefaultValueAsString
        {
            get
            {
                return AbstractBaseClasses.AParameter.GetValueAsString(this.defaultValue, this.requestParameter.DeviceInternalDataType, this.requestParameter.Type, this.requestParameter.RadixInternal);
            }
        }

        public virtual string Description
        {
            get
            {
                return this.requestParameter.DisplayDescription;
            }
        }

        public DataTypes DeviceInternalType
        {
            get
            {
                return this.requestParameter.DeviceInternalDataType;
            }
        }

        public string DisplayName
        {
            get
            {
                // With the short-name display setting, no prefix is stripped. Otherwise at most
                // one prefix is removed from the long name, for example "CP_P2Timeout" becomes
                // "P2Timeout".
                if (COMDeviceAccess.StaticDisplayDefaultsHelper.DisplayNameType == DisplayNameFlags.ShortName)
                {
                    return this.ShortName;
                }

                if (this.LongName.StartsWith("CP_"))
                {
                    return this.LongName.Substring("CP_".Length);
                }

                // A name with this longer prefix cannot match the "CP_" test above because its
                // third character is "M", so the order of the two tests does not matter.
                if (this.LongName.StartsWith("CPM_KPIT_"))
                {
                    return this.LongName.Substring("CPM_KPIT_".Length);
                }

                return this.LongName;
            }
        }

        public string ErrorText
        {
            get
            {
                return this.requestParameter.ErrorText;
            }
        }

        public string LongName
        {
            get
            {
                return this.requestParameter.LongName;
            }
        }

        public string NameWithoutPrefix
        {
            get
            {
                // Uses the same prefix stripping as DisplayName, but always on the short name and
                // independent of the display setting.
                if (this.requestParameter.ShortName.StartsWith("CP_"))
                {
                    return this.requestParameter.ShortName.Substring("CP_".Length);
                }

                if (this.requestParameter.ShortName.StartsWith("CPM_KPIT_"))
                {
                    return this.requestParameter.ShortName.Substring("CPM_KPIT_".Length);
                }

                return this.requestParameter.ShortName;
            }
        }

        public virtual object ODXDefaultValue
        {
            get
            {
                return this.defaultValue;
            }
        }

        public ECUDiagnosticsRadixType Radix
        {
            get
            {
                return this.requestParameter.Radix;
            }
        }

        public string ShortNamePath
        {
            get
            {
                return this.requestParameter.Path;
            }
        }

        public string ShortName
        {
            get
            {
                return this.requestParameter.ShortName;
            }
        }

        public virtual ECUDiagnosticsParameterType Type
        {
            get
            {
                return this.requestParameter.Type;
            }
        }

        public string Unit
        {
            get
            {
                return this.requestParameter.Unit;
            }
        }

        public virtual object Value
        {
            get
            {
                return this.requestParameter.Value;
            }

            set
            {
                this.requestParameter.Value = value;
            }
        }

        public virtual string ValueAsString
        {
            get
            {
                return this.requestParameter.ValueAsString;
            }

            set
            {
                this.requestParameter.ValueAsString = value;
            }
        }

        public object ValueRestrictions
        {
            get
            {
                return this.requestParameter.ValueRestrictions;
            }
        }

        /// <summary>
        /// Non-virtual counterpart of Value, so GetComparamData and UpdateValues read the request
        /// parameter directly even when a subclass overrides Value.
        /// </summary>
        private object ValueInternal
        {
            get
            {
                return this.requestParameter.Value;
            }
        }

        public static IComparam CreateInstance(PmECUDiagnostics2RequestParameter requestParameter, object defaultValue)
        {
            // Only this exact short name gets the IPComparam subclass; every other name gets a
            // plain Comparam.
            if (requestParameter.ShortName == "CPM_KPIT_DoIPEntityIPAddress")
            {
                return new IPComparam(requestParameter, defaultValue);
            }

            return new Comparam(requestParameter, defaultValue);
        }

        public IComparam Clone()
        {
            // Builds a fresh request parameter from every field of the current one and sends it
            // through CreateInstance, so the clone gets the same concrete class as the original.
            // The stored default is reused as is.
            IComparam newComparam = CreateInstance(
                new PmECUDiagnostics2RequestParameter(
                    this.requestParameter.ShortName,
                    this.requestParameter.LongName,
                    this.requestParameter.Description,
                    this.requestParameter.Path,
                    this.requestParameter.Semantic,
                    this.requestParameter.Type,
                    this.requestParameter.DeviceInternalDataType,
                    this.requestParameter.Unit,
                    this.requestParameter.Value,
                    this.requestParameter.DefaultValue,
                    this.requestParameter.IsReadOnly,
                    this.requestParameter.IsKEYParameter,
                    this.requestParameter.ValueRestrictions as AbstractBaseClasses.AECUDiagnostics2Object,
                    this.requestParameter.RadixInternal,
                    this.requestParameter.Validity,
                    this.requestParameter.DiagnosticsSettings,
                    this.requestParameter.ErrorText),
                defaultValue);
            // Assigning the active value after construction raises ActiveValueChanged on the
            // clone, which has no subscribers yet.
            newComparam.ComparamClass = this.ComparamClass; // not part of constructor/request parameter
            newComparam.CurrentValueInternal = this.CurrentValueInternal;

            return newComparam;
        }

        public IComparamData GetComparamData()
        {
            // The active value is passed raw, while the default and configured values are
            // formatted for the device-internal data type.
            return new ComparamData()
            {
                ActiveValue = this.CurrentValueInternal,
                Class = this.ComparamClass,
                DataType = this.DeviceInternalType,
                DefaultValue = ValuesFormater.ValuesFromType(this.DeviceInternalType, this.defaultValue),
                ShortNamePath = this.ShortNamePath,
                ShortName = this.ShortName,
                Value = ValuesFormater.ValuesFromType(this.DeviceInternalType, this.ValueInternal)
            };
        }

        public void OnValueChanged(string path)
        {
            // The path argument is ignored. Each notification raises the configured-value event
            // and then the default-value event, even though defaultValue itself is not touched
            // here.
            if (this.ConfiguredValueChanged != null)
            {
                this.ConfiguredValueChanged.Invoke();
            }

            if (this.DefaultValueChanged != null)
            {
                this.DefaultValueChanged.Invoke();
            }
        }

        public void ResetToODXValue()
        {
            // Writes the stored default through the setter without range check, rather than
            // assigning Value as the Value property does.
            this.requestParameter.SetValueWithoutRangeCheck(this.defaultValue);
        }

        public void UpdateValues(IComparam comparam)
        {
            // Values are merged only when the source is a Comparam or a subclass. The configured
            // value goes in first, then the active value (raising ActiveValueChanged), then the
            // default.
            var newComparam = comparam as Comparam;
            if (newComparam != null)
            {
                this.requestParameter.SetValueWithoutRangeCheck(newComparam.ValueInternal);
                this.CurrentValueInternal = newComparam.CurrentValueInternal;
                this.defaultValue = newComparam.defaultValue;
            }

            // The class label is copied for any IComparam, including ones that are not Comparam
            // instances.
            this.comparamClass = comparam.ComparamClass;
        }
    }
}
