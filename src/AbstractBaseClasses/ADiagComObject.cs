namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
    using torneTec.PlatformManagement.PlatformObjects;
    using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
    using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
    using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Abstract class for all diag communication parameters with functional classes.
    /// </summary>
    /// <seealso cref="ANamedObject"/>
    public abstract class ADiagComObject : ANamedObject, IParameterChangedListener
    {
        /// <summary>
        /// The logical link of the functional classes.
        /// </summary>
        protected PmECUDiagnostics2ActiveLogicalLink logicalLink;

        /// <summary>
        /// The functional classes, if already loaded.
        /// </summary>
        private PmECUDiagnostics2FunctionalClasses functionalClasses;

        /// <summary>
        /// The short names of the functional classes.
        /// </summary>
        private string[] functionalClassesShortNames;

        /// <summary>
        /// The object semantic.
        /// </summary>
        private string semantic;

        /// <summary>
        /// Initializes a new instance of the <see cref="ADiagComObject"/> class.
        /// </summary>
        /// <param name="shortName">The short name of the diag com object.</param>
        /// <param name="longName">The long name of the diag com object.</param>
        /// <param name="description">The description of the diag com object.</param>
        /// <param name="semantic">The semantic of the diag com object.</param>
        /// <param name="functionalClassesShortNames">The short names of the functional classes of this diag com object.</param>
        /// <param name="diagComsAccess">The DiagComsAccess object to access and change the diag com parameters</param>
        protected ADiagComObject(string shortName, string longName, string description, string semantic, string[] functionalClassesShortNames, IDiagComsAccess diagComsAccess)
            : base(shortName, longName, description)
        {
            // The logical link starts out null and the functional classes are resolved lazily, so
            // a derived class must set LogicalLink before FunctionalClasses is first read whenever
            // short names are present.
            this.DiagComsAccess = diagComsAccess;
            this.semantic = semantic;
            this.LogicalLink = null;
            this.functionalClassesShortNames = functionalClassesShortNames;
            this.functionalClasses = null;
        }

        /// <summary>
        /// Gets short names of the functional classes.
        /// </summary>
        /// <value>Short names of the functional classes.</value>
        /// <remarks>
        /// Only used for performance reasons.
        /// </remarks>
        public string[] FunctionalClassesShortNames
        {
            get
            {
                return this.functionalClassesShortNames;
            }
        }

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        [Browsable(false)]
        public override string UniqueIdentifier
        {
            // The short name is the identifier, so two objects with the same short name cannot be
            // told apart through it.
            get { return this.shortName; }
        }

        /// <summary>
        /// Gets the <see cref="IDiagComsAccess"/> object to access and change the diag com parameters
        /// </summary>
        /// <value>The DiagCom access.</value>
        protected IDiagComsAccess DiagComsAccess
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the functional classes.
        /// </summary>
        /// <value>The functional classes.</value>
        /// <remarks>
        /// If not initialized <see cref="FunctionalClasses"/> loaded on first access.
        /// </remarks>
        protected PmECUDiagnostics2FunctionalClasses FunctionalClasses
        {
            get
            {
                // Loads on first access only; later reads return the same cached instance until
                // FunctionalClassesLoaded refreshes its content.
                if (this.functionalClasses == null)
                {
                    this.LoadFunctionalClasses();
                }

                return this.functionalClasses;
            }
        }

        /// <summary>
        /// Gets or sets the function class logical link.
        /// </summary>
        /// <value>The function class logical link.</value>
        protected PmECUDiagnostics2ActiveLogicalLink LogicalLink
        {
            get
            {
                return this.logicalLink;
            }

            set
            {
                this.logicalLink = value;
            }
        }

        /// <summary>
        /// Gets the semantic.
        /// </summary>
        /// <value>The semantic.</value>
        protected string Semantic
        {
            get { return this.semantic; }
        }

        /// <summary>
        /// Reloads the functional classes if they have already been loaded.
        /// </summary>
        public void FunctionalClassesLoaded()
        {
            // Only refreshes classes that were already loaded; if they were never read, nothing
            // happens here and the next read loads them with the current short names.
            if (this.functionalClasses != null)
            {
                LoadFunctionalClasses();
            }
        }

        /// <summary>
        /// Implementation of <see cref="IParameterChangedListener.OnParameterChanged(string)"/>
        /// </summary>
        /// <param name="parameterPath">The parameter path. </param>
        public void OnParameterChanged(string parameterPath)
        {
            this.OnParametersUpdated(parameterPath);
        }

        /// <summary>
        /// Called when the parameters have been updated.
        /// </summary>
        /// <param name="parameterPath">The parameter path.</param>
        protected abstract void OnParametersUpdated(string parameterPath);

        /// <summary>
        /// Checks if both currentValue and expectedValue are equal.
        /// </summary>
        /// <param name="currentValue">The current/given value to check.</param>
        /// <param name="expectedValue">The expected value to check for.</param>
        /// <param name="dataType">The data type.</param>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if both values are not equal.</exception>
        protected void CheckValuesMatch(object currentValue, object expectedValue, DataTypes dataType)
        {
            // Float values may arrive boxed as double, and a boxed float never Equals a boxed
            // double. Narrowing both sides makes, for example, double 1.5 and float 1.5f compare
            // as float 1.5f and match.
            if (dataType == DataTypes.DATA_TYPE_FLOAT && currentValue != null && expectedValue != null)
            {
                currentValue = currentValue is double ? (float)(double)currentValue : currentValue;
                expectedValue = expectedValue is double ? (float)(double)expectedValue : expectedValue;
            }

            // Arrays are compared element by element because Equals on arrays only compares
            // references.
            if (currentValue is int[] && expectedValue is int[])
            {
                // Two array comparison is done here if necessary
                var currentValueArray = currentValue as int[];
                var expectedValueArray = expectedValue as int[];

                // A length mismatch is reported with the same exception as a differing element.
                if (currentValueArray.Length != expectedValueArray.Length)
                {
                    throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_COULD_NOT_BE_SET);
                }

                for (int i = 0; i < currentValueArray.Length; i++)
                {
                    if (currentValueArray[i] != expectedValueArray[i])
                    {
                        throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_COULD_NOT_BE_SET);
                    }
                }
            }
            else if (!currentValue.Equals(expectedValue))
            {
                // Every other type uses Equals, so a boxed int and a boxed long with the same
                // value count as different.
                throw new COMException(DiagDeviceExtension2Resources.EXCEPTION_VALUE_COULD_NOT_BE_SET);
            }
        }

        /// <summary>
        /// <para>Synchronizes the values from the given diag com object.</para>
        /// </summary>
        /// <param name="diagCom">The diag com base to synchronize with.</param>
        /// <param name="updateAll">If true update all values, otherwise only update the changed one.</param>
        /// <param name="changedItem">The changed item, null if not necessary.</param>
        protected void UpdateValues(ADiagComObject diagCom, bool updateAll = true, string changedItem = null)
        {
            // Copies the names, the semantic and the reference to the short-name array. Functional
            // classes that are already loaded are not rebuilt here.
            this.UpdateValues(diagCom.ShortName, diagCom.LongName, diagCom.Description);
            this.semantic = diagCom.Semantic;
            this.functionalClassesShortNames = diagCom.FunctionalClassesShortNames;
        }

        /// <summary>
        /// Loads the functional classes.
        /// </summary>
        private void LoadFunctionalClasses()
        {
            // The container is created once and then reused, so references handed out earlier
            // point to the refreshed content.
            if (this.functionalClasses == null)
            {
                this.functionalClasses = new PmECUDiagnostics2FunctionalClasses();
            }

            // One lookup per short name, in the order of the stored array; an empty array gives an
            // empty list.
            var fcs = new System.Collections.Generic.List<PmECUDiagnostics2FunctionalClass>();
            foreach (string fcShortName in this.functionalClassesShortNames)
            {
                fcs.Add(this.LogicalLink.FunctionalClasses.Item(fcShortName));
            }

            // The cached container instance is kept and only its content is replaced.
            this.functionalClasses.UpdateValues(fcs, true, null);
        }
    }
}
