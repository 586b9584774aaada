/*
 * Chooses the access-check strategy for an object from the interfaces it implements. Objects in
 * the first group get ValidConfigurableAccess, which checks validity and also whether the device
 * can be configured. Objects in the second group get ValidAccess, which checks validity only.
 * Every other object, including null, gets UnrestrictedAccess, whose check does nothing.
 */
using System;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess
{
    /// <summary>
    /// Factory for simple accessability strategies.
    /// </summary>
    public class SimpleAccessabilityStrategyFactory
    {
        /// <summary>
        /// Creates an accessable strategy for the given accessable object.
        /// </summary>
        /// <param name="accessableObject">The object to be accessed.</param>
        /// <returns>An accessable strategy for the given object.</returns>
        public static IAccessableStrategy CreateAccessableStrategy(object accessableObject)
        {
            // This group is tested first, so an object that implements interfaces from both lists
            // gets the configurable strategy.
            if (accessableObject is IPmECUDiagnostics2Vehicle ||
                accessableObject is IPmECUDiagnostics2Database ||
                accessableObject is IPmECUDiagnostics2DatabaseFiles ||
                accessableObject is IPmECUDiagnostics2DiagnosticsSettings ||
                accessableObject is IPmECUDiagnostics2Platform ||
                accessableObject is IPmECUDiagnostics2VehicleSelection ||
                accessableObject is IPmECUDiagnostics2GeneralSettings ||
                accessableObject is IPmECUDiagnostics2LogicalLinkSelection ||
                accessableObject is IPmECUDiagnostics2DatabaseConfiguration ||
                accessableObject is IPmECUDiagnostics2DatabaseConfigurationFiles ||
                accessableObject is IPmECUDiagnostics2DatabaseConfigurations)
            {
                // Every object in the first group must also implement
                // INeedsDeviceConfigurableCheck, because the strategy calls its
                // DeviceConfigurableCheck on every automated access.
                if (accessableObject is INeedsDeviceConfigurableCheck)
                {
                    return new ValidConfigurableAccess(accessableObject as INeedsDeviceConfigurableCheck);
                }

                // An object from the first group that lacks the check interface is rejected here
                // rather than falling back to a weaker strategy.
                throw new ArgumentException("Strategy cannot be applied to object!");
            }

            // Includes IPmCANInterfaceSelection and the value restriction types, so these objects
            // get the validity check without the configurability check.
            if (accessableObject is IPmECUDiagnostics2ActiveLogicalLink ||
                accessableObject is IPmECUDiagnostics2ActiveLogicalLinks ||
                accessableObject is IPmECUDiagnostics2LogicalLink ||
                accessableObject is IPmECUDiagnostics2LogicalLinks ||
                accessableObject is IPmECUDiagnostics2DatabaseFile ||
                accessableObject is IPmCANInterfaceSelection ||
                accessableObject is IPmECUDiagnostics2ControlPrimitive ||
                accessableObject is IPmECUDiagnostics2ControlPrimitives ||
                accessableObject is IPmECUDiagnostics2Envread ||
                accessableObject is IPmECUDiagnostics2Envreads ||
                accessableObject is IPmECUDiagnostics2FaultclearAll ||
                accessableObject is IPmECUDiagnostics2FaultclearAlls ||
                accessableObject is IPmECUDiagnostics2FaultclearSingle ||
                accessableObject is IPmECUDiagnostics2FaultclearSingles ||
                accessableObject is IPmECUDiagnostics2ConfiguredFaultreadServices ||
                accessableObject is IPmECUDiagnostics2ConfiguredFaultreadService ||
                accessableObject is IPmECUDiagnostics2FaultreadService ||
                accessableObject is IPmECUDiagnostics2FaultreadServices ||
                accessableObject is IPmECUDiagnostics2FaultreadServiceConfiguration ||
                accessableObject is IPmECUDiagnostics2FloatingPointValueRestrictions ||
                accessableObject is IPmECUDiagnostics2FunctionalClass ||
                accessableObject is IPmECUDiagnostics2FunctionalClasses ||
                accessableObject is IPmECUDiagnostics2IntegerValueRestrictions ||
                accessableObject is IPmECUDiagnostics2Job ||
                accessableObject is IPmECUDiagnostics2Jobs ||
                accessableObject is IPmECUDiagnostics2FlashSession ||
                accessableObject is IPmECUDiagnostics2FlashSessions ||
                accessableObject is IPmECUDiagnostics2FlashSessionResponse ||
                accessableObject is IPmECUDiagnostics2FlashSessionResponses ||
                accessableObject is IPmECUDiagnostics2FlashDataBlock ||
                accessableObject is IPmECUDiagnostics2FlashDataBlocks ||
                accessableObject is IPmECUDiagnostics2FlashOptions ||
                accessableObject is IPmECUDiagnostics2LengthValueRestrictions ||
                accessableObject is IPmECUDiagnostics2ProtocolParameterSet ||
                accessableObject is IPmECUDiagnostics2RequestParameter ||
                accessableObject is IPmECUDiagnostics2RequestParameters ||
                accessableObject is IPmECUDiagnostics2SelectedVehicle ||
                accessableObject is IPmECUDiagnostics2Service ||
                accessableObject is IPmECUDiagnostics2Services ||
                accessableObject is IPmECUDiagnostics2ServiceRequestParameter ||
                accessableObject is IPmECUDiagnostics2ServiceRequestParameters ||
                accessableObject is IPmECUDiagnostics2TexttableRestrictions ||
                accessableObject is IPmECUDiagnostics2UnsignedIntegerValueRestrictions ||
                accessableObject is IPmECUDiagnostics2Vehicles ||
                accessableObject is IPmECUDiagnostics2ConnectionCheckSelection ||
                accessableObject is IPmECUDiagnostics2ConnectionCheckWithCustomPDUAnyResponse ||
                accessableObject is IPmECUDiagnostics2ConnectionCheckWithCustomPDUPositiveResponse ||
                accessableObject is IPmECUDiagnostics2ConnectionCheckWithCustomPDUSpecifiedResponse ||
                accessableObject is IPmECUDiagnostics2ConnectionCheckWithServiceSemantic ||
                accessableObject is IPmECUDiagnostics2ComParam ||
                accessableObject is IPmECUDiagnostics2ComParams ||
                accessableObject is IPmECUDiagnostics2ComParamsConfiguration ||
                accessableObject is IPmECUDiagnostics2ConnectionCheckSettings ||
                accessableObject is IPmECUDiagnostics2GlobalConnectionCheckSettings ||
                accessableObject is IPmECUDiagnostics2TesterPresentConfiguration ||
                accessableObject is IPmECUDiagnostics2VariableDescriptionConfiguration ||
                accessableObject is IPmECUDiagnostics2DatabaseTemplate ||
                accessableObject is IPmECUDiagnostics2DatabaseTemplates ||
                accessableObject is IPmECUDiagnostics2DatabaseTemplateSelection ||
                accessableObject is IPmECUDiagnostics2SelectedDatabaseTemplate ||
                accessableObject is IPmECUDiagnostics2VariantIdentification)
            {
                // A new ValidAccess starts with Valid true, so the object is accessible until its
                // Valid flag is set to false.
                return new ValidAccess();
            }

            // Null passes no is test and ends here, so a null argument gets UnrestrictedAccess
            // rather than an exception.
            return new UnrestrictedAccess();
        }
    }
}
