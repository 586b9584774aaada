using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation
{
    /// <summary>
    /// Factory for creating response parameter objects from the parameters the device delivers or from other parameters.
    /// </summary>
    public class SimpleResponseParameterFactory
    {
        /// <summary>
        /// Creates a response parameter from a response parameter of the device.
        /// </summary>
        /// <param name="parameter">The diagnostic parameter of the device.</param>
        /// <returns>The created response parameter.</returns>
        public static PmECUDiagnostics2ResponseParameter CreateResponseParameter(IDSDiagnosticParameter parameter)
        {
            // A type of NotSet gives the parameter an error text through ErrorText.
            ECUDiagnosticsParameterType type = DiagDeviceExtension2Constants.GetParameterType(parameter.ParameterType);
            // Semantic exists only on the extended interface; plain parameters get an empty
            // string. Device parameters always start with decimal display.
            return new PmECUDiagnostics2ResponseParameter(parameter.ShortName, parameter.LongName, parameter.Description, parameter.ShortNamePath,
                (parameter as IDSDiagnosticParameterExtended)?.Semantic ?? string.Empty, type, parameter.ParameterType, parameter.Unit, parameter.Value,
                CreateErrorInformation(type), GetValidity(parameter), CreateValueRestriction(parameter, type), DisplayModeFlags.Decimal, ErrorText(type));
        }

        /// <summary>
        /// Creates a response parameter that holds the value of a request parameter.
        /// </summary>
        /// <param name="parameter">The request parameter.</param>
        /// <returns>The created response parameter.</returns>
        public static PmECUDiagnostics2ResponseParameter CreateResponseParameter(PmECUDiagnostics2RequestParameter parameter)
        {
            // All values are copied from the request parameter. The error information is built
            // from its error text, and its radix is kept.
            return new PmECUDiagnostics2ResponseParameter(parameter.ShortName, parameter.LongName, parameter.Description, parameter.Path, parameter.Semantic,
                parameter.Type, parameter.DeviceInternalDataType, parameter.Unit, parameter.Value, new PmECUDiagnostics2ParameterErrorInformation(parameter.ErrorText),
                parameter.Validity, SimpleValueRestrictionsFactory.CreateValueRestriction(parameter), parameter.RadixInternal, parameter.ErrorText);
        }

        /// <summary>
        /// Creates a response parameter from a service response parameter (e.g. for the parameters of a DTC).
        /// </summary>
        /// <param name="parameter">The service response parameter.</param>
        /// <param name="errorInformation">The error information of the parameter.</param>
        /// <returns>The created response parameter.</returns>
        public static PmECUDiagnostics2ResponseParameter CreateResponseParameter(PmECUDiagnostics2ServiceResponseParameter parameter, PmECUDiagnostics2ParameterErrorInformation errorInformation)
        {
            // The error information comes from the caller, not from the parameter.
            return new PmECUDiagnostics2ResponseParameter(parameter.ShortName, parameter.LongName, parameter.Description, parameter.Path, parameter.Semantic,
                parameter.Type, parameter.DeviceInternalDataType, parameter.Unit, parameter.Value, errorInformation, parameter.Validity,
                SimpleValueRestrictionsFactory.CreateValueRestriction(parameter), parameter.RadixInternal, parameter.ErrorText);
        }

        /// <summary>
        /// Creates a service response parameter, with its position in the response PDU, from a response parameter of the device.
        /// </summary>
        /// <param name="parameter">The diagnostic parameter of the device.</param>
        /// <param name="shortName">The short name of the created parameter.</param>
        /// <returns>The created service response parameter.</returns>
        public static PmECUDiagnostics2ServiceResponseParameter CreateServiceResponseParameter(IDSDiagnosticParameter parameter, string shortName)
        {
            ECUDiagnosticsParameterType type = DiagDeviceExtension2Constants.GetParameterType(parameter.ParameterType);
            // A parameter that is not extended gets bit position, byte position and length 0. It
            // then cannot be told apart from a real parameter at byte 0, bit 0 with length 0.
            IDSDiagnosticParameterExtended extendedParameter = parameter as IDSDiagnosticParameterExtended;
            return new PmECUDiagnostics2ServiceResponseParameter(shortName, parameter.LongName, parameter.Description, parameter.ShortNamePath,
                extendedParameter?.Semantic ?? string.Empty, type, parameter.ParameterType, parameter.Unit, parameter.Value,
                extendedParameter?.BitPosition ?? 0, extendedParameter?.BytePosition ?? 0, extendedParameter?.Length ?? 0, GetValidity(parameter),
                CreateErrorInformation(type), null, CreateValueRestriction(parameter, type), DisplayModeFlags.Decimal, ErrorText(type));
        }

        /// <summary>
        /// Creates the error information of a device parameter: a parameter whose type is undefined has no valid value.
        /// </summary>
        private static PmECUDiagnostics2ParameterErrorInformation CreateErrorInformation(ECUDiagnosticsParameterType type)
        {
            return new PmECUDiagnostics2ParameterErrorInformation(ErrorText(type));
        }

        private static string ErrorText(ECUDiagnosticsParameterType type)
        {
            // Every type other than NotSet gives an empty text, so the error information then
            // holds an empty string.
            return type == ECUDiagnosticsParameterType.NotSet
                ? DiagDeviceExtension2Resources.SimpleResponseParameterFactory_CreateErrorInformation_Parameter_type_is_undefined__Possible_reason_result_is_not_valid_
                : string.Empty;
        }

        /// <summary>
        /// Creates the value restriction of a device parameter; a parameter without range information has none.
        /// </summary>
        private static AECUDiagnostics2Object CreateValueRestriction(IDSDiagnosticParameter parameter, ECUDiagnosticsParameterType type)
        {
            // This returns null when the device gives no range information.
            return parameter.RangeInfo != null ? SimpleValueRestrictionsFactory.CreateValueRestriction(parameter, type) : null;
        }

        /// <summary>
        /// Gets the validity of the value of a device parameter from its range information.
        /// </summary>
        private static ECUDiagnosticsValidityType GetValidity(IDSDiagnosticParameter parameter)
        {
            // A parameter without range information counts as Valid.
            return parameter.RangeInfo != null
                ? DiagDeviceExtension2Constants.ConvertRangeInfoToValidityType(parameter.RangeInfo.ValueRangeInformation)
                : ECUDiagnosticsValidityType.Valid;
        }
    }
}
