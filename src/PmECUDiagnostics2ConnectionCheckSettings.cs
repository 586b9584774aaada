using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using System;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// COM-visible wrapper over IConnectionCheckSettings. Every setter and Reset runs the
    /// disconnected check before it writes, so a change is applied only when that delegate returns
    /// without throwing.
    /// </summary>
    [Guid("C9800653-57DE-4CC4-BE3B-BA514864B157"), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2ConnectionCheckSettings)), ComVisible(true)]
    public class PmECUDiagnostics2ConnectionCheckSettings : AECUDiagnostics2Object, IPmECUDiagnostics2ConnectionCheckSettings
    {
        // Action which is executed when disconnected check is in progress ( invalidating the connection)
        // The delegate action may be changed after the creation of the object when accessing the settings, so the execution
        // is not permanently bound to the action
        private readonly Action disconnectedCheck;
        
        // Current set of tester present configuration
        private PmECUDiagnostics2TesterPresentConfiguration testerPresentConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2ConnectionCheckSettings"/> class.
        /// </summary>
        /// <param name="connectionCheckSettings">The connection check settings.</param>
        /// <param name="disconnectedCheck">delegate action</param>
        public PmECUDiagnostics2ConnectionCheckSettings(IConnectionCheckSettings connectionCheckSettings, Action disconnectedCheck)
        {
            // Neither argument is checked for null here. A null delegate would fail only later, on
            // the first setter call or Reset, not at construction.
            this.ConnectionCheckSettings = connectionCheckSettings;
            this.disconnectedCheck = disconnectedCheck;
        }

     

        /// <summary>
        /// Gets or sets a value indicating whether the enable cyclic connection state check is enabled
        /// </summary>
        /// <remarks>
        /// Will be set to <see langword="false" /> if ECU reply indicates that cyclic message should not be generated. Otherwise, cyclic messages will be generated only if selected. <para>After changing this property, the communication channel is checked if it is connected (start communication)</para>
        /// </remarks>
        /// <value>
        /// <c>true</c> the cyclic connection state check is enabled; otherwise, <c>false</c> the cyclic connection state check is disabled.
        /// </value>
        /// <exception cref="T:System.Runtime.InteropServices.InvalidComObjectException">The COM object that is accessed is no longer valid.</exception>
        /// <exception cref="T:System.InvalidOperationException">The connection must be disconnected for this operation.</exception>
        /// <seealso cref="P:torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ConnectionCheckSettings.ExecuteStartCommEnabled" />
        public bool CyclicConnectionStateCheckEnabled
        {
            get
            {
                // Validity is checked first so that an invalidated wrapper fails before the
                // underlying settings are read or written.
                IsValid();
                // The using block disposes the scope object on every exit path, including when the
                // getter throws.
                using (new DiagDeviceExtensionInnerCall())
                {
                    return ConnectionCheckSettings.ExecuteCyclicConnectionStateCheck;
                }
            }

            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The check must run before the assignment. If it throws, which is documented
                    // for a live connection, the stored value stays unchanged.
                    this.disconnectedCheck();
                    ConnectionCheckSettings.ExecuteCyclicConnectionStateCheck = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the execute start communication is enabled
        /// </summary>
        /// <remarks>
        /// <c>true</c> the start communication is enabled; otherwise, <c>false</c> the start communication is disabled.<para>After changing this property, the communication channel is checked if it is connected (start communication)</para>
        /// </remarks>
        /// <value>
        /// <c>true</c> the start communication is enabled; otherwise, <c>false</c> the start communication is disabled.
        /// </value>
        /// <exception cref="T:System.Runtime.InteropServices.InvalidComObjectException">The COM object that is accessed is no longer valid.</exception>
        /// <exception cref="T:System.InvalidOperationException">The connection must be disconnected for this operation.</exception>
        /// <seealso cref="P:torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ConnectionCheckSettings.CyclicConnectionStateCheckEnabled" />
        public bool ExecuteStartCommEnabled
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return ConnectionCheckSettings.ExecuteStartcomm;
                }
            }

            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The same order applies here: check first, then write, so a rejected call
                    // leaves the start communication flag untouched.
                    this.disconnectedCheck();
                    ConnectionCheckSettings.ExecuteStartcomm = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tester present service is executed generating tester present messages on physical and function addresses
        /// </summary>
        /// <remarks>
        /// Depending on the functional configured addresses more than one message may be generated This property specifies whether tester present messages are generated. <para>After changing this property, the communication channel is checked if it is connected (start communication)</para>
        /// </remarks>
        /// <value>
        /// <c>true</c> the tester present service shall be executed; otherwise, <c>false</c>.
        /// </value>
        /// <exception cref="T:System.Runtime.InteropServices.InvalidComObjectException">The COM object that is accessed is no longer valid.</exception>
        /// <exception cref="T:System.InvalidOperationException">The connection must be disconnected for this operation.</exception>
        public bool ExecuteTesterPresentEnabled
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return ConnectionCheckSettings.ExecuteTesterPresent;
                }
            }

            set
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {

                    // The same order applies here: check first, then write, so a rejected call
                    // leaves the tester present flag untouched.
                    this.disconnectedCheck();
                    ConnectionCheckSettings.ExecuteTesterPresent = value;
                }
            }
        }


        /// <summary>
        /// Gets the tester present configuration.
        /// </summary>
        /// <value>
        /// Returns the set object for the tester present configuration.
        /// </value>
        /// <exception cref="T:System.Runtime.InteropServices.InvalidComObjectException">The COM object that is accessed is no longer valid.</exception>
        public IPmECUDiagnostics2TesterPresentConfiguration TesterPresentConfiguration
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The configuration is created lazily on the first get and cached. Every later
                    // get returns that same instance, which shares the same settings and delegate,
                    // so its own changes are guarded by the same check.
                    if (this.testerPresentConfiguration == null)
                    {
                        this.testerPresentConfiguration = new PmECUDiagnostics2TesterPresentConfiguration(this.ConnectionCheckSettings, this.disconnectedCheck);
                    }
                    return this.testerPresentConfiguration;
                }
            }
        }

       
        /// <summary>
        /// Setting Valid also sets it on the cached tester present configuration, so invalidating
        /// this object reaches a child that was handed out earlier.
        /// </summary>
        public override bool Valid
        {
            get
            {
                return base.Valid;
            }

            set
            {
                base.Valid = value;
                // The configuration may not exist yet if it was never requested; only an existing
                // instance is updated.
                if (this.testerPresentConfiguration != null)
                {
                    this.testerPresentConfiguration.Valid = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the connection check settings.
        /// </summary>
        /// <value>
        /// The connection check settings.
        /// </value>
        private IConnectionCheckSettings ConnectionCheckSettings { get; set; }

        /// <summary>
        /// Resets ECU diagnostics 2 connection check settings object to the predefined default values
        /// </summary>
        /// <exception cref="T:System.Runtime.InteropServices.InvalidComObjectException">The COM object that is accessed is no longer valid.</exception>
        /// <exception cref="T:System.InvalidOperationException">The connection must be disconnected for this operation.</exception>
        /// <exception cref="T:System.ArgumentException">One of the method parameters is in wrong order or it was reserved for future usage and it should not be passed at all.</exception>
        public void Reset()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // Reset goes through the same check, so defaults are never applied while the check
                // rejects the call.
                this.disconnectedCheck();
                ConnectionCheckSettings.ResetToDefault();
            }
        }
    }
}
