using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation
{
    /// <summary>
    /// Factory for creating simple value restriction objects.
    /// </summary>
    public class SimpleValueRestrictionsFactory
    {
        /// <summary>
        /// Creates a value restriction object based on the provided parameter and diagnostics parameter type.
        /// </summary>
        /// <param name="parameter">The diagnostic request parameter.</param>
        /// <param name="diagnosticsParameterType">The diagnostics parameter type.</param>
        /// <returns>The created value restriction object.</returns>
        public static AECUDiagnostics2Object CreateValueRestriction(IDSRequestParameter parameter, ECUDiagnosticsParameterType diagnosticsParameterType)
        {
            AECUDiagnostics2Object valueRestrictions = null;
            DataTypes type = parameter.ParameterType;

            // Texttable parameters are restricted to a list of allowed texts. Min and Max are not
            // read for them.
            if (IsTexttableType(type))
            {
                // One entry per request option, taken from its Text in option order.
                valueRestrictions = CreateTexttableRestrictions(TexttableEntriesFromParameterOptions(parameter.RequestParameterOptions));
            }
            else
            {
                // Don't create an own method to get the value restriction object because the return type of diag device does not match the return type of the automation object.
                object minValue = parameter.Min;
                object maxValue = parameter.Max;

                // Can return null, for example for a parameter type that has no case in
                // CreateSimpleValueRestrictions.
                valueRestrictions = CreateSimpleValueRestrictions(diagnosticsParameterType, type, minValue, maxValue);
            }

            return valueRestrictions;
        }

        /// <summary>
        /// Creates a value restriction object based on the provided diagnostic parameter and diagnostics parameter type.
        /// </summary>
        /// <param name="parameter">The diagnostic request parameter.</param>
        /// <param name="diagnosticsParameterType">The diagnostics parameter type.</param>
        /// <returns>The created value restriction object.</returns>
        public static AECUDiagnostics2Object CreateValueRestriction(IDSDiagnosticParameter parameter, ECUDiagnosticsParameterType diagnosticsParameterType)
        {
            AECUDiagnostics2Object valueRestrictions = null;
            DataTypes type = parameter.ParameterType;

            if (IsTexttableType(type))
            {
                // A diagnostic parameter supplies only its current value, so the restriction holds
                // exactly one entry: that value's ToString(). A null Value throws here.
                valueRestrictions = CreateTexttableRestrictions(TexttableEntriesFromParameterValue(parameter.Value));
            }
            else
            {
                // Don't create an own method to get the value restriction object because the return type of diag device does not match the return type of the automation object.
                object minValue = parameter.RangeInfo.MinValue;
                object maxValue = parameter.RangeInfo.MaxValue;

                valueRestrictions = CreateSimpleValueRestrictions(diagnosticsParameterType, type, minValue, maxValue);
            }

            return valueRestrictions;
        }

        /// <summary>
        /// Creates a value restriction object based on the provided parameter and its value restrictions.
        /// </summary>
        /// <param name="parameter">The parameter object.</param>
        /// <returns>The created value restriction object.</returns>
        public static AECUDiagnostics2Object CreateValueRestriction(AParameter parameter)
        {
            // Builds a new restriction from the parameter's existing one. If ValueRestrictions is
            // null or of an unrecognized type, the result is null.
            object valueRestictions = parameter.ValueRestrictions;
            AECUDiagnostics2Object result = null;

            if (valueRestictions != null)
            {
                if (valueRestictions is IPmECUDiagnostics2TexttableRestrictions)
                {
                    IPmECUDiagnostics2TexttableRestrictions texttableRestrictions = valueRestictions as IPmECUDiagnostics2TexttableRestrictions;
                    // Sized from Count before copying. Item is read with zero-based indices.
                    string[] items = new string[texttableRestrictions.Count];

                    for (int i = 0; i < texttableRestrictions.Count; i++)
                    {
                        items[i] = texttableRestrictions.Item(i);
                    }

                    result = CreateTexttableRestrictions(items);
                }
                else if (valueRestictions is IPmECUDiagnostics2IntegerValueRestrictions)
                {
                    IPmECUDiagnostics2IntegerValueRestrictions integerRestrictions = valueRestictions as IPmECUDiagnostics2IntegerValueRestrictions;
                    object minValue = integerRestrictions.LowerLimit;
                    object maxValue = integerRestrictions.UpperLimit;
                    result = CreateIntegerValueRestrictions(minValue, maxValue);
                }
                else if (valueRestictions is IPmECUDiagnostics2UnsignedIntegerValueRestrictions)
                {
                    IPmECUDiagnostics2UnsignedIntegerValueRestrictions unsignedIntegerValue = valueRestictions as IPmECUDiagnostics2UnsignedIntegerValueRestrictions;
                    object minValue = unsignedIntegerValue.LowerLimit;
                    object maxValue = unsignedIntegerValue.UpperLimit;
                    result = CreateUnsignedIntegerValueRestrictions(minValue, maxValue);
                }
                else if (valueRestictions is IPmECUDiagnostics2FloatingPointValueRestrictions)
                {
                    IPmECUDiagnostics2FloatingPointValueRestrictions floatingPointValue = valueRestictions as IPmECUDiagnostics2FloatingPointValueRestrictions;
                    object minValue = floatingPointValue.LowerLimit;
                    object maxValue = floatingPointValue.UpperLimit;
                    result = CreateFloatingPointValueRestrictions(minValue, maxValue);
                }
                else if (valueRestictions is IPmECUDiagnostics2LengthValueRestrictions)
                {
                    IPmECUDiagnostics2LengthValueRestrictions lengthValue = valueRestictions as IPmECUDiagnostics2LengthValueRestrictions;
                    // Both limits are passed on as they are, without conversion or ordering
                    // checks.
                    object maxLength = lengthValue.MaximumLength;
                    object minLength = lengthValue.MinimumLength;
                    // The length constructor takes the maximum first, so the arguments are in
                    // (max, min) order.
                    result = CreateLengthValueRestrictions(maxLength, minLength);
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a floating point value restriction object with the specified minimum and maximum values.
        /// </summary>
        /// <param name="minValue">The minimum value for the floating point value.</param>
        /// <param name="maxValue">The maximum value for the floating point value.</param>
        /// <returns>A floating point value restriction object with the specified minimum and maximum values.</returns>
        private static PmECUDiagnostics2FloatingPointValueRestrictions CreateFloatingPointValueRestrictions(object minValue, object maxValue)
        {
            // The limits pass through as objects. Their numeric type is whatever the source
            // supplied.
            return new PmECUDiagnostics2FloatingPointValueRestrictions(minValue, maxValue);
        }

        /// <summary>
        /// Creates an integer value restriction object with the specified minimum and maximum values.
        /// </summary>
        /// <param name="minValue">The minimum value for the integer restriction.</param>
        /// <param name="maxValue">The maximum value for the integer restriction.</param>
        /// <returns>An integer value restriction object with the specified minimum and maximum values.</returns>
        private static PmECUDiagnostics2IntegerValueRestrictions CreateIntegerValueRestrictions(object minValue, object maxValue)
        {
            return new PmECUDiagnostics2IntegerValueRestrictions(minValue, maxValue);
        }

        /// <summary>
        /// Creates a length value restriction object with the specified maximum and minimum length.
        /// </summary>
        /// <param name="maxLength">The maximum length of the value.</param>
        /// <param name="minLength">The minimum length of the value.</param>
        /// <returns>A length value restriction object with the specified maximum and minimum length.</returns>
        private static PmECUDiagnostics2LengthValueRestrictions CreateLengthValueRestrictions(object maxLength, object minLength)
        {
            return new PmECUDiagnostics2LengthValueRestrictions(maxLength, minLength);
        }

        /// <summary>
        /// Creates a simple value restriction based on the specified diagnostics parameter type and value range.
        /// </summary>
        /// <param name="diagnosticsParameterType">The type of the diagnostics parameter.</param>
        /// <param name="internalType">The internal data type of the parameter.</param>
        /// <param name="minValue">The minimum value allowed for the parameter.</param>
        /// <param name="maxValue">The maximum value allowed for the parameter.</param>
        /// <returns>An object derived from <see cref="AECUDiagnostics2Object"/> representing the created simple value restriction, or <c>null</c>.</returns>
        private static AECUDiagnostics2Object CreateSimpleValueRestrictions(ECUDiagnosticsParameterType diagnosticsParameterType, DataTypes internalType, object minValue, object maxValue)
        {
            AECUDiagnostics2Object valueRestriction = null;

            // Only the four listed parameter types produce a restriction. Every other type leaves
            // the result null.
            switch (diagnosticsParameterType)
            {
                case ECUDiagnosticsParameterType.MasterRuleDynamic:
                case ECUDiagnosticsParameterType.MasterRuleFixedLength:
                    // Master rule types are restricted by length. minValue and maxValue move
                    // positions to match the (max, min) signature: min 1 and max 8 become
                    // CreateLengthValueRestrictions(8, 1).
                    valueRestriction = CreateLengthValueRestrictions(maxValue, minValue);
                    break;
                case ECUDiagnosticsParameterType.NumericalValue:
                    // Signedness of the internal data type chooses between signed and unsigned
                    // integer limits.
                    if (DiagDeviceExtension2Constants.IsSignedValue(internalType))
                    {
                        valueRestriction = CreateIntegerValueRestrictions(minValue, maxValue);
                    }
                    else
                    {
                        valueRestriction = CreateUnsignedIntegerValueRestrictions(minValue, maxValue);
                    }

                    break;
                case ECUDiagnosticsParameterType.FloatingPoint:
                    valueRestriction = CreateFloatingPointValueRestrictions(minValue, maxValue);
                    break;
                // Texttable deliberately yields null here. The public overloads build texttable
                // restrictions before ever calling this method.
                case ECUDiagnosticsParameterType.Texttable:
                    break;
            }

            return valueRestriction;
        }

        /// <summary>
        /// Creates a text-based value restriction object with the specified entries.
        /// </summary>
        /// <param name="entries">An array of strings representing the allowed entries.</param>
        /// <returns>A text-based value restriction object.</returns>
        private static AECUDiagnostics2Object CreateTexttableRestrictions(string[] entries)
        {
            // An empty array produces a texttable restriction with no entries.
            PmECUDiagnostics2TexttableRestrictions restrictions = new PmECUDiagnostics2TexttableRestrictions();
            restrictions.AddItems(entries);
            return restrictions;
        }

        /// <summary>
        /// Creates a new instance of the PmECUDiagnostics2UnsignedIntegerValueRestrictions class with the specified minimum and maximum values.
        /// </summary>
        /// <param name="minValue">The minimum value for the unsigned integer restriction.</param>
        /// <param name="maxValue">The maximum value for the unsigned integer restriction.</param>
        /// <returns>A new instance of the PmECUDiagnostics2UnsignedIntegerValueRestrictions class.</returns>
        private static PmECUDiagnostics2UnsignedIntegerValueRestrictions CreateUnsignedIntegerValueRestrictions(object minValue, object maxValue)
        {
            return new PmECUDiagnostics2UnsignedIntegerValueRestrictions(minValue, maxValue);
        }

        /// <summary>
        /// Checks if the given data type is a texttable type.
        /// </summary>
        /// <param name="types">The data type to check.</param>
        /// <returns><c>true</c> if the data type is a texttable type; otherwise, <c>false</c>.</returns>
        private static bool IsTexttableType(DataTypes types)
        {
            // Uses the same type mapping as the rest of the device, so texttable detection cannot
            // disagree with it.
            return DiagDeviceExtension2Constants.GetParameterType(types) == ECUDiagnosticsParameterType.Texttable;
        }

        /// <summary>
        /// Converts the texttable entries from the parameter options to an array of strings.
        /// </summary>
        /// <param name="options">The parameter options.</param>
        /// <returns>An array of strings representing the texttable entries.</returns>
        private static string[] TexttableEntriesFromParameterOptions(IDSRequestParameterOptions options)
        {
            // Zero options produce an empty array, not null.
            string[] entries = new string[options.Count];

            for (int i = 0; i < options.Count; i++)
            {
                entries[i] = options[i].Text;
            }

            return entries;
        }

        /// <summary>
        /// Converts the given value to an array of text entries.
        /// </summary>
        /// <param name="value">The value to be converted.</param>
        /// <returns>An array containing the converted text entries.</returns>
        private static string[] TexttableEntriesFromParameterValue(object value)
        {
            // Always a single-element array.
            return new string[] { value.ToString() };
        }
    }
}
