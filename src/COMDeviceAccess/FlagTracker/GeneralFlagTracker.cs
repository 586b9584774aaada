namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker
{
    using System.Collections.Generic;


    /// <summary>
    /// Tracks changes within the ECU variable description.
    /// </summary>
    public class GeneralFlagTracker : IGeneralFlagTracker
    {
        /// <summary>
        /// The automatic odx version detection tracker.
        /// </summary>
        private readonly FlagTracker automaticOdxVersionDetectionTracker = new FlagTracker();

        /// <summary>
        /// The create variable description flag tracker.
        /// </summary>
        private readonly FlagTracker createVarDescFlagTracker = new FlagTracker();

        /// <summary>
        /// The generate dtc flag tracker.
        /// </summary>
        private readonly FlagTracker generateDTCFlagTracker = new FlagTracker();

        /// <summary>
        /// The device hide protocol tracker.
        /// </summary>
        private readonly FlagTracker hideProtocolTracker = new FlagTracker();

        /// <summary>
        /// The logical links flag tracker.
        /// </summary>
        private readonly Dictionary<string, LogicalLinkFlagTracker> logicalLinksFlagTracker = new Dictionary<string, LogicalLinkFlagTracker>();

        /// <summary>
        /// The odx version tracker.
        /// </summary>
        private readonly FlagTracker odxVersionTracker = new FlagTracker();

        /// <summary>
        /// The optimize database tracker.
        /// </summary>
        private readonly FlagTracker optimizeDatabaseTracker = new FlagTracker();

        /// <summary>
        /// The use protocol flag tracker.
        /// </summary>
        private readonly FlagTracker useProtocolFlagTracker = new FlagTracker();

        /// <summary>
        /// The add measurements additional to parameters flag tracker.
        /// </summary>
        private readonly FlagTracker addMeasurementsAdditionalToParametersFlagTracker = new FlagTracker();

        /// <summary>
        /// The use base variant short name tracker.
        /// </summary>
        private readonly FlagTracker useBaseVariantShortName = new FlagTracker();

        /// <summary>
        /// The vehicle selection tracker.
        /// </summary>
        private readonly FlagTracker vehicleSelectionTracker = new FlagTracker();

        /// <summary>
        /// The databases files have changed.
        /// </summary>
        private bool databaseFilesChanged = false;

        /// <summary>
        /// The performed DataBase Transformation was successful.
        /// </summary>
        private bool transformationSuccessful = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralFlagTracker"/> class.
        /// </summary>
        public GeneralFlagTracker()
        {
            // The dictionary is still empty at this point, so this call only resets the
            // hide-protocol tracker.
            this.DatabaseVarDescModification = false;
            this.ResetAllLogicalLinkFlagTracker();
        }

        /// <summary>
        /// Gets the automatic ODX version detection tracker.
        /// </summary>
        /// <value>The automatic ODX version detection tracker.</value>
        public FlagTracker AutomaticOdxVersionDetectionTracker => this.automaticOdxVersionDetectionTracker;

        /// <summary>
        /// Gets a value indicating whether [crate variable description flag modification].
        /// </summary>
        /// <value><c>true</c> if [crate variable description flag modification]; otherwise, <c>false</c>.</value>
        /// <remarks>Returns true if <see cref="GenerateDTCFlagTracker"/>, <see cref="CreateVarDescFlagTracker"/> or <see cref="UseProtocolFlagTracker"/> value has change or
        /// if <see cref="LogicalLinkSelectionChanged"/> is true.
        /// </remarks>
        public bool CrateVarDescFlagModification
        {
            get
            {
                // A change of the create flag itself always counts.
                bool res = this.createVarDescFlagTracker.FlagChanged;
                // The dependent flags matter only while variable description creation is currently
                // enabled.
                if (!res && this.CreateVarDescFlagTracker.IsCurrentValueAndInitialized(true))
                {
                    if (this.useProtocolFlagTracker.FlagChanged || this.generateDTCFlagTracker.FlagChanged ||
                        this.UseBaseVariantShortNameFlagTracker.FlagChanged || this.AddMeasurementsAdditionalToParametersFlagTracker.FlagChanged)
                    {
                        res = true;
                    }
                    else
                    {
                        // A switch of the active protocol on any link matters only when protocol
                        // use or DTC generation is currently enabled.
                        if (this.useProtocolFlagTracker.IsCurrentValueAndInitialized(true) || this.generateDTCFlagTracker.IsCurrentValueAndInitialized(true))
                        {
                            if (this.ActiveLogicalLinkProtocolChanged)
                            {
                                res = true;
                            }
                        }
                    }
                }

                // A changed link selection forces true even when variable description creation is
                // disabled.
                if (res || this.LogicalLinkSelectionChanged)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the create variable description flag tracker.
        /// </summary>
        /// <value>The create variable description flag tracker.</value>
        public FlagTracker CreateVarDescFlagTracker => this.createVarDescFlagTracker;

        /// <summary>
        /// Gets whether some 3rd party database has changed.
        /// </summary>
        /// <value>Value of True indicates that 3rd party database has to be reloaded. Otherwise False.</value>
        public bool DatabaseFilesChanged => this.databaseFilesChanged;

        /// <summary>
        /// Gets or sets a value indicating whether database var description has been modified.
        /// </summary>
        /// <value><c>true</c> if database var description has been modified; otherwise, <c>false</c>.</value>
        public bool DatabaseVarDescModification { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether general var description has been modified.
        /// </summary>
        /// <value><c>true</c> if general var description has been modified; otherwise, <c>false</c>.</value>
        public bool GeneralVarDescModification { get; set; }

        /// <summary>
        /// Gets the generate DTC flag tracker.
        /// </summary>
        /// <value>The generate DTC flag tracker.</value>
        public FlagTracker GenerateDTCFlagTracker => this.generateDTCFlagTracker;

        /// <summary>
        /// Gets the device hide protocol tracker.
        /// </summary>
        /// <value>The device hide protocol tracker.</value>
        public FlagTracker HideProtocolTracker => this.hideProtocolTracker;

        /// <summary>
        /// Gets a value indicating whether is database optimization nessessary.
        /// </summary>
        /// <value><c>true</c> if is database optimization  nessessary necessary; otherwise, <c>false</c>.</value>
        public bool IsDatabaseOptimizationNecessary
        {
            get
            {
                // Requires optimization to be currently enabled. Because transformationSuccessful
                // starts out false, the first check with optimization enabled returns true until a
                // successful transformation is recorded.
                if (this.optimizeDatabaseTracker.IsCurrentValueAndInitialized(true))
                {
                    if (!this.transformationSuccessful || this.odxVersionTracker.FlagChanged)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [logical link flags changed].
        /// </summary>
        /// <value><c>true</c> if [logical link flags changed]; otherwise, <c>false</c>.</value>
        public bool LogicalLinkFlagsChanged
        {
            get
            {
                // True if any link reports a change or the hide-protocol flag changed. The active
                // protocol tracker is not part of a link's FlagChanged.
                foreach (var entry in this.logicalLinksFlagTracker)
                {
                    if (entry.Value.FlagChanged)
                    {
                        return true;
                    }
                }

                if (this.hideProtocolTracker.FlagChanged)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the odx version tracker.
        /// </summary>
        /// <value>The odx version tracker.</value>
        public FlagTracker OdxVersionTracker => this.odxVersionTracker;

        /// <summary>
        /// Gets the optimize database tracker.
        /// </summary>
        /// <value>The optimize database tracker.</value>
        public FlagTracker OptimizeDatabaseTracker => this.optimizeDatabaseTracker;

        /// <summary>
        /// Gets or sets a value indicating whether parametrized services need to be reloaded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if parametrized services need to be reloaded; otherwise, <c>false</c>.
        /// </value>
        public bool ParametrizedServicesNeedToBeReloaded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the DataBase Transformation was successful.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the DataBase Transformation was successful; otherwise, <c>false</c>.
        /// </value>
        public bool TransformationSuccessful
        {
            get
            {
                return this.transformationSuccessful;
            }

            set
            {
                this.transformationSuccessful = value;
            }
        }

        /// <summary>
        /// Gets the use protocol flag tracker.
        /// </summary>
        /// <value>The use protocol flag tracker.</value>
        public FlagTracker UseProtocolFlagTracker => this.useProtocolFlagTracker;

        /// <summary>
        /// Gets the add measurements additional to parameters flag tracker.
        /// </summary>
        /// <value>The add measurements additional to parameters flag tracker.</value>
        public FlagTracker AddMeasurementsAdditionalToParametersFlagTracker => this.addMeasurementsAdditionalToParametersFlagTracker;

        /// <summary>
        /// Gets the use base variant short name flag tracker.
        /// </summary>
        /// <value>The use base variant short name flag tracker.</value>
        public FlagTracker UseBaseVariantShortNameFlagTracker => this.useBaseVariantShortName;

        /// <summary>
        /// Gets the vehicle selection tracker.
        /// </summary>
        /// <value>The vehicle selection tracker.</value>
        public FlagTracker VehicleSelectionTracker => this.vehicleSelectionTracker;

        /// <summary>
        /// Gets a value indicating whether vehicle variant var description has been modified.
        /// </summary>
        /// <value><c>true</c> if vehicle variant var description has been modified otherwise, <c>false</c>.</value>
        public bool VehicleVarDescModification
        {
            get
            {
                // Only a committed-versus-pending difference counts, as defined by
                // FlagTracker.FlagChanged.
                return this.vehicleSelectionTracker.FlagChanged;
            }
        }

        /// <summary>
        /// Gets a value indicating whether active logical link protocol has changed.
        /// </summary>
        /// <value><c>true</c> if active logical link protocol has changed otherwise, <c>false</c>.</value>
        private bool ActiveLogicalLinkProtocolChanged
        {
            get
            {
                foreach (var entry in this.logicalLinksFlagTracker)
                {
                    // The only place where ActiveProtocolTracker takes part in change detection.
                    if (entry.Value.ActiveProtocolTracker.FlagChanged)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether logical link selection has changed .
        /// </summary>
        /// <value><c>true</c> if logical link selection has changed otherwise, <c>false</c>.</value>
        private bool LogicalLinkSelectionChanged
        {
            get
            {
                foreach (var entry in this.logicalLinksFlagTracker)
                {
                    if (entry.Value.SelectionTracker.FlagChanged)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets respectively initializes the logical links tracker.
        /// </summary>
        /// <param name="logicalLinkName">logicalLink name.</param>
        /// <returns>LogicalLinkFlagTracker.</returns>
        public LogicalLinkFlagTracker GetLogicalLinkFlagTracker(string logicalLinkName)
        {
            // Creates a tracker on the first request for a name. Entries are never removed here,
            // so they persist across resets; a null name throws from the dictionary.
            if (!this.logicalLinksFlagTracker.ContainsKey(logicalLinkName))
            {
                LogicalLinkFlagTracker track = new LogicalLinkFlagTracker();
                logicalLinksFlagTracker.Add(logicalLinkName, track);
            }

            return this.logicalLinksFlagTracker[logicalLinkName];
        }

        /// <summary>
        /// Resets all flags of all logical links flag trackers.
        /// </summary>
        public void ResetAllLogicalLinkFlagTracker()
        {
            foreach (var entry in this.logicalLinksFlagTracker)
            {
                entry.Value.Reset();
            }

            // Reset together with the link trackers because LogicalLinkFlagsChanged also checks
            // it.
            this.HideProtocolTracker.Reset();
        }

        /// <summary>
        /// Resets the flags.
        /// </summary>
        public void ResetFlags()
        {
            // Commits all pending tracker values as the new baselines. TransformationSuccessful
            // and the automatic ODX version detection tracker keep their state.
            this.ParametrizedServicesNeedToBeReloaded = false;
            this.GeneralVarDescModification = false;
            this.createVarDescFlagTracker.Reset();
            this.UseProtocolFlagTracker.Reset();
            this.GenerateDTCFlagTracker.Reset();
            this.addMeasurementsAdditionalToParametersFlagTracker.Reset();
            this.useBaseVariantShortName.Reset();
            this.VehicleSelectionTracker.Reset();
            this.DatabaseVarDescModification = false;
            // This flag is set only by SetDatabaseFilesChanged and cleared only here.
            this.databaseFilesChanged = false;
            this.odxVersionTracker.Reset();
            this.optimizeDatabaseTracker.Reset();
            this.ResetAllLogicalLinkFlagTracker();
        }

        /// <summary>
        /// Sets a value indicating whether database files have changed.
        /// </summary>
        public void SetDatabaseFilesChanged()
        {
            databaseFilesChanged = true;
        }
    }
}
