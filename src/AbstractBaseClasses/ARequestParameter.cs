using System;
using System.Reflection;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.ExceptionLogger;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

/// <summary>
/// Represents a diagnostic communication parameter whose value can be modified by the user.
/// </summary>
public abstract class ARequestParameter : AParameter, IParameterChanged
{
    #region Member variables

    /// <summary>
    /// The default value.
    /// </summary>
    protected object defaultValue;

    /// <summary>
    /// The key parameter.
    /// </summary>
    protected bool keyParameter;

    /// <summary>
    /// The read only.
    /// </summary>
    protected bool readOnly;

    /// <summary>
    /// The current diagnostics settings.
    /// </summary>
    private readonly PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings;

    #endregion

    #region Member events

    /// <summary>
    /// Occurs when a parameter has been changed, or will change.
    /// </summary>
    public event ParameterChanged ParameterChangedEvent;

    /// <summary>
    /// Occurs after the internal value changed (that means checks were passed).
    /// </summary>
    public event ParameterChanged ParameterValueChangedEvent;

    #endregion

    #region Construction and initialization

    /// <summary>
    /// Initializes a new instance of the <see cref="ARequestParameter"/> class.
    /// </summary>
    /// <param name="shortName">The short name.</param>
    /// <param name="longName">The long name.</param>
    /// <param name="description">The description.</param>
    /// <param name="path">The path.</param>
    /// <param name="semantic">The semantic.</param>
    /// <param name="type">The type.</param>
    /// <param name="deviceInternalType">Type of the device internal data.</param>
    /// <param name="unit">The unit.</param>
    /// <param name="value">The value.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <param name="readOnly">If set to <c>true</c> the parameter is read only.</param>
    /// <param name="keyParameter">If set to <c>true</c> the parameter is a key parameter.</param>
    /// <param name="valueRestrictions">The value restrictions.</param>
    /// <param name="radix">Ingress value semantic.</param>
    /// <param name="validity">Describes the validity of the value and the value restrictions.</param>
    /// <param name="diagnosticsSettings">Current diagnostics settings.</param>
    /// <param name="errorText">Error text.</param>
    protected ARequestParameter(string shortName, string longName, string description, string path, string semantic, ECUDiagnosticsParameterType type, DataTypes deviceInternalType, string unit, object value, object defaultValue, bool readOnly, bool keyParameter, AECUDiagnostics2Object valueRestrictions, DisplayModeFlags radix, ECUDiagnosticsValidityType validity, PmECUDiagnostics2DiagnosticsSettings diagnosticsSettings, string errorText) :
        base(shortName, longName, description, path, semantic, type, deviceInternalType, unit, value, validity, valueRestrictions, radix, errorText)
    {
        this.diagnosticsSettings = diagnosticsSettings;
        this.readOnly = readOnly;
        this.keyParameter = keyParameter;
        deviceInternalDataType = deviceInternalType;
        this.defaultValue = defaultValue != null ? DiagDeviceExtension2Constants.ConvertParameterValue(defaultValue, type, deviceInternalType) : DiagDeviceExtension2Constants.ConvertParameterValue(value, type, deviceInternalType);
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Gets the default value for this parameter.
    /// </summary>
    /// <value>The default value.</value>
    public object DefaultValue => defaultValue;

    /// <summary>
    /// Gets the default value as string. Is only not empty for integers.
    /// </summary>
    public string DefaultValueAsString => AParameter.GetValueAsString(defaultValue, deviceInternalDataType, type, RadixInternal);

    /// <summary>
    /// Gets the current diagnostics settings.
    /// </summary>
    public PmECUDiagnostics2DiagnosticsSettings DiagnosticsSettings => diagnosticsSettings;

    /// <summary>
    /// Gets a value indicating whether this instance is key parameter.
    /// </summary>
    public bool IsKEYParameter => keyParameter;

    /// <summary>
    /// Gets a value indicating whether this instance is read only.
    /// </summary>
    public bool IsReadOnly => readOnly;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is valid.
    /// If the validity flag is changed the value restriction instance is changed as well.
    /// </summary>
    public override bool Valid
    {
        get => base.Valid;
        set
        {
            base.Valid = value;
            if (valueRestrictions != null)
            {
                valueRestrictions.Valid = value;
            }
        }
    }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>The value.</value>
    /// <exception cref="System.ArgumentNullException">If the new value is null because a null value is not allowed.</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">Is thrown if the given <see cref="DataTypes"/> is invalid for the given value or parameter is out of valid value restriction boundaries.</exception>
    /// <exception cref="System.ArgumentException">Is thrown if the parameter is readonly.</exception>
    public new object Value
    {
        get => base.Value;
        set
        {
            if (value == null)
            {
                throw new ArgumentNullException(DiagDeviceExtension2Resources.EXCEPTION_NULL_NOT_ALLOWED);
            }

            if (readOnly)
            {
                throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_PARAMETER_READ_ONLY);
            }

            var oldValue = this.value;
            switch (type)
            {
                case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeString:
                case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeText:
                    this.value = SetStringValue(value);
                    break;
                case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeBytefield:
                    this.value = SetByteFieldValue(value);
                    break;
                case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeInteger:
                    this.value = SetIntegerValue(value);
                    break;
                case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeFloat:
                    this.value = SetDoubleValue(value);
                    break;
            }

            // Inform the editor if a new value has been set to update the UI.
            // No exception can occur any longer from here on.
            try
            {
                ParameterChangedEvent?.Invoke(path);
            }
            catch (Exception exception)
            {
                UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(exception);

                // Restore the old value.
                this.value = oldValue;

                // Inform the editor about the old value to update the UI.
                ParameterValueChangedEvent?.Invoke(path);

                throw;
            }
        }
    }

    /// <summary>
    /// Gets or sets the value of the parameter as string.
    /// Depends on radix and validity mapping.
    /// </summary>
    /// <value>The value of the parameter.</value>
    /// <exception cref="System.ArgumentNullException">If the new value is null because a null value is not allowed.</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">Is thrown if the given <see cref="DataTypes"/> is invalid for the given value or parameter is out of valid value restriction boundaries.</exception>
    /// <exception cref="System.ArgumentException">Is thrown if the parameter is readonly.</exception>
    public override string ValueAsString
    {
        get
        {
            return base.ValueAsString;
        }

        set
        {
            if (value.Equals(ValueAsString))
            {
                return;
            }
            string tempString;
            switch (Type)
            {
                case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeInteger:
                    tempString = value.Trim();
                    if (value.StartsWith("0b"))
                    {
                        // Convert into binary value
                        var tempBinaryString = tempString.Substring(2);
                        ulong result = 0;
                        for (var i = 0; i < tempBinaryString.Length; i++)
                        {
                            var nextChar = tempBinaryString[tempBinaryString.Length - (i + 1)];
                            if (nextChar != '0' && nextChar != '1')
                            {
                                throw new ArgumentException();
                            }

                            ulong nextDigit = (nextChar == '0') ? 0UL : 1UL;
                            result += (ulong)Math.Pow(2, i) * nextDigit;
                        }
                        // Send back as decimal string.
                        Value = result;
                    }
                    else if (tempString.StartsWith("0x") == false)
                    {
                        // no binary or hex string, check for numeric decimal string (with a leading minus sign)...
                        for (var i = tempString.StartsWith("-") ? 1 : 0; i < tempString.Length; i++)
                        {
                            var nextChar = tempString[i];
                            if (nextChar != '0' && nextChar != '1' && nextChar != '2' && nextChar != '3' && nextChar != '4' && nextChar != '5' && nextChar != '6' && nextChar != '7' && nextChar != '8' && nextChar != '9')
                            {
                                throw new ArgumentException();
                            }
                        }
                        Value = tempString;
                    }
                    else
                    {
                        Value = tempString;
                    }

                    break;
                case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeString:
                case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeText:
                    Value = value;
                    break;
                default:
                    // do not parse ...
                    tempString = value.Trim();
                    Value = tempString;
                    break;
            }
        }
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Sets the value without checking the range.
    /// </summary>
    /// <param name="value">The value.</param>
    public void SetValueWithoutRangeCheck(object value)
    {
        this.value = DiagDeviceExtension2Constants.ConvertParameterValue(value, type, deviceInternalDataType);
        ParameterValueChangedEvent?.Invoke(path);
    }
    #endregion

    #region Internal methods

    /// <summary>
    /// Updates all values.
    /// </summary>
    /// <param name="requestParameter">The request parameter.</param>
    public void UpdateValues(ARequestParameter requestParameter)
    {
        base.UpdateValues(requestParameter);
        defaultValue = requestParameter.DefaultValue;
        readOnly = requestParameter.IsReadOnly;
        valueRestrictions = requestParameter.ValueRestrictions as AECUDiagnostics2Object;
        ParameterValueChangedEvent?.Invoke(path);
    }

    /// <summary>
    /// Sets the byte field value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The converted byte field.</returns>
    private object SetByteFieldValue(object value)
    {
        var newValue = DiagDeviceExtension2Constants.ConvertToByteField(value);
        if (diagnosticsSettings is { DiagComParameterLimitsCheck: true })
        {
            if (valueRestrictions is PmECUDiagnostics2LengthValueRestrictions restriction &&
                (newValue.Length > restriction.MaximumLength || newValue.Length < restriction.MinimumLength))
            {
                throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_LENGTH_TOO_LONG);
            }
        }

        return newValue;
    }

    /// <summary>
    /// Sets the double value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The converted double value.</returns>
    private object SetDoubleValue(object value)
    {
        var newValue = DiagDeviceExtension2Constants.ConvertToDoubleValue(value);
        if (diagnosticsSettings is { DiagComParameterLimitsCheck: true })
        {
            var restriction = valueRestrictions as PmECUDiagnostics2FloatingPointValueRestrictions;
            if (restriction != null && (newValue > restriction.UpperLimit || newValue < restriction.LowerLimit))
            {
                throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_RANGES_VIOLATED);
            }
        }

        return newValue;
    }

    /// <summary>
    /// Sets the integer value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The converted integer value.</returns>
    private object SetIntegerValue(object value)
    {
        if (DiagDeviceExtension2Constants.IsSignedValue(deviceInternalDataType))
        {
            var newValue = DiagDeviceExtension2Constants.ConvertIntegerValueToLong(value);
            var restriction = valueRestrictions as PmECUDiagnostics2IntegerValueRestrictions;
            if (diagnosticsSettings is { DiagComParameterLimitsCheck: true })
            {
                if (restriction != null && (newValue > restriction.UpperLimit || newValue < restriction.LowerLimit))
                {
                    throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_RANGES_VIOLATED);
                }
            }

            return newValue;
        }
        else
        {
            var newValue = DiagDeviceExtension2Constants.ConvertIntegerValueToULong(value);
            var restriction = valueRestrictions as PmECUDiagnostics2UnsignedIntegerValueRestrictions;
            if (diagnosticsSettings is { DiagComParameterLimitsCheck: true })
            {
                if (restriction != null && (newValue > restriction.UpperLimit || newValue < restriction.LowerLimit))
                {
                    throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_RANGES_VIOLATED);
                }
            }

            return newValue;
        }
    }

    /// <summary>
    /// Sets the string value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The value as string.</returns>
    private object SetStringValue(object value)
    {
        if (diagnosticsSettings is { DiagComParameterLimitsCheck: true })
        {
            switch (valueRestrictions)
            {
                case PmECUDiagnostics2LengthValueRestrictions:
                    {
                        // Nothing to check here... the comserver truncates the string.
                        break;
                    }
                case PmECUDiagnostics2TexttableRestrictions restriction:
                    {
                        if (restriction.Contains(value.ToString()) == false)
                        {
                            throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_NOT_IN_TEXTTABLE);
                        }

                        break;
                    }
            }
        }
        return value.ToString();
    }
    #endregion
}
