namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker
{
    /// <summary>
    /// Tracks the changes of the configuration that decide what the device must reload.
    /// </summary>
    public interface IGeneralFlagTracker
    {
        /// <summary>
        /// FlagTracker members give one tracker per setting, while bool members give a single
        /// state. Only the bool members with setters can be changed through this interface.
        /// </summary>
        FlagTracker AddMeasurementsAdditionalToParametersFlagTracker { get; }

        FlagTracker AutomaticOdxVersionDetectionTracker { get; }

        bool CrateVarDescFlagModification { get; }

        FlagTracker CreateVarDescFlagTracker { get; }

        bool DatabaseFilesChanged { get; }

        bool DatabaseVarDescModification { get; set; }

        bool GeneralVarDescModification { get; set; }

        FlagTracker GenerateDTCFlagTracker { get; }

        FlagTracker HideProtocolTracker { get; }

        bool IsDatabaseOptimizationNecessary { get; }

        bool LogicalLinkFlagsChanged { get; }

        FlagTracker OdxVersionTracker { get; }

        FlagTracker OptimizeDatabaseTracker { get; }

        bool ParametrizedServicesNeedToBeReloaded { get; set; }

        bool TransformationSuccessful { get; set; }

        FlagTracker UseBaseVariantShortNameFlagTracker { get; }

        FlagTracker UseProtocolFlagTracker { get; }

        FlagTracker VehicleSelectionTracker { get; }

        bool VehicleVarDescModification { get; }

        /// <summary>
        /// Trackers are kept per logical link and are looked up by its name.
        /// </summary>
        LogicalLinkFlagTracker GetLogicalLinkFlagTracker(string logicalLinkName);

        void ResetAllLogicalLinkFlagTracker();

        void ResetFlags();

        void SetDatabaseFilesChanged();
    }
}
