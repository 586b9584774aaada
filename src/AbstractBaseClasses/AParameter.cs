using System;
using System.ComponentModel;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.ExceptionLogger;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

/// <summary>
/// Represents the base of a diagnostic communication parameter.
/// </summary>
public abstract class AParameter : ANamedObject
{
    #region Member variables

    /// <summary>
    /// Error text to be displayed in the watch list.
    /// </summary>
    private readonly string errorText;

    /// <summary>
    /// The semantic.
    /// </summary>
    private string semantic;

    /// <summary>
    /// The unit.
    /// </summary>
    private string unit;

    /// <summary>
    /// The validity state.
    /// </summary>
    private ECUDiagnosticsValidityType validity;

    /// <summary>
    /// The deviceInternalDataType.
    /// </summary>
    protected DataTypes deviceInternalDataType;

    /// <summary>
    /// The path.
    /// </summary>
    protected string path;

    /// <summary>
    /// The type.
    /// </summary>
    protected ECUDiagnosticsParameterType type;

    /// <summary>
    /// The value.
    /// </summary>
    protected object value;

    /// <summary>
    /// The value restrictions.
    /// </summary>
    protected AECUDiagnostics2Object valueRestrictions;

    #endregion

    #region Construction and initialization

    /// <summary>
    /// Initializes a new instance of the <see cref="AParameter"/> class.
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
    /// <param name="validityType">Describes the validity of the value and the value restrictions.</param>
    /// <param name="valueRestrictions">The value restrictions.</param>
    /// <param name="radix">Ingress value semantic.</param>
    /// <param name="errorText">Error information its raw text to be displayed in ECU Diagnostic watch window.</param>
    protected AParameter(string shortName, string longName, string description, string path, string semantic, ECUDiagnosticsParameterType type, DataTypes deviceInternalType, string unit, object value, ECUDiagnosticsValidityType validityType, AECUDiagnostics2Object valueRestrictions, DisplayModeFlags radix, string errorText)
        : base(shortName, longName, description)
    {
        RadixInternal = radix;
        this.path = path;
        this.semantic = semantic;
        this.type = type;
        this.unit = unit;
        validity = validityType;
        this.valueRestrictions = valueRestrictions;
        // This must be assigned before the conversion below, because the conversion reads the
        // field rather than the parameter.
        deviceInternalDataType = deviceInternalType;
        this.errorText = errorText;
        try
        {
            // Only ArgumentOutOfRangeException is caught, and then the value is stored as null.
            // Any other exception from the conversion leaves the constructor.
            this.value = DiagDeviceExtension2Constants.ConvertParameterValue(value, type, deviceInternalDataType);
        }
        catch (ArgumentOutOfRangeException)
        {
            // With a null value, GetValueAsString throws for types other than bytefield and
            // integer, because it calls value.ToString() there.
            this.value = null;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AParameter"/> class.
    /// </summary>
    protected AParameter()
    {
        // Validity, deviceInternalDataType, RadixInternal, errorText and valueRestrictions keep
        // their type defaults here.
        path = string.Empty;
        semantic = string.Empty;
        type = ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeInteger;
        unit = string.Empty;
        value = null;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the device internal data type.
    /// </summary>
    /// <value>The device internal data type.</value>
    public DataTypes DeviceInternalDataType
    {
        get => deviceInternalDataType;
        // Changing the data type does not convert the stored value again. It only changes how
        // signedness is chosen when the value is formatted.
        set => deviceInternalDataType = value;
    }

    /// <summary>
    /// Gets the error text to be displayed in the watch list.
    /// </summary>
    /// <value>The error text.</value>
    public string ErrorText => errorText;

    /// <summary>
    /// Gets the path.
    /// </summary>
    /// <value>The path.</value>
    public string Path => path;

    /// <summary>
    /// Gets the radix used to display the value.
    /// </summary>
    /// <value>The radix.</value>
    public ECUDiagnosticsRadixType Radix
    {
        get
        {
            // Only Hex and Binary are mapped explicitly. Every other DisplayModeFlags value,
            // including Decimal, reports decimal.
            return RadixInternal switch
            {
                DisplayModeFlags.Hex => ECUDiagnosticsRadixType.ECUDiagnosticsRadixHexadecimal,
                DisplayModeFlags.Binary => ECUDiagnosticsRadixType.ECUDiagnosticsRadixBinary,
                _ => ECUDiagnosticsRadixType.ECUDiagnosticsRadixDecimal,
            };
        }
    }

    /// <summary>
    /// Gets the internal radix.
    /// Internal values, but mapping to <see cref="DisplayModeFlags"/>.
    /// </summary>
    /// <value>The radix.</value>
    public DisplayModeFlags RadixInternal { get; set; }

    /// <summary>
    /// Gets the semantic.
    /// </summary>
    /// <value>The semantic.</value>
    public string Semantic => semantic;

    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <value>The type.</value>
    public ECUDiagnosticsParameterType Type => type;

    /// <summary>
    /// Gets the underlying uid.
    /// </summary>
    /// <value>The uid.</value>
    [Browsable(false)]
    public override string UniqueIdentifier => path;

    /// <summary>
    /// Gets the unit.
    /// </summary>
    /// <value>The unit.</value>
    public string Unit => unit;

    /// <summary>
    /// Gets the validity of the value and the value restrictions.
    /// </summary>
    public ECUDiagnosticsValidityType Validity { get => validity; protected set => validity = value; }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <value>The value.</value>
    public object Value => value;

    /// <summary>
    /// Gets the value of the parameter as formatted string for UI output.
    /// Depends on radix and validity mapping.
    /// </summary>
    /// <value>The value of the parameter.</value>
    public virtual string ValueAsString
    {
        get { return GetValueAsString(value, deviceInternalDataType, type, RadixInternal); }
        // Assignments are ignored here. The getter always formats the stored value again with the
        // current radix.
        set { }
    }

    /// <summary>
    /// Gets the value restrictions.
    /// </summary>
    /// <value>The value restrictions.</value>
    public object ValueRestrictions => valueRestrictions;

    /// <summary>
    /// Gets the parameter value as a formatted, displayable string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="deviceInternalDataType"><see cref="DataTypes"/>.</param>
    /// <param name="type"><see cref="ECUDiagnosticsParameterType"/>.</param>
    /// <param name="radix">The radix (optional, default is <see cref="DisplayModeFlags.Decimal"/>).</param>
    /// <returns>The parameter value as a formatted, displayable string.</returns>
    public static string GetValueAsString(object value, DataTypes deviceInternalDataType, ECUDiagnosticsParameterType type, DisplayModeFlags radix = DisplayModeFlags.Decimal)
    {
        switch (type)
        {
            case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeBytefield:
                return ValuesFormater.FormatBytefieldAsString(value);
            case ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeInteger:
                // Signedness comes from the device internal data type, not from the CLR type of
                // the value.
                bool signed = DiagDeviceExtension2Constants.IsSignedValue(deviceInternalDataType);
                return ValuesFormater.FormatIntegerAsString(value, signed, radix);
            default:
                // Plain ToString is used for every type except bytefield and integer, and radix is
                // ignored for them.
                return value.ToString();
        }
    }

    #endregion

    #region Object overrides

    /// <summary>
    /// Adds the specified suffix to the unique identifier.
    /// Because the path is the unique identifier it is changed.
    /// </summary>
    /// <param name="suffix">The suffix.</param>
    public override void AddUniqueSuffix(string suffix)
    {
        // The path is the unique identifier, so Path changes too. For example, "A" with suffix
        // "_1" becomes "A_1".
        path += suffix;
    }
    #endregion

    #region Internal methods

    /// <summary>
    /// Updates the request parameter.
    /// This is called if a cache value is used for the device object response.
    /// </summary>
    /// <param name="otherParameter">The other parameter.</param>
    protected void UpdateValues(AParameter otherParameter)
    {
        // Copies everything except errorText, which is readonly, and valueRestrictions. This
        // instance keeps its own values for both.
        UpdateValues(otherParameter.ShortName, otherParameter.LongName, otherParameter.Description);
        path = otherParameter.Path;
        semantic = otherParameter.Semantic;
        type = otherParameter.Type;
        unit = otherParameter.Unit;
        // Copies the reference as is; ConvertParameterValue is not applied again.
        value = otherParameter.Value;
        deviceInternalDataType = otherParameter.DeviceInternalDataType;
        RadixInternal = otherParameter.RadixInternal;
        Validity = otherParameter.Validity;
    }
    #endregion
}
