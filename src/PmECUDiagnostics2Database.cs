/*
 * Exposes the settings and update command of a diagnostics database to automation clients through
 * an explicit implementation of IPmECUDiagnostics2Database, with each member forwarding to the
 * same-named member inherited from the base class. Every accessor first asks the shared
 * m_STAInvoker whether it must switch threads; if so, it binds a delegate to itself by name and
 * runs again through the invoker. The local path then opens an AutomationFlag scope around the
 * forwarded call. Setters and Update also read an AppDomain-wide ConfigurationAllowed entry and
 * refuse the change when that entry blocks configuration, while getters skip this check.
 */
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using System.ComponentModel;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// The object representing an ECU diagnostics database.
    /// </summary>
    [Guid("2B8AED37-54D2-4C9E-9B2B-E76508FF1CC6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2Database))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(true)]
    public class PmECUDiagnostics2Database : PmECUDiagnostics2DatabaseBase, IPmECUDiagnostics2Database, INeedsDeviceConfigurableCheck
    {
        /// <summary>
        /// One invoker per instance, shared by every accessor below to decide whether a call must
        /// be marshalled and to perform that marshalling.
        /// </summary>
        private readonly STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Adds no setup of its own; all four collaborators go straight to the base class.
        /// </summary>
        public PmECUDiagnostics2Database(DiagnosticsWizardPagesHelper wizardPagesHelper, WizardPagesProvider wizardPagesProvider, IErrorHandler diagnosticsMessageHandler, ICOMDeviceAdapter comDeviceAdapter)
            : base(wizardPagesHelper, wizardPagesProvider, diagnosticsMessageHandler, comDeviceAdapter)
        {
        }

        #region implementation of IPmECUDiagnostics2Database

        /// <summary>
        /// Inside these explicit implementations, an unqualified name such as
        /// AutomaticOdxVersionDetectionEnabled resolves to the class's own member rather than the
        /// interface member, so the forwarding does not recurse.
        /// </summary>
        bool torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.AutomaticOdxVersionDetectionEnabled
        {
            get
            {
                // When this reports true, the work is handed to the invoker and this thread only
                // waits for the returned value.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must match this accessor's fully qualified
                    // explicit-implementation name; after a rename of the interface or namespace,
                    // CreateDelegate throws ArgumentException at run time instead of failing to
                    // build.
                    STAInvoker.STACallWrapper<bool> call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.get_AutomaticOdxVersionDetectionEnabled");
                    // The delegate targets this same getter, so the invoker reruns it, and the
                    // flagged branch below runs once InvokeRequired reports false.
                    return m_STAInvoker.Call(call);
                }
                // The using block disposes the flag when the block exits, including when the
                // forwarded call throws.
                using (new AutomationFlag(true))
                {
                    return AutomaticOdxVersionDetectionEnabled;
                }
            }
            set
            {
                // Setters marshal before checking permission, so the ConfigurationAllowed check
                // always runs on the invoker's side.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The void wrapper takes the new value as its argument, so value reaches the
                    // rerun setter unchanged.
                    STAInvoker.STACallWrapperVoid<bool> call = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.set_AutomaticOdxVersionDetectionEnabled");
                    m_STAInvoker.Call(call, value);
                    // Without this return, the value would also be applied a second time on the
                    // calling thread.
                    return;
                }
                using (new AutomationFlag(true))
                {
                    // The as cast yields null for a missing entry or one that is not an object
                    // array, and that case lets the write proceed.
                    object[] configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // Blocks only an entry shaped exactly as {false, string}: {false, "msg"}
                    // throws InvalidOperationException carrying "msg", while {true, "msg"},
                    // {false}, {false, 5} or a three-element array let the write through.
                    if (configurationAllowed != null && configurationAllowed.Length == 2 && configurationAllowed[0] is bool && !(bool)configurationAllowed[0] && configurationAllowed[1] is string message) { throw new InvalidOperationException(message); }
                    // Reached only after the permission check passes, so a refused write leaves
                    // the stored value unchanged.
                    AutomaticOdxVersionDetectionEnabled = value;
                }
            }
        }

        /// <summary>
        /// Read-only through automation; the returned object comes from the base member and is not
        /// wrapped or copied here.
        /// </summary>
        IPmECUDiagnostics2DatabaseFiles torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.DatabaseFiles
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2DatabaseFiles> call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2DatabaseFiles>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2DatabaseFiles>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.get_DatabaseFiles");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    // Getters never consult ConfigurationAllowed, so reads keep working while
                    // configuration is blocked.
                    return DatabaseFiles;
                }
            }
        }

        /// <summary>
        /// Same marshal, flag and check sequence as the ODX detection property, with a string
        /// value.
        /// </summary>
        string torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> call = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.get_Name");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    // Returns whatever the base member holds, null included; nothing is checked on
                    // the way out.
                    return Name;
                }
            }
            set
            {
                // A null name passes through marshalling unchanged; any validation is left to the
                // base setter.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<string> call = (STAInvoker.STACallWrapperVoid<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.set_Name");
                    m_STAInvoker.Call(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    object[] configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // The pattern variable message is used only to build the exception and is
                    // scoped to this if statement.
                    if (configurationAllowed != null && configurationAllowed.Length == 2 && configurationAllowed[0] is bool && !(bool)configurationAllowed[0] && configurationAllowed[1] is string message) { throw new InvalidOperationException(message); }
                    Name = value;
                }
            }
        }

        /// <summary>
        /// The ODX version setting follows the same layout; the two properties are forwarded
        /// separately, and no coupling between them is handled here.
        /// </summary>
        OdxVersionType torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.OdxVersion
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<OdxVersionType> call = (STAInvoker.STACallWrapper<OdxVersionType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<OdxVersionType>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.get_OdxVersion");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return OdxVersion;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<OdxVersionType> call = (STAInvoker.STACallWrapperVoid<OdxVersionType>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<OdxVersionType>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.set_OdxVersion");
                    m_STAInvoker.Call(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    object[] configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // Same permission check as the other setters; each setter repeats it inline
                    // instead of sharing a helper, so any change to the rule has to be made at
                    // every copy.
                    if (configurationAllowed != null && configurationAllowed.Length == 2 && configurationAllowed[0] is bool && !(bool)configurationAllowed[0] && configurationAllowed[1] is string message) { throw new InvalidOperationException(message); }
                    OdxVersion = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as the other boolean property; only the bound method names differ.
        /// </summary>
        bool torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.OptimizeDatabaseEnabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> call = (STAInvoker.STACallWrapper<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.get_OptimizeDatabaseEnabled");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return OptimizeDatabaseEnabled;
                }
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> call = (STAInvoker.STACallWrapperVoid<bool>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.set_OptimizeDatabaseEnabled");
                    m_STAInvoker.Call(call, value);
                    return;
                }
                using (new AutomationFlag(true))
                {
                    object[] configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    // Blocking depends only on the AppDomain entry and not on the value being
                    // written, so setting the current value again is also refused.
                    if (configurationAllowed != null && configurationAllowed.Length == 2 && configurationAllowed[0] is bool && !(bool)configurationAllowed[0] && configurationAllowed[1] is string message) { throw new InvalidOperationException(message); }
                    OptimizeDatabaseEnabled = value;
                }
            }
        }

        /// <summary>
        /// Read-only, like DatabaseFiles, so template changes go through the returned object rather
        /// than through this class.
        /// </summary>
        IPmECUDiagnostics2DatabaseTemplateSelection torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.TemplateSelection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2DatabaseTemplateSelection> call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2DatabaseTemplateSelection>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2DatabaseTemplateSelection>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.get_TemplateSelection");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return TemplateSelection;
                }
            }
        }

        /// <summary>
        /// Read-only; the delegate name must say get_VehicleSelection to bind to this getter.
        /// </summary>
        IPmECUDiagnostics2VehicleSelection torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.VehicleSelection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2VehicleSelection> call = (STAInvoker.STACallWrapper<IPmECUDiagnostics2VehicleSelection>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2VehicleSelection>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.get_VehicleSelection");
                    return m_STAInvoker.Call(call);
                }
                using (new AutomationFlag(true))
                {
                    return VehicleSelection;
                }
            }
        }

        /// <summary>
        /// Update is treated like a setter: it is marshalled first, then refused under the same
        /// ConfigurationAllowed rule as writes.
        /// </summary>
        void torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.Update()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid call = (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Database.Update");
                // Update returns nothing, so the parameterless void wrapper is used and only
                // completion is awaited.
                m_STAInvoker.Call(call);
                return;
            }
            using (new AutomationFlag(true))
            {
                object[] configurationAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                // The check runs before Update starts, so a refused call changes nothing.
                if (configurationAllowed != null && configurationAllowed.Length == 2 && configurationAllowed[0] is bool && !(bool)configurationAllowed[0] && configurationAllowed[1] is string message) { throw new InvalidOperationException(message); }
                // Resolves to the class's own Update, not this explicit implementation, so it runs
                // once per accepted call.
                Update();
            }
        }

        #endregion

        /// <summary>
        /// Hidden from property grids; as an auto-property it stays null until a caller assigns it,
        /// and nothing in this class reads it.
        /// </summary>
        [Browsable(false)]
        public IDeviceConfigurable DeviceConfigurableCheck { get; set; }
    }
}
