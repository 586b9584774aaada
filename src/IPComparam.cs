using System;
using System.Net;
using System.Text;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Represents a comparam of type IP.
    /// </summary>
    public class IPComparam : Comparam
    {
        #region Constructor
        /// <summary>
        /// Initializes the comparam with its request parameter and default value.
        /// </summary>
        /// <param name="requestParameter">The underlying request parameter.</param>
        /// <param name="defaultValue">The default value of the comparam.</param>
        public IPComparam(PmECUDiagnostics2RequestParameter requestParameter, object defaultValue)
            : base(requestParameter, defaultValue)
        {
        }
        #endregion

        #region Properties
        /// <inheritdoc />
        public override object CurrentValue
        {
            // Returns the string form instead of the raw byte field.
            get
            {
                return this.CurrentValueAsString;
            }
        }

        /// <inheritdoc />
        public override string CurrentValueAsString
        {
            get
            {
                return ConvertASCIIByteFieldToString(base.CurrentValue);
            }
        }

        /// <inheritdoc />
        public override string DefaultValueAsString
        {
            get
            {
                return ConvertASCIIByteFieldToString(this.defaultValue);
            }
        }

        /// <inheritdoc />
        public override string Description
        {
            get
            {
                return this.requestParameter.DisplayDescription;
            }
        }

        /// <inheritdoc />
        public override object ODXDefaultValue
        {
            get
            {
                return this.DefaultValueAsString;
            }
        }

        /// <inheritdoc />
        public override ECUDiagnosticsParameterType Type
        {
            get
            {
                return ECUDiagnosticsParameterType.eEDUserChangeable;
            }
        }

        /// <inheritdoc />
        public override object Value
        {
            get
            {
                return this.ValueAsString;
            }
            set
            {
                // A null value throws. Otherwise the text of the value is parsed as an IP address.
                this.ValueAsString = value.ToString();
            }
        }

        /// <inheritdoc />
        public override string ValueAsString
        {
            get
            {
                return ConvertASCIIByteFieldToString(this.requestParameter.Value);
            }
            set
            {
                // Text that is not an IP address throws ArgumentException before the request
                // parameter is changed.
                this.requestParameter.Value = ConvertStringToASCIIByteField(value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Converts an array of ints to a string.
        /// </summary>
        /// <param name="value">An int[] containing the ASCII values of the bytes (e. g. {97, 98, 99, 0} for "abc").</param>
        /// <returns>The string "abc" if value is int[] {97, 98, 99} or int[] {97, 98, 99, 0}.</returns>
        public static string ConvertASCIIByteFieldToString(object value)
        {
            // A null value is treated as an empty address.
            if (value == null)
            {
                return string.Empty;
            }
            if (value is int[])
            {
                int[] byteField = value as int[];
                int length = 0;
                // Only a single trailing zero is dropped. {97, 98, 99, 0} gives "abc", and {97, 0,
                // 0} gives "a" followed by a NUL.
                if (byteField[byteField.Length - 1] == 0)
                {
                    length = byteField.Length - 1;
                }
                else
                {
                    length = byteField.Length;
                }
                byte[] temp = new byte[byteField.Length];
                for (int i = 0; i < byteField.Length; i++)
                {
                    // Only the low 8 bits are kept. ASCII decoding turns bytes above 127 into '?'.
                    temp[i] = (byte)byteField[i];
                }
                return Encoding.ASCII.GetString(temp, 0, length);
            }
            if (value is byte[])
            {
                byte[] byteField = value as byte[];
                int length = 0;
                if (byteField[byteField.Length - 1] == 0)
                {
                    length = byteField.Length - 1;
                }
                else
                {
                    length = byteField.Length;
                }
                byte[] temp = new byte[byteField.Length];
                Buffer.BlockCopy(byteField, 0, temp, 0, byteField.Length);
                return Encoding.ASCII.GetString(temp, 0, length);
            }
            // Only int[] and byte[] are accepted; any other type throws.
            throw new ArgumentException(DiagDeviceExtension2Resources.IPComparam_ASCIIByteFieldToString_Byte_array_expected_for_IP_communication_parameter__Check_data_type_definition_in_the_communication_parameter_odx_file_);
        }

        /// <summary>
        /// Converts a string to an array of integer.
        /// </summary>
        /// <param name="value">The string (e. g. "abc").</param>
        /// <returns>An int[] containing the ASCII values of the bytes (e. g. {97, 98, 99, 0}).</returns>
        public static int[] ConvertStringToASCIIByteField(string value)
        {
            IPAddress ipAddress;
            if (!IPAddress.TryParse(value, out ipAddress))
            {
                throw new ArgumentException(string.Format(DiagDeviceExtension2Resources.IPComparam_ConvertStringToASCIIByteField__0__is_no_valid_IP_address_, value));
            }
            string convertedIpAddress = ipAddress.ToString();
            byte[] temp = Encoding.ASCII.GetBytes(convertedIpAddress);
            int[] comparamVal = new int[temp.Length + 1];
            comparamVal[comparamVal.Length - 1] = 0; // Zero termination of the string
            for (int i = 0; i < temp.Length; i++)
            {
                comparamVal[i] = temp[i];
            }
            return comparamVal;
        }
        #endregion
    }
}
