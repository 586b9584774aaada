/*
 * Checks how a request parameter validates and converts values that an automation client sets, for
 * signed, unsigned, floating point, bytefield and text types, with and without restrictions.
 * Parameter builds each one over diagnostics settings whose device interfaces are transparent
 * proxies from ConfigurableDevice. Those proxies report the device as configurable and the
 * parameter limits check as on, so restrictions are enforced. Values read back typed by kind: long
 * for signed, ulong for unsigned, double for floating point, an int array for bytefields and a
 * string for text.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using Xunit;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Tests
{
    /// <summary>
    /// The checks a request parameter makes when an automation client sets its value, with the parameter limits check
    /// of the diagnostics settings switched on.
    /// </summary>
    public class RequestParameterTests
    {
        [Fact]
        public void SignedIntegerOutsideItsRangeIsRefused()
        {
            var parameter = Parameter(ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeInteger, DataTypes.INT16, new PmECUDiagnostics2IntegerValueRestrictions(-10, 10));

            // A string is parsed into the type: "-10" lands on the inclusive lower bound and reads
            // back as long.
            parameter.Value = "-10";

            Assert.Equal(-10L, parameter.Value);
            // 11 is one above the upper bound of 10.
            Assert.Throws<ArgumentOutOfRangeException>(() => parameter.Value = 11);
            ((ARequestParameter)parameter).ValueAsString = "-5";
            // Setting ValueAsString on the base class also yields a long.
            Assert.Equal(-5L, parameter.Value);
        }

        [Fact]
        public void UnsignedIntegerOutsideItsRangeIsRefused()
        {
            var parameter = Parameter(ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeInteger, DataTypes.UINT8, new PmECUDiagnostics2UnsignedIntegerValueRestrictions(1, 200));

            // Hex text with a 0x prefix is accepted: 0xC8 is 200, the inclusive upper bound, and
            // it reads back as ulong.
            parameter.Value = "0xC8";

            Assert.Equal(200UL, parameter.Value);
            // 0 is one below the lower bound of 1.
            Assert.Throws<ArgumentOutOfRangeException>(() => parameter.Value = 0);
        }

        [Fact]
        public void FloatingPointOutsideItsRangeIsRefused()
        {
            var parameter = Parameter(ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeFloat, DataTypes.DOUBLE, new PmECUDiagnostics2FloatingPointValueRestrictions(-0.5, 2.5));

            parameter.Value = "2.5";

            Assert.Equal(2.5, parameter.Value);
            // 2.51 exceeds the inclusive bound of 2.5 by 0.01.
            Assert.Throws<ArgumentOutOfRangeException>(() => parameter.Value = 2.51);
        }

        [Fact]
        public void NumbersWithoutRestrictionsAreTakenAsTheyAre()
        {
            // With null restrictions only the type applies, so -300 as INT16, 200 as UINT8 and 1e9
            // as double all pass.
            var signed = Parameter(ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeInteger, DataTypes.INT16, null);
            var unsigned = Parameter(ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeInteger, DataTypes.UINT8, null);
            var floatingPoint = Parameter(ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeFloat, DataTypes.DOUBLE, null);

            signed.Value = -300;
            unsigned.Value = 200;
            floatingPoint.Value = 1e9;

            Assert.Equal(new object[] { -300L, 200UL, 1e9 }, new[] { signed.Value, unsigned.Value, floatingPoint.Value });
        }

        [Fact]
        public void BytefieldLongerThanItsLengthLimitIsRefused()
        {
            var parameter = Parameter(ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeBytefield, DataTypes.TYPE_BYTEFIELD, new PmECUDiagnostics2LengthValueRestrictions(2, 1));

            // "0A FF" is two bytes and is accepted; three bytes are refused, and the resource
            // message arrives as ParamName.
            parameter.Value = "0A FF";

            Assert.Equal(new[] { 0x0A, 0xFF }, parameter.Value);
            var error = Assert.Throws<ArgumentOutOfRangeException>(() => parameter.Value = "01 02 03");
            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_VALUE_LENGTH_TOO_LONG, error.ParamName);
        }

        [Fact]
        public void TextOutsideTheTexttableIsRefused()
        {
            var texttable = new PmECUDiagnostics2TexttableRestrictions();
            texttable.AddItems(new[] { "On", "Off" });
            var parameter = Parameter(ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeText, DataTypes.STRING, texttable);

            parameter.Value = "Off";

            Assert.Equal("Off", parameter.Value);
            // "Dim" is not among the texttable items On and Off.
            var error = Assert.Throws<ArgumentOutOfRangeException>(() => parameter.Value = "Dim");
            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_VALUE_NOT_IN_TEXTTABLE, error.ParamName);
        }

        [Fact]
        public void ValueThatIsNoNumberIsRefusedAndTheOldValueKept()
        {
            var parameter = Parameter(ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeFloat, DataTypes.DOUBLE, new PmECUDiagnostics2FloatingPointValueRestrictions(-10, 10));

            // "one" cannot be parsed as a floating point value; the refused set leaves the default
            // 1, which reads as 1.0.
            var error = Assert.Throws<ArgumentOutOfRangeException>(() => parameter.Value = "one");

            Assert.Equal(DiagDeviceExtension2Resources.EXCEPTION_VALUE_IS_NOT_A_FLOATING_POINT_VALUE, error.ParamName);
            Assert.Equal(1.0, parameter.Value);
        }

        private static IPmECUDiagnostics2RequestParameter Parameter(ECUDiagnosticsParameterType type, DataTypes deviceType, AECUDiagnostics2Object restrictions)
        {
            // The settings read the limits check and the configurable state through the two
            // proxied device interfaces.
            var settings = new PmECUDiagnostics2DiagnosticsSettings(Device<IDeviceStateAccess>(), Device<IDeviceConfigurationAccess>(), null);
            // The default value is chosen by type: "On" is one of the texttable items, and 1 lies
            // within every numeric range used here.
            object value = type == ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeText ? "On" : type == ECUDiagnosticsParameterType.ECUDiagnosticsParameterTypeBytefield ? "00" : (object)1;
            return new PmECUDiagnostics2RequestParameter("Parameter", "Parameter", string.Empty, "Service.Parameter", string.Empty, type, deviceType, string.Empty,
                value, value, false, false, restrictions, DisplayModeFlags.Decimal, ECUDiagnosticsValidityType.Valid, settings, string.Empty);
        }

        /// <summary>
        /// A device that is configurable and has the parameter limits check switched on; it answers all else with defaults.
        /// </summary>
        private static T Device<T>() => (T)new ConfigurableDevice(typeof(T)).GetTransparentProxy();

        /// <summary>
        /// Answers every call made on the transparent proxy in Invoke, whichever interface type it
        /// was created for.
        /// </summary>
        private sealed class ConfigurableDevice : RealProxy
        {
            public ConfigurableDevice(Type type) : base(type)
            {
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Type returnType = ((MethodInfo)call.MethodBase).ReturnType;
                // Answers are checked in order: 1 for the DiagComParameterLimitsCheck property,
                // true for IsDeviceConfigurable, the default of any other value return type, and
                // null for void and reference types.
                object result = call.MethodName == "GetPropertyValueFromDevice" && (string)call.Args[0] == "DiagComParameterLimitsCheck" ? 1
                    : call.MethodName == "IsDeviceConfigurable" ? true
                    : returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                // The reply carries the result with no out arguments and the caller's call
                // context.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
