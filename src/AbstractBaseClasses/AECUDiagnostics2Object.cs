namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    using System.ComponentModel;
    using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

    /// <summary>
    /// Class for combining common base implementation as validable object.
    /// </summary>
    public abstract class AECUDiagnostics2Object : IDiagExtensionValidableObject
    {
        /// <summary>
        /// The access strategy for checking the validity.
        /// </summary>
        private IAccessableStrategy accessStrategy;

        /// <summary>
        /// Initializes a new instance of the <see cref="AECUDiagnostics2Object"/> class.
        /// </summary>
        protected AECUDiagnostics2Object()
        {
            // The factory receives this object while the base constructor runs, before any derived
            // constructor body has executed.
            this.accessStrategy = SimpleAccessabilityStrategyFactory.CreateAccessableStrategy(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AECUDiagnostics2Object"/> class with given <paramref name="accessStrategy"/>.
        /// </summary>
        protected AECUDiagnostics2Object(IAccessableStrategy accessStrategy)
        {
            // Valid and IsValid dereference the strategy without a null check, so it has to be
            // non-null before either one is used.
            this.accessStrategy = accessStrategy;
        }

        /// <summary>
        /// Gets or sets the strategy to validate the access.
        /// </summary>
        /// <value>The access strategy.</value>
        [Browsable(false)]
        public IAccessableStrategy AccessStrategy
        {
            get
            {
                return this.accessStrategy;
            }

            set
            {
                this.accessStrategy = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AECUDiagnostics2Object"/> is valid.
        /// </summary>
        /// <value><c>true</c> if valid; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        public virtual bool Valid
        {
            get
            {
                // Validity lives entirely in the strategy, so objects that share one strategy
                // instance also share their validity.
                return this.accessStrategy.Valid;
            }

            set
            {
                this.accessStrategy.Valid = value;
            }
        }

        /// <summary>
        /// Checks the accessibility of this object using the access strategy.
        /// </summary>
        protected void IsValid()
        {
            // Returns nothing; any outcome of the check comes from CheckAccessability itself.
            this.accessStrategy.CheckAccessability();
        }
    }
}
