using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Interface to handle a com param, currently used by Variant Coding
    /// </summary>
    public interface IComparam
    {
        /// <summary>
        /// Occurs when the active value has been changed.
        /// </summary>
        event ValueChanged ActiveValueChanged;

        /// <summary>
        /// Occurs when the configured value has been changed.
        /// </summary>
        event ValueChanged ConfiguredValueChanged;

        /// <summary>
        /// Occurs when the default value has been changed.
        /// </summary>
        event ValueChanged DefaultValueChanged;

        /// <summary>
        /// Gets or sets the comparam class 
        /// </summary>
        string ComparamClass { get; set; }

        /// <summary>
        /// Sets the current value.
        /// The additional validation handling will be suppressed.
        /// </summary>
        /// <value>
        /// The current value.
        /// </value>
        object CurrentValueInternal { set; }

        /// <summary>
        /// Gets the error text.
        /// </summary>
        /// <value>
        /// The error text.
        /// </value>
        string ErrorText { get; }

        /// <summary>
        /// Gets the current value as an object.
        /// </summary>
        /// <value>
        /// The value as object.
        /// </value>
        object CurrentValue { get; }

        /// <summary>
        /// Gets the current value as a string.
        /// </summary>
        /// <value>
        /// The current value as a string.
        /// </value>
        string CurrentValueAsString { get; }

        /// <summary>
        /// Gets the default value as string.
        /// </summary>
        /// <value>
        /// The default value as string.
        /// </value>
        string DefaultValueAsString { get; }

        /// <summary>
        /// Gets the comparam display name.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; }

        /// <summary>
        /// Gets the internal type of the device.
        /// </summary>
        /// <value>
        /// The type of the device internal.
        /// </value>
        DataTypes DeviceInternalType { get; }

        /// <summary>
        /// Gets the long name
        /// </summary>
        /// <value>
        /// Long name
        /// </value>
        string LongName { get; }

        /// <summary>
        /// Gets the ODX default value.
        /// </summary>
        /// <value>
        /// The ODX default value.
        /// </value>
        object ODXDefaultValue { get; }

        /// <summary>
        /// Gets the radix of the param
        /// </summary>
        ECUDiagnosticsRadixType Radix { get; }

        /// <summary>
        /// Gets the short name used in ODX.
        /// </summary>
        string ShortName { get; }

        /// <summary>
        /// Gets the path of the ComparamShortName
        /// </summary>
        string ShortNamePath { get; }

        /// <summary>
        /// Gets the type of the comparam.
        /// </summary>
        /// <value>
        /// The type of the comparam.
        /// </value>
        ECUDiagnosticsParameterType Type { get; }

        /// <summary>
        /// Gets the unit of the comparam
        /// </summary>
        string Unit { get; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value as object.
        /// </value>
        object Value { get; set; }

        /// <summary>
        /// Gets or sets the value as a string.
        /// </summary>
        /// <value>
        /// The value as string.
        /// </value>
        string ValueAsString { get; set; }

        /// <summary>
        /// Gets the restrictions of the comparam that can be either an IPmECUDiagnostics2NumericRestrictions object, representing an interval, or an IPmECUDiagnostics2NumericValueSet, representing a list of discrete value sets.
        /// </summary>
        object ValueRestrictions { get; }

        /// <summary>
        /// Clones this Comparam
        /// </summary>
        /// <returns>The cloned comparam.</returns>
        IComparam Clone();

        /// <summary>
        /// Gets the data of the comparam.
        /// </summary>
        /// <returns>The comparam data.</returns>
        IComparamData GetComparamData();

        /// <summary>
        /// Resets to the default values read from ODX
        /// </summary>
        void ResetToODXValue();

        /// <summary>
        /// Updates the values from the given comparam.
        /// </summary>
        /// <param name="comparam">The <see cref="IComparam"/> to use for update.</param>
        void UpdateValues(IComparam comparam);
    }
}
