using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.Common.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// This class provides a functional class (similar to a ECU qualifier in ControlDesk's diagnostics measurement view).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FunctionalClass))]
    [Guid("6BB69D8A-B006-439E-9FD5-55E3B401540C")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PmECUDiagnostics2FunctionalClass : ANamedObject, IPmECUDiagnostics2FunctionalClass
    {
        #region Members

        private PmECUDiagnostics2ControlPrimitives controlPrimitives;

        private PmECUDiagnostics2Jobs jobs;
        private PmECUDiagnostics2Services services;
        /// <summary>
        /// One invoker per instance. Every explicit interface member checks it first and, when
        /// InvokeRequired is true, re-dispatches itself through it before doing any work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion



        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="newShortName">Short name of the Object</param>
        /// <param name="newLongName">Long name of the Object</param>
        /// <param name="newDescription">Description of the Object</param>
        /// <param name="newDisplayName">Displayname of the Object</param>
        public PmECUDiagnostics2FunctionalClass(string newShortName, string newLongName, string newDescription, string newDisplayName)
          : base(newShortName, newLongName, newDescription)
        {
            // The three child collections start as null and stay null until the owner assigns them
            // through the public setters. Until then the getters return null and the Valid setter
            // skips them.
            this.services = null;
            this.jobs = null;
            this.controlPrimitives = null;
        }


        #endregion

        #region Properties

        /// <summary>
        /// Get or set the instance of the control primitives.
        /// </summary>
        public PmECUDiagnostics2ControlPrimitives ControlPrimitives
        {
            get
            {
                // IsValid runs before the inner-call scope is opened, so an invalidated object is
                // rejected before any value is read. The setters below do not call it, so children
                // can be assigned while the object is disabled.
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                return this.controlPrimitives;
                }
            }
            set
            {
                this.controlPrimitives = value;
            }
        }

        /// <summary>
        /// Get the instance of the control primitives.
        /// </summary>
        IPmECUDiagnostics2ControlPrimitives IPmECUDiagnostics2FunctionalClass.ControlPrimitives
        {
            // This is the pattern for every explicit interface member in this file. When
            // InvokeRequired is true, the call is re-issued through the invoker and its result
            // returned. Otherwise the public member runs inside an AutomationFlag scope.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must match the compiler-generated name of this explicit interface
                    // getter exactly, including the interface namespace. Renaming the interface,
                    // its namespace or the property compiles fine but fails at runtime inside
                    // Delegate.CreateDelegate. The delegate targets this same getter, which on the
                    // invoker's thread sees InvokeRequired as false and takes the direct path.
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2ControlPrimitives> call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ControlPrimitives>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ControlPrimitives>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FunctionalClass.get_ControlPrimitives");
                    return m_STAInvoker.Call(call);
                }
                // The flag stays set only while the public getter runs and is released by Dispose
                // even if IsValid throws.
                using (new AutomationFlag(true))
                {
                    return this.ControlPrimitives;
                }
            }
        }

        /// <summary>
        /// Get the description.
        /// </summary>
        string IPmECUDiagnostics2FunctionalClass.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FunctionalClass.get_Description");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.Description;
                }
            }
        }

        /// <summary>
        /// Get the description.
        /// </summary>
        public string Description
        {
            get
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                return base.Description;
                }
            }
        }

        /// <summary>
        /// Get the long name.
        /// </summary>
        string IPmECUDiagnostics2FunctionalClass.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FunctionalClass.get_LongName");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.LongName;
                }
            }
        }

        /// <summary>
        /// Get the long name.
        /// </summary>
        public string LongName
        {
            get
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                return base.LongName;
                }
            }
        }

        /// <summary>
        /// Get the instance of the services.
        /// </summary>
        IPmECUDiagnostics2Services IPmECUDiagnostics2FunctionalClass.Services
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2Services> call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2Services>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2Services>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FunctionalClass.get_Services");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.Services;
                }
            }
        }

        /// <summary>
        /// Get or set the instance of the services.
        /// </summary>
        public PmECUDiagnostics2Services Services
        {
            get
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                return this.services;
                }
            }
            set
            {
                this.services = value;
            }
        }

        /// <summary>
        /// Get the short name.
        /// </summary>
        string IPmECUDiagnostics2FunctionalClass.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FunctionalClass.get_ShortName");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.ShortName;
                }
            }
        }

        /// <summary>
        /// Get the short name.
        /// </summary>
        public string ShortName
        {
            get
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                return base.ShortName;
                }
            }
        }

        /// <summary>
        /// Get the instance of the Single ECU jobs.
        /// </summary>
        IPmECUDiagnostics2Jobs IPmECUDiagnostics2FunctionalClass.SingleECUJobs
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2Jobs> call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2Jobs>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2Jobs>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FunctionalClass.get_SingleECUJobs");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.SingleECUJobs;
                }
            }
        }

        /// <summary>
        /// Get or set the instance of the Single ECU jobs.
        /// </summary>
        public PmECUDiagnostics2Jobs SingleECUJobs
        {
            get
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                return this.jobs;
                }
            }
            set
            {
                this.jobs = value;
            }
        }

        /// <summary>
        /// Dummy replacement of the needed abstract property of the base class
        /// </summary>
        public override string UniqueIdentifier
        {
            // This reads the field directly without IsValid, so it still answers while the object
            // is disabled. It always equals the short name given at construction.
            get
            {
                return this.shortName;
            }
        }

        /// <summary>
        /// Enables / Disables the existence of the object.
        /// When disabled, the object isn't existent anymore (for Python, .NET and COM scripts),
        /// beware that while a object is disabled the Collection does not count this object.
        /// </summary>
        [Browsable(false)]
        public override bool Valid
        {
            set
            {
                // The base flag is set first, then the value is pushed to each child that has been
                // assigned. All four end up with the same validity, and unassigned (null) children
                // are skipped.
                base.Valid = value;
                if (this.services != null)
                {
                    this.services.Valid = value;
                }
                if (this.jobs != null)
                {
                    this.jobs.Valid = value;
                }
                if (this.controlPrimitives != null)
                {
                    this.controlPrimitives.Valid = value;
                }

            }
        }
        #endregion
    }

    /// <summary>
    /// This class provides access to the global settings of the Diagnostics ConnectionCheck
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2GlobalConnectionCheckSettings))]
    [Guid("7B552364-8287-4B0F-B8DF-CB5C72EE18C1")]
    public class PmECUDiagnostics2GlobalConnectionCheckSettings : AECUDiagnostics2Object, IPmECUDiagnostics2GlobalConnectionCheckSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2GlobalConnectionCheckSettings"/> class.
        /// </summary>
        /// <param name="settings">The Device's overall DiagnosticSettings for this project.</param>
        /// <param name="disconnectedCheck">For some properties we need to disable the check, because to avoid concurrency problems.</param>
        public PmECUDiagnostics2GlobalConnectionCheckSettings(PmECUDiagnostics2DiagnosticsSettings settings, System.Action disconnectedCheck)
        {
            // The settings object is shared with the device, so the setters below write straight
            // into the device's diagnostics settings and keep no copy here.
            this.Settings = settings;
            // This is invoked before every write to the settings. If it throws, the write is
            // skipped and the setting keeps its old value.
            this.disconnectedCheck = disconnectedCheck;
        }

        /// <summary>
        /// Gets the device's DiagnosticsSettings.
        /// </summary>
        private PmECUDiagnostics2DiagnosticsSettings Settings { get; set; }

        /// <summary>
        /// Set only in the constructor. A null action would make every public setter throw a
        /// NullReferenceException after IsValid succeeds.
        /// </summary>
        private readonly System.Action disconnectedCheck;
        private STAInvoker m_STAInvoker = new STAInvoker();
        #region IPmECUDiagnostics2GlobalConnectionCheckSettings Members


        /// <summary>
        /// Gets or sets a value indicating whether the cyclic connection state check is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the cyclic connection state check is enabled; otherwise, <c>false</c>.
        /// </value>
        bool IPmECUDiagnostics2GlobalConnectionCheckSettings.CyclicConnectionStateCheckEnabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // As with every explicit member here, this name string must match the explicit
                    // interface accessor exactly, or delegate creation fails at runtime.
                    STAInvoker.STACallWrapper<bool> call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GlobalConnectionCheckSettings.get_CyclicConnectionStateCheckEnabled");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.CyclicConnectionStateCheckEnabled;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> call = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GlobalConnectionCheckSettings.set_CyclicConnectionStateCheckEnabled");
                    m_STAInvoker.Call(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    // The configuration lock is checked only on the automation path. The public
                    // setters below skip it, so callers holding the concrete type are not blocked
                    // by it.
                    var configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // The lock applies only when the domain data is an object[] of exactly two
                    // items and the first item is a boxed false. Any other shape or value, or no
                    // data at all, lets the write proceed.
                    if (configurationAllowed != null && configurationAllowed.Length == 2 && (configurationAllowed[0] is bool && (bool)configurationAllowed[0] == false))
                    {
                         string reason = configurationAllowed[1] as string;
                         // If the second item is not a string, no exception is thrown and the
                         // value is written despite the false flag. The string becomes the
                         // exception message as is.
                         if (reason != null)
                         {
                             throw new InvalidOperationException(reason);
                         }
                     }
                    // The public setter still runs IsValid and disconnectedCheck, so the write can
                    // fail there even after the lock check passed.
                    this.CyclicConnectionStateCheckEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [execute start comm enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [execute start comm enabled]; otherwise, <c>false</c>.
        /// </value>
        bool IPmECUDiagnostics2GlobalConnectionCheckSettings.ExecuteStartCommEnabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GlobalConnectionCheckSettings.get_ExecuteStartCommEnabled");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.ExecuteStartCommEnabled;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> call = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GlobalConnectionCheckSettings.set_ExecuteStartCommEnabled");
                    m_STAInvoker.Call(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    var configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (configurationAllowed != null && configurationAllowed.Length == 2 && (configurationAllowed[0] is bool && (bool)configurationAllowed[0] == false))
                    {
                        string reason = configurationAllowed[1] as string;
                        if (reason != null)
                        {
                            throw new InvalidOperationException(reason);
                        }
                    }
                    this.ExecuteStartCommEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [execute tester present enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [execute tester present enabled]; otherwise, <c>false</c>.
        /// </value>
        bool IPmECUDiagnostics2GlobalConnectionCheckSettings.ExecuteTesterPresentEnabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GlobalConnectionCheckSettings.get_ExecuteTesterPresentEnabled");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.ExecuteTesterPresentEnabled;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> call = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2GlobalConnectionCheckSettings.set_ExecuteTesterPresentEnabled");
                    m_STAInvoker.Call(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    var configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    if (configurationAllowed != null && configurationAllowed.Length == 2 && (configurationAllowed[0] is bool && (bool)configurationAllowed[0] == false))
                    {
                        string reason = configurationAllowed[1] as string;
                        if (reason != null)
                        {
                            throw new InvalidOperationException(reason);
                        }
                    }
                    this.ExecuteTesterPresentEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [start unplugged enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [start unplugged enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool StartUnpluggedEnabled
        {
            get
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                // There is no explicit interface counterpart in this class, so this property is
                // reached only through the concrete type and never passes the configuration lock
                // check.
                return this.Settings.StartUnplugged;
                }
            }

            set
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                    // The check comes before the assignment so a rejected change leaves Settings
                    // untouched. Swapping the two lines would let the value change before the
                    // check can refuse it.
                    disconnectedCheck();
                this.Settings.StartUnplugged = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the cyclic connection state check is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the cyclic connection state check is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool CyclicConnectionStateCheckEnabled
        {
            get
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                return this.Settings.CyclicConnectionStateCheck;
                }
            }
            set
            {
                 this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                    // Same order as StartUnpluggedEnabled: check first, then write.
                    disconnectedCheck();
                this.Settings.CyclicConnectionStateCheck = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [execute start comm enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [execute start comm enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ExecuteStartCommEnabled
        {
            get
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                return this.Settings.ExecuteStartCommDuringConnectionCheck;
                }
            }
            set
            {
                 this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                    // Same order as StartUnpluggedEnabled: check first, then write.
                    disconnectedCheck();
                this.Settings.ExecuteStartCommDuringConnectionCheck = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [execute tester present enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [execute tester present enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ExecuteTesterPresentEnabled
        {
            get
            {
                this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                return this.Settings.ExecuteTesterPresentDuringConnectionCheck;
                }
            }
            set
            {
                 this.IsValid();
                using(new DiagDeviceExtensionInnerCall())
                {
                    // Same order as StartUnpluggedEnabled: check first, then write.
                    disconnectedCheck();
                this.Settings.ExecuteTesterPresentDuringConnectionCheck = value;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// This class provides the value restrictions of an integer parameter including lower and upper limit of the verified value range.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2IntegerValueRestrictions))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CFBA4B74-3D50-4574-B3A9-C75F676E8E5E")]
    public class PmECUDiagnostics2IntegerValueRestrictions : AECUDiagnostics2Object, IPmECUDiagnostics2IntegerValueRestrictions
    {
        /// <summary>
        /// Both limits are fixed at construction and never change. They are held as long whatever
        /// type the caller passed in.
        /// </summary>
        private readonly long lowerLimit;
        private readonly long upperLimit;
        private STAInvoker m_STAInvoker = new STAInvoker();
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PmECUDiagnostics2IntegerValueRestrictions(object lowerLimit,
                                                         object upperLimit)
        {
            // Each limit is converted independently, so a failure on one side widens only that
            // side to the full long range. A failed conversion never escapes the constructor.
            try
            {
                // Convert.ChangeType on a floating value rounds to the nearest integer, with
                // halves going to the even neighbour: 3.7 gives 4, 2.5 gives 2. A null argument
                // throws because long is a value type, and is caught below.
                this.lowerLimit = (long) Convert.ChangeType(lowerLimit, typeof(long));
            }
            catch (Exception)
            {
                // Covers null, non-numeric strings, types without IConvertible and values outside
                // the long range (for example a ulong above long.MaxValue). An unconvertible lower
                // limit becomes an open lower bound.
                this.lowerLimit = long.MinValue;
            }
            try
            {
                this.upperLimit = (long)Convert.ChangeType(upperLimit, typeof(long));
            }
            catch (Exception)
            {
                // An unconvertible upper limit becomes an open upper bound. With both limits
                // unconvertible the range spans every long value.
                this.upperLimit = long.MaxValue;      
            }
        }

        #endregion constructors
        #region Properties



        /// <summary>
        /// Get the lower limit.
        /// </summary>
        public long LowerLimit
        {
            get
            {
                // Unlike the other classes in this file, no DiagDeviceExtensionInnerCall scope is
                // opened here, because only a stored field is read.
                this.IsValid();
                return this.lowerLimit;
            }
        }

        /// <summary>
        /// Get the lower limit.
        /// </summary>
        long IPmECUDiagnostics2IntegerValueRestrictions.LowerLimit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // This name string must match the explicit interface accessor exactly, or
                    // delegate creation fails at runtime.
                    STAInvoker.STACallWrapper<long> call = (STAInvoker.STACallWrapper<long>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<long>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2IntegerValueRestrictions.get_LowerLimit");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.LowerLimit;
                }
            }
        }

        /// <summary>
        /// Get the upper limit.
        /// </summary>
        long IPmECUDiagnostics2IntegerValueRestrictions.UpperLimit
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // This name string must match the explicit interface accessor exactly, or
                    // delegate creation fails at runtime.
                    STAInvoker.STACallWrapper<long> call = (STAInvoker.STACallWrapper<long>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<long>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2IntegerValueRestrictions.get_UpperLimit");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return this.UpperLimit;
                }
            }
        }

        /// <summary>
        /// Get the upper limit.
        /// </summary>
        public long UpperLimit
        {
            get
            {
                this.IsValid();
                return this.upperLimit;
            }
        }

        #endregion Properties

    }
}
