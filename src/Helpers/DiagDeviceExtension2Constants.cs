using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.PropertyGrid;
using torneTec.PlatformManagement.Automation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    /// <summary>
    /// Provides a set of constants for the device in general.
    /// </summary>
    public static class DiagDeviceExtension2Constants
    {
        /// <summary>Directory for database backups.</summary>
        public const string BackupDirectory = "Backup";

        /// <summary>CAN channel name</summary>
        public const string CANChannel = "CAN";

        /// <summary>Automatic CAN interface.</summary>
        public const string CANAutomaticInterface = "Automatic";

        /// <summary>Virtual CAN interface.</summary>
        public const string CANVirtualInterface = "Virtual";

        /// <summary>torneTec kline interface</summary>
        public const string TornetecKlineInterfaceName = "DCI-KLine1";

        /// <summary>torneTec K-Line channel.</summary>
        public const string KLineTornetecChannel = "K-Line";

        /// <summary>torneTec vendor</summary>
        public const string KLineTornetecVendor = "torneTec";

        /// <summary>Prefix for comparams</summary>
        public const string ComparamsShortNamePrefix = "CP_";

        /// <summary>Automatic K-Line interface.</summary>
        public const string KLineInterfaceAutomatic = "Automatic";

        /// <summary>Unknown vendor.</summary>
        public const string KLineUnknownVendor = "System COM Ports";

        /// <summary>Default ECU offline configuration.</summary>
        public const string CANofflineConfiguration = "Offline";

        /// <summary>Prefix for proprietary comparams</summary>
        public const string ProprietaryComparamsShortNamePrefix = "CPM_KPIT_";

        /// <summary>Directory for temporary files of the odx parser.</summary>
        public const string TempDirectory = "Temp";

        /// <summary>Directory for database of the binary files.</summary>
        public const string BinaryDirectory = "BIN_DB";

        /// <summary>Maximum number of database files that are allowed to parse.</summary>
        public const int MaxNumberOfDatabases = 255;

        /// <summary>Short name of a "ReadDiagnosticTroubleCodes" parameterized service.</summary>
        public const string ParameterizedServiceTypeFaultread = "FAULTREAD";

        /// <summary>Short name of a "ClearDiagnosticTroubleCodesList" parameterized service.</summary>
        public const string ParameterizedServiceTypeFaultclearAll = "FAULTCLEAR_ALL";

        /// <summary>Short name of a "ClearDiagnosticTroubleCode" parameterized service.</summary>
        public const string ParameterizedServiceTypeFaultclearSingle = "FAULTCLEAR_SINGLE";

        /// <summary>Short name of a "ReadEnvironmentData" parameterized service.</summary>
        public const string ParameterizedServiceTypeEnvread = "ENVREAD";

        /// <summary>Offset of a positive response.</summary>
        public const int PositiveResponseOffset = 0x40;

        /// <summary>DTC additional paramter for display truble code.</summary>
        public const string DTCAdditionalParameterDisplayTroubleCode = "Display trouble code";

        /// <summary>DTC additional paramter for level.</summary>
        public const string DTCAdditionalParameterLevel = "DTC level";

        /// <summary>DTC additional paramter for text.</summary>
        public const string DTCAdditionalParameterText = "DTC text";

        /// <summary>Position of the DTC description.</summary>
        public const int DsDTCDescriptionPos = 0;

        /// <summary>Position of the DTC display name.</summary>
        public const int DsDTCDisplayNamePos = 1;

        /// <summary>Position of the DTC display trouble code.</summary>
        public const int DsDTCDisplayTroublePos = 2;

        /// <summary>Position of the DTC level.</summary>
        public const int DsDTCLevelPos = 3;

        /// <summary>Position of the DTC long name.</summary>
        public const int DsDTCLongNamePos = 4;

        /// <summary>Position of the DTC number.</summary>
        public const int DsDTCNumberPos = 5;

        /// <summary>Position of the DTC short name.</summary>
        public const int DsDTCShortNamePos = 6;

        /// <summary>Position of the DTC text.</summary>
        public const int DsDTCTextPos = 7;

        /// <summary>Help id of the ODX database dialog.</summary>
        public const int HelpIDOdxDatabaseDialog = 11178;

        /// <summary>Help id of the vehicle selection dialog.</summary>
        public const int HelpIDVehicleSelectionDialog = 11179;

        /// <summary>Help id of the logical link selection dialog.</summary>
        public const int HelpIDLogicalLinkSelectionDialog = 11180;

        ///<summary>Interface string serial number begin delimiter</summary>
        public const string InterfaceStringSerialNumberBeginDelimiter = ":";

        ///<summary>Interface string serial number end delimiter</summary>
        public const string InterfaceStringSerialNumberEndDelimiter = ")";

        /// <summary>
        /// Its ':' is the begin delimiter searched by GetSerialNumberFromInterfaceString, so the
        /// text before the serial number must hold no earlier ':'.
        /// </summary>
        public const string InterfaceStringChannelSerialNumberSeparator = " (S/N: ";

        /// <summary>Enum of the different diag com types.</summary>
        public enum DiagComTypes
        {
            /// <summary>Service.</summary>
            Service,

            /// <summary>Job.</summary>
            Job,

            /// <summary>Control primitive.</summary>
            ControlPrimitive,

            /// <summary>Protocol parameter set.</summary>
            ProtocolParameterSet
        }

        /// <summary>Native RPC HResults</summary>
        public enum NativeRPCHResults
        {
            /// <summary>The client cannot connect to the server.</summary>
            RPC_E_DISCONNECTED = unchecked((int)0x80010108)
        }

        /// <summary>Help id of the comparams dialog.</summary>
        public const int HelpIDComparamsDialog = 11182;

        /// <summary>Help id of the advanced settings.</summary>
        public const int HelpIDAdvancedSettings = 11181;

        /// <summary>Notification id of the Configuration Wizard if the dialog was canceled.</summary>
        public const int ExecuteCommandIDCancel = 0x2;

        /// <summary>Notification id of the Configuration Wizard if the dialog was finished. This only indicates that the dialog was finished and the configuration wizard was closed. No Check is performed that checks if the data within the dialog was correct.</summary>
        public const int ExecuteCommandIDFinish = 12325;

        /// <summary>Notification code of the Configuration Wizard if the dialog was cancelled and the user canceled also the close request. The flag "DialogCancelled" of the ExecuteCommandInputParams is true in this case.</summary>
        public const int ExecuteCommandConfigurationWizardClosed = 39900;

        /// <summary>Device property to enable or disable the check if a comparam limit is violates. The limits for comparams are defined inside the used ODX database for the dedicated project. If the property is false all comparams will be accepted without any limit violation checks. The check is only executed by setting the diag com that belongs to the comparma.</summary>
        public const string DevicePropertyDiagComParameterLimitsCheck = "DiagComParameterLimitsCheck";

        /// <summary>Device property to enable or disable the cyclic check for ECU connection state. If the property is enabled the cyclic state check executes a selected state check job. Per default the StartComm job is executed.</summary>
        public const string DevicePropertyCyclicConnectionStateCheck = "CyclicConnectionStateCheck";

        /// <summary>Device property to enable or disable the connection state check, if the ECU is activated.</summary>
        public const string DevicePropertyExecuteStartComm = "ExecuteStartCommDuringConnectionCheck";

        /// <summary>Device property to enable or disable the connection state check, if tester present is executed.</summary>
        public const string DevicePropertyExecuteTesterPresent = "ExecuteTesterPresentDuringConnectionCheck";

        ///<summary>Checks that byte fields are equal.</summary>
        ///<param name="byteField1">byte field 1</param>
        ///<param name="byteField2">byte field 2</param>
        ///<returns>true, if equal else return false.</returns>
        public static bool AreByteFieldsEqual(int[] byteField1, int[] byteField2)
        {
            bool returnValue = true;

            if (byteField1.Length != byteField2.Length)
            {
                returnValue = false;
            }

            // The loop condition includes returnValue, so a length mismatch skips all comparing.
            // Two empty arrays are equal, and a null argument throws.
            for (int i = 0; returnValue && i < byteField1.Length; i++)
            {
                if (byteField1[i] != byteField2[i])
                {
                    returnValue = false;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Converts an Object to a long value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>value as a long</returns>
        public static long ConvertIntegerValueToLong(object value)
        {
            long retValue = 0;

            try
            {
                // Convert.ChangeType handles numeric types and plain decimal strings, and rounds a
                // double to the nearest even integer (2.5 becomes 2). Hex, binary and null input
                // throw here and fall into the parsing below.
                retValue = (long)Convert.ChangeType(value, typeof(long));
            }
            catch (Exception)
            {
                // Convert.ToString turns null into an empty string. Null input therefore ends in
                // the exception at the bottom, not in a NullReferenceException.
                string valueAsString = Convert.ToString(value);
                bool valueFound = false;

                if (valueAsString.StartsWith("0x"))
                {
                    // AllowHexSpecifier reads the digits as a two's-complement bit pattern. "0xFF"
                    // gives 255 and "0xFFFFFFFFFFFFFFFF" gives -1.
                    valueFound = long.TryParse(valueAsString.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out retValue);
                }

                if (!valueFound && valueAsString.StartsWith("0b"))
                {
                    ulong tempValue = 0;
                    string valueAsBinary = valueAsString.Substring(2);
                    valueFound = true;

                    // Digits are read from the right, digit i weighing 2^i, so "0b101" gives 1 + 0
                    // + 4 = 5. "0b" with no digits gives 0, and any character other than '0' or
                    // '1' rejects the binary reading.
                    for (int i = 0; i < valueAsBinary.Length; i++)
                    {
                        var s = valueAsBinary[valueAsBinary.Length - (i + 1)];

                        if (s != '0' && s != '1')
                        {
                            valueFound = false;
                            break;
                        }

                        ulong digitValue = s == '0' ? (ulong)0 : (ulong)1;
                        tempValue += (ulong)Math.Pow(2, i) * digitValue;
                    }

                    retValue = (long)tempValue;
                }

                if (!valueFound)
                {
                    // NumberStyles.Any with the invariant culture accepts signs, thousands
                    // separators, exponents and parentheses. "1,000" gives 1000 and "(5)" gives
                    // -5.
                    valueFound = long.TryParse(valueAsString, NumberStyles.Any, CultureInfo.InvariantCulture, out retValue);

                    if (!valueFound)
                    {
                        if (valueAsString.StartsWith("0x"))
                        {
                            valueAsString = valueAsString.Substring(2);
                        }

                        // This is the last resort: bare hex without a prefix, so "FF" gives 255
                        // and "1A" gives 26. Digit-only strings like "10" were already read as
                        // decimal earlier. A failed binary reading can still end here: "0b102" is
                        // read as hex 0xB102, which is 45314.
                        valueFound = long.TryParse(valueAsString, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out retValue);
                    }
                }

                if (!valueFound)
                {
                    // Reached for null, empty text and text no reading accepts, such as "0xZZ".
                    throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_IS_NOT_AN_INTEGER_VALUE);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Converts an Object to a unsigned long value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>value as an unsigned long value.</returns>
        public static ulong ConvertIntegerValueToULong(object value)
        {
            ulong retValue = 0;

            try
            {
                // Negative numbers overflow here. Since the fallbacks reject a leading minus for
                // ulong too, they end in the ArgumentException below.
                retValue = (ulong)Convert.ChangeType(value, typeof(ulong));
            }
            catch (Exception)
            {
                string valueAsString = Convert.ToString(value);
                bool valueFound = false;

                if (valueAsString.StartsWith("0x"))
                {
                    valueFound = ulong.TryParse(valueAsString.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out retValue);
                }

                if (!valueFound && valueAsString.StartsWith("0b"))
                {
                    retValue = 0;
                    string valueAsBinary = valueAsString.Substring(2);
                    valueFound = true;

                    for (int i = 0; i < valueAsBinary.Length; i++)
                    {
                        var s = valueAsBinary[valueAsBinary.Length - (i + 1)];

                        if (s != '0' && s != '1')
                        {
                            valueFound = false;
                            break;
                        }

                        ulong digitValue = s == '0' ? (ulong)0 : (ulong)1;
                        retValue += (ulong)Math.Pow(2, i) * digitValue;
                    }
                }

                if (!valueFound)
                {
                    valueFound = ulong.TryParse(valueAsString, NumberStyles.Any, CultureInfo.InvariantCulture, out retValue);

                    if (!valueFound)
                    {
                        if (valueAsString.StartsWith("0x"))
                        {
                            valueAsString = valueAsString.Substring(2);
                        }

                        valueFound = ulong.TryParse(valueAsString, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out retValue);
                    }
                }

                if (!valueFound)
                {
                    // Catching ArgumentException covers this method and the signed one, because
                    // ArgumentOutOfRangeException derives from it.
                    throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_IS_NOT_AN_UNSIGNED_INTEGER_VALUE);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Converts the currentValue to a proper type.
        /// </summary>
        /// <param name="currentValue">Value to convert.</param>
        /// <param name="type">Type of the parameter.</param>
        /// <param name="internalDeviceType">System type</param>
        /// <returns>Converted value.</returns>
        public static object ConvertParameterValue(object currentValue, ECUDiagnosticsParameterType type, DataTypes internalDeviceType)
        {
            switch (type)
            {
                case ECUDiagnosticsParameterType.PDUParameter:
                    return ConvertToByteField(currentValue);

                case ECUDiagnosticsParameterType.IntegerParameter:
                    // Only INT8, INT16, INT32 and INT64 take the signed path, the same set
                    // IsSignedValue accepts. Every other type is parsed as unsigned, where
                    // negative input fails.
                    switch (internalDeviceType)
                    {
                        case DataTypes.INT32:
                        case DataTypes.INT64:
                        case DataTypes.INT8:
                        case DataTypes.INT16:
                            return ConvertIntegerValueToLong(currentValue);
                        default:
                            return ConvertIntegerValueToULong(currentValue);
                    }

                case ECUDiagnosticsParameterType.FloatingPointParameter:
                    return ConvertToDoubleValue(currentValue);

                // String and byte-array parameters and NotSet come back in string form; null
                // becomes an empty string.
                default:
                    return Convert.ToString(currentValue);
            }
        }

        /// <summary>
        /// Converts a PDU object to an int array.
        /// </summary>
        /// <param name="pdu">PDU object.</param>
        /// <returns>Converted PDU object.</returns>
        public static int[] ConvertPDUObjectToIntArray(object pdu)
        {
            int[] retValue = new int[0];

            // Any string, empty or not, yields an empty array, and null throws on the Equals call.
            // Anything that is not a byte[], such as an int[], fails the cast below and also
            // yields an empty array.
            if (!(pdu is string) && !pdu.Equals(string.Empty))
            {
                //Has to be a byte array if not a string
                try
                {
                    byte[] local = (byte[])pdu;
                    retValue = new int[local.Length];
                    for (int i = 0; i < local.Length; i++)
                    {
                        retValue[i] = local[i];
                    }
                }
                catch (Exception)
                {
                    //If anything goes wrong (e.g. cast) there is nothing to do.
                    //Just return the desired value.
                    retValue = new int[0];
                }
            }

            return retValue;
        }

        /// <summary>
        /// Converts the given string to an numeric array.
        /// </summary>
        /// <param name="pduString">String to convert.</param>
        /// <returns>converted array</returns>
        public static int[] ConvertPDUStringToPDU(string pduString)
        {
            return ValuesFormater.ConvertPDUStringToPDU(pduString);
        }

        /// <summary>
        /// Converts the ValueRangeInformations enum to ECUDiagnosticsValidityType
        /// </summary>
        /// <param name="rangeInfo">Valid range check result</param>
        /// <returns>converted value</returns>
        public static ECUDiagnosticsValidityType ConvertRangeInfoToValidityType(ValueRangeInformations rangeInfo)
        {
            switch (rangeInfo)
            {
                case ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_MISSING: return ECUDiagnosticsValidityType.Missing;
                case ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_INVALID_TYPE: return ECUDiagnosticsValidityType.InvalidType;
                case ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_TOO_HIGH: return ECUDiagnosticsValidityType.TooHigh;
                case ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_TOO_LOW: return ECUDiagnosticsValidityType.TooLow;
                case ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_NOT_EQUAL: return ECUDiagnosticsValidityType.NotEqual;
                case ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_INVALID: return ECUDiagnosticsValidityType.Invalid;
                case ValueRangeInformations.REQUEST_PARAM_RANGE_INFO_VALID: return ECUDiagnosticsValidityType.Valid;
                default:
                    return ECUDiagnosticsValidityType.NotSet;
            }
        }

        /// <summary>
        /// Converts the ResponseStateFlag to ECUDiagnosticsResponseType
        /// </summary>
        /// <param name="responseStateFlag">Service response state</param>
        /// <returns>converted value</returns>
        public static ECUDiagnosticsResponseType ConvertResponseFlagToResponseType(ResponseStateFlag responseStateFlag)
        {
            switch (responseStateFlag)
            {
                case ResponseStateFlag.eST_NONE: return ECUDiagnosticsResponseType.ResponseSuppressed;
                case ResponseStateFlag.eST_DONE: return ECUDiagnosticsResponseType.Positive;
                case ResponseStateFlag.eST_NRC: return ECUDiagnosticsResponseType.Negative;
                case ResponseStateFlag.eST_TIMEOUT: return ECUDiagnosticsResponseType.Timeout;
                default:
                    return ECUDiagnosticsResponseType.Unknown;
            }
        }

        /// <summary>
        /// Converts an object or IEnumerable to a byte array.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Resulting byte array.</returns>
        public static byte[] ConvertToByteArray(object value)
        {
            int[] local = ConvertToByteField(value);
            byte[] retValue = new byte[local.Length];

            for (int i = 0; i < local.Length; i++)
            {
                // ChangeType throws OverflowException for any entry outside 0–255. Enumerable
                // input is already limited to that range by ConvertEnumerableToByteField.
                retValue[i] = (byte)Convert.ChangeType(local[i], typeof(byte));
            }

            return retValue;
        }

        /// <summary>
        /// Converts a string or IEnumerable to a byte field;
        /// </summary>
        /// <param name="value">Object to convert. Either string, byte array or IEnumerable.</param>
        /// <returns>Resulting byte array.</returns>
        public static int[] ConvertToByteField(object value)
        {
            int[] retValue = new int[0];
            // The string test must come before the IEnumerable test because string implements
            // IEnumerable. In the other order "0x12" would be enumerated char by char, each char
            // converted as a number, giving [48, 120, 49, 50].
            if (value is string)
            {
                string parameterString = Convert.ToString(value);

                try
                {
                    retValue = ValuesFormater.ConvertStringToByteField(parameterString);
                }
                catch (ArgumentOutOfRangeException)
                {
                    throw new ArgumentOutOfRangeException(string.Format(DiagDeviceExtension2Resources.EXCEPTION_CANNOT_CONVERT_VALUE_TO_BYTEFIELD_WRONG_STRING_FORMAT, parameterString));
                }
            }
            else if (value is IEnumerable)
            {
                retValue = ConvertEnumerableToByteField(value as IEnumerable);
            }
            else
            {
                // Null, single numbers and other non-enumerable objects land here; only a string
                // or a sequence is accepted.
                throw new ArgumentOutOfRangeException(string.Format(DiagDeviceExtension2Resources.EXCEPTION_CANNOT_CONVERT_VALUE_TO_BYTEFIELD_VALUE_TYPE, value));
            }

            return retValue;
        }

        /// <summary>
        /// Converts a value to a double value.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Converted double value.</returns>
        public static double ConvertToDoubleValue(object value)
        {
            double retValue;
            try
            {
                // ChangeType reads strings with the current culture. The invariant-culture parse
                // below is tried only when this throws, for example for null or for text
                // ChangeType cannot read.
                retValue = (double)Convert.ChangeType(value, typeof(double));
            }
            catch (Exception)
            {
                if (!double.TryParse(Convert.ToString(value), NumberStyles.Any, CultureInfo.InvariantCulture, out retValue))
                {
                    throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_IS_NOT_A_FLOATING_POINT_VALUE);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Gets a string which represents all allowed enum values.
        /// </summary>
        /// <param name="enumType">Type of the enum.</param>
        /// <returns>All allowed enum values <code>value=Name;</code>.</returns>
        public static string GetAllowedEnumValues(Type enumType)
        {
            StringBuilder retValue = new StringBuilder();
            Dictionary<int, string> enumValues = ECUDiagnostics2EnumExtender.GetAllowedValues(enumType);

            // The output follows the key order of the returned dictionary. For {0: "Off", 1: "On"}
            // it reads 0="Off"; 1="On"; with a trailing space, and an empty dictionary gives an
            // empty string.
            foreach (int value in enumValues.Keys)
            {
                retValue.Append(value);
                retValue.Append('=');
                retValue.Append('\"');
                retValue.Append(enumValues[value]);
                retValue.Append('\"');
                retValue.Append(';');
                retValue.Append(' ');
            }

            return retValue.ToString();
        }

        /// <summary>
        /// Gets a new deep copy of output param.
        /// </summary>
        /// <param name="inputArray">Input array.</param>
        /// <returns> Deep copy of inputArray</returns>
        public static int[] GetDeepArrayCopy(int[] inputArray)
        {
            // Elements are ints, so this copy shares nothing with the input; a null input throws.
            int[] outputArray = new int[inputArray.Length];
            for (int i = 0; i < inputArray.Length; i++)
            {
                outputArray[i] = inputArray[i];
            }

            return outputArray;
        }

        /// <summary>
        /// Gets the localizable display name of an enum value.
        /// </summary>
        /// <typeparam name="T">Enum to convert.</typeparam>
        /// <param name="enumValue">Value to convert.</param>
        /// <returns>Display name, or an empty string if none is defined.</returns>
        public static string GetDisplayNameForEnumValue<T>(this T enumValue)
        {
            Type enumType = typeof(T);
            // Enum.GetValues throws ArgumentException when T is not an enum type.
            var values = Enum.GetValues(enumType);

            foreach (T internalDataType in values)
            {
                if (internalDataType.Equals(enumValue))
                {
                    string displayName = Enum.GetName(enumType, internalDataType);
                    object[] att = enumType.GetMember(displayName)[0].GetCustomAttributes(typeof(LocalizableEnumDescription), false);

                    if (att.Length > 0)
                    {
                        return ((LocalizableEnumDescription)att[0]).DisplayName;
                    }
                }
            }

            // Reached when enumValue equals no single member, such as a combined flag value, or
            // when the matching member has no LocalizableEnumDescription.
            return string.Empty;
        }

        /// <summary>
        /// Converts a display name to the corresponding enum.
        /// </summary>
        /// <typeparam name="T">Enum to convert.</typeparam>
        /// <param name="displayName">Display name of the enum value.</param>
        /// <returns>Found enum value</returns>
        public static T GetEnumValueForDisplayName<T>(this string displayName)
        {
            Type enumType = typeof(T);
            var values = Enum.GetValues(enumType);

            foreach (T internalDataType in values)
            {
                string internalName = Enum.GetName(enumType, internalDataType);
                // Every member of T must carry LocalizableEnumDescription, because the first
                // attribute is read without a length check.
                object[] attribute = enumType.GetMember(internalName)[0].GetCustomAttributes(typeof(LocalizableEnumDescription), false);

                // The comparison is ordinal and case-sensitive, and the first matching member in
                // value order wins.
                if (((LocalizableEnumDescription)attribute[0]).DisplayName.Equals(displayName))
                {
                    return internalDataType;
                }
            }

            // No matching display name throws an ArgumentException without message or parameter
            // name.
            throw new ArgumentException();
        }

        /// <summary>
        /// Gets the name for the interface drop down.
        /// </summary>
        /// <param name="channelType">Type of the channel.</param>
        /// <param name="channelIndex">Index of the channel.</param>
        /// <param name="serialNumber">Serial number</param>
        /// <returns>String for the interface drop down.</returns>
        public static string GetInterfaceNameFromChannelAndSerialNumber(string channelType, int channelIndex, string serialNumber)
        {
            // The result must keep the shape that GetSerialNumberFromInterfaceString parses.
            // Channel "CAN", index 1 and serial "12345" give "CAN1 (S/N: 12345)", and the closing
            // ")" must equal InterfaceStringSerialNumberEndDelimiter.
            return channelType + channelIndex + InterfaceStringChannelSerialNumberSeparator + serialNumber + ")";
        }

        /// <summary>
        /// Converts the DataTypes enum to ECUDiagnosticsParameterType
        /// </summary>
        /// <param name="dataType">Type to convert.</param>
        /// <returns>converted value</returns>
        public static ECUDiagnosticsParameterType GetParameterType(DataTypes dataType)
        {
            switch (dataType)
            {
                case DataTypes.STRING:
                case DataTypes.UNICODE2STRING:
                    return ECUDiagnosticsParameterType.StringParameter;

                case DataTypes.A_ASCIISTRING:
                case DataTypes.A_UNICODE2STRING:
                    return ECUDiagnosticsParameterType.ByteArrayParameter;

                case DataTypes.BIT:
                case DataTypes.MULTIPLE:
                    return ECUDiagnosticsParameterType.PDUParameter;

                case DataTypes.FLOAT:
                case DataTypes.DOUBLE:
                    return ECUDiagnosticsParameterType.FloatingPointParameter;

                case DataTypes.INT32:
                case DataTypes.UINT32:
                case DataTypes.INT64:
                case DataTypes.UINT64:
                case DataTypes.INT8:
                case DataTypes.UINT8:
                case DataTypes.INT16:
                case DataTypes.UINT16:
                case DataTypes.A_INT32:
                case DataTypes.A_UINT32:
                    return ECUDiagnosticsParameterType.IntegerParameter;

                // Any DataTypes value not listed above, A_INT32 and A_UINT32 aside, maps to
                // NotSet.
                default:
                    return ECUDiagnosticsParameterType.NotSet;
            }
        }

        /// <summary>
        /// Gets the serial number from a interface drop down string.
        /// </summary>
        /// <param name="description">Description string of the interface drop down.</param>
        /// <returns>Serial number of the device.</returns>
        public static string GetSerialNumberFromInterfaceString(string description)
        {
            string serialNumber = string.Empty;

            // For "CAN1 (S/N: 12345)" the first ':' is at index 9, so startIndex is 10. The last
            // ')' is at 16, giving len 6, and Substring(10, 6).Trim() returns "12345". Without a
            // ':' IndexOf gives -1, so startIndex becomes 0 and the span starts at the beginning.
            int startIndex = description.IndexOf(InterfaceStringSerialNumberBeginDelimiter) + 1;

            // An empty description yields an empty serial number. Null throws already at the
            // IndexOf call above.
            if (!description.Equals(string.Empty) && startIndex > -1)
            {
                var len = description.LastIndexOf(InterfaceStringSerialNumberEndDelimiter) - startIndex;

                if (len > 0)
                {
                    serialNumber = description.Substring(startIndex, len).Trim();
                }
                else
                {
                    // When no ')' follows the start position, the whole description is returned
                    // unchanged. A bare "12345" therefore comes back as "12345".
                    return description;
                }
            }

            return serialNumber;
        }

        /// <summary>
        /// Gets the string representation of a value range.
        /// </summary>
        /// <param name="valueRestrictions">Value restrictions to format.</param>
        /// <param name="radix">Radix the integer or unsigned integer values will be displayed in. Hex or dec.</param>
        /// <returns>string representation of value range</returns>
        public static string GetStringRepresentationOfValueRange(object valueRestrictions, DisplayModeFlags radix = DisplayModeFlags.eDMF_DEC)
        {
            StringBuilder retValue = new StringBuilder();
            // Only the first matching type is written; null or any other type gives an empty
            // string. Floating limits use the invariant culture, so a range reads [0.5,100] on any
            // machine. Radix applies only to the integer and unsigned integer ranges.
            if (valueRestrictions is PmECUDiagnostics2FloatingPointValueRestrictions)
            {
                PmECUDiagnostics2FloatingPointValueRestrictions rest = valueRestrictions as PmECUDiagnostics2FloatingPointValueRestrictions;
                retValue.Append('[');
                retValue.Append(Convert.ToString(rest.LowerLimit, CultureInfo.InvariantCulture));
                retValue.Append(',');
                retValue.Append(Convert.ToString(rest.UpperLimit, CultureInfo.InvariantCulture));
                retValue.Append(']');
            }
            else if (valueRestrictions is PmECUDiagnostics2IntegerValueRestrictions)
            {
                PmECUDiagnostics2IntegerValueRestrictions rest = valueRestrictions as PmECUDiagnostics2IntegerValueRestrictions;
                retValue.Append('[');
                retValue.Append(ValuesFormater.FormatIntegerAsString(rest.LowerLimit, true, radix));
                retValue.Append(',');
                retValue.Append(ValuesFormater.FormatIntegerAsString(rest.UpperLimit, true, radix));
                retValue.Append(']');
            }
            else if (valueRestrictions is PmECUDiagnostics2UnsignedIntegerValueRestrictions)
            {
                PmECUDiagnostics2UnsignedIntegerValueRestrictions rest = valueRestrictions as PmECUDiagnostics2UnsignedIntegerValueRestrictions;
                retValue.Append('[');
                retValue.Append(ValuesFormater.FormatIntegerAsString(rest.LowerLimit, false, radix));
                retValue.Append(',');
                retValue.Append(ValuesFormater.FormatIntegerAsString(rest.UpperLimit, false, radix));
                retValue.Append(']');
            }
            else if (valueRestrictions is PmECUDiagnostics2LengthValueRestrictions)
            {
                PmECUDiagnostics2LengthValueRestrictions rest = valueRestrictions as PmECUDiagnostics2LengthValueRestrictions;
                retValue.Append('[');
                retValue.Append(Convert.ToString(rest.MinimumLength));
                retValue.Append(',');
                retValue.Append(Convert.ToString(rest.MaximumLength));
                retValue.Append(']');
            }

            return retValue.ToString();
        }

        /// <summary>
        /// Determines whether internalDataType is signed or not.
        /// </summary>
        /// <param name="internalDataType">Data type.</param>
        /// <returns>true if signed otherwise false</returns>
        public static bool IsSignedValue(DataTypes internalDataType)
        {
            // Keep this set in step with the signed cases in ConvertParameterValue.
            switch (internalDataType)
            {
                case DataTypes.INT32:
                case DataTypes.INT64:
                case DataTypes.INT8:
                case DataTypes.INT16:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Converts every element through ConvertIntegerValueToULong, so elements may be numbers or
        /// strings like "0x12" or "0b1": [0x12, "0xFF", "0b1"] gives [18, 255, 1]. The first
        /// element above 0xFF rejects the whole input, and unparsable elements throw
        /// ArgumentException. An empty enumerable gives an empty array.
        /// </summary>
        private static int[] ConvertEnumerableToByteField(IEnumerable enumerable)
        {
            int[] retValue = new int[0];
            List<ulong> bytes = new List<ulong>();
            foreach (object value in enumerable)
            {
                ulong currentValue = ConvertIntegerValueToULong(value);
                if (currentValue < 0 || currentValue > 0xFF)
                {
                    throw new ArgumentOutOfRangeException(string.Format(DiagDeviceExtension2Resources.EXCEPTION_CANNOT_CONVERT_VALUE_TO_BYTEFIELD_BYTE_VALUE_VIOLATION, enumerable));
                }

                bytes.Add(currentValue);
            }

            retValue = new int[bytes.Count];

            for (int i = 0; i < bytes.Count; i++)
            {
                // Every value is at most 0xFF here, so the conversion to int cannot overflow.
                retValue[i] = (int)Convert.ChangeType(bytes[i], typeof(int));
            }

            return retValue;
        }

    }
}
