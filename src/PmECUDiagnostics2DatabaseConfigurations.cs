/*
 * Holds the device's list of diagnostics database configurations and exposes it to COM automation
 * and the property grid. The explicit interface members move each call onto the STA thread through
 * m_STAInvoker and set the automation flag. Add and Remove also check an AppDomain gate, and every
 * interface member then delegates to the matching public member. Add builds a configuration, gets
 * its database from extensionBuilder, appends it and registers the name on the device, undoing
 * this if registration fails. GetDatabasesInfo rebuilds the list from the names the device
 * reports, and Remove, GetDatabasesInfo and Dispose each dispose the Database of the entries they
 * drop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using torneTec.Common;
using torneTec.Common.Automation;
using torneTec.Common.MessageHandler;
using torneTec.Common.OsUtilities.FileSystem;
using torneTec.Common.Types.Automation;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// COM-visible collection; with ClassInterfaceType.None, COM clients reach it only through
    /// IPmECUDiagnostics2DatabaseConfigurations, and the property grid shows it as an expandable
    /// node.
    /// </summary>
    [ComVisible(true)]
    [Guid("FC6379CB-B12D-4B2B-B761-1E245841EABC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2DatabaseConfigurations))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizableDisplayName("PROPERTY_DIAG_DATABASES", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
    public class PmECUDiagnostics2DatabaseConfigurations : AECUDiagnostics2Object,
        IPmECUDiagnostics2DatabaseConfigurations,
        IPropertyGridBaseList,
        INotifyListChanged,
        IComparer<IPmECUDiagnostics2DatabaseConfiguration>,
        IProvideAddEx,
        IProvideAdd,
        ECUDiagnostics2.ObjectAccess.INeedsDeviceConfigurableCheck,
        IDisposable
    {
        #region Scripting STA Invoker Wrappers

        #region IPmECUDiagnostics2DatabaseConfigurations

        int IPmECUDiagnostics2DatabaseConfigurations.Count
        {
            get
            {
                // Off the STA thread, the same interface member is re-entered through
                // m_STAInvoker, takes the other branch there, and its result is handed back to
                // this caller.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2DatabaseConfigurations)this).Count);
                }
                // AutomationFlag(true) marks the inner call as automated, so Add and Remove throw
                // exceptions instead of showing messages or the wizard.
                using (new AutomationFlag(true))
                {
                    return Count;
                }
            }
        }

        IPmECUDiagnostics2DatabaseConfiguration IPmECUDiagnostics2DatabaseConfigurations.Add(string DatabaseName)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2DatabaseConfigurations)this).Add(DatabaseName));
            }
            using (new AutomationFlag(true))
            {
                // Configuration gate: the call is blocked only if the AppDomain data is a
                // two-element array of false and a string, and that string becomes the exception
                // message. A missing key, another length or true lets the call through.
                if ((AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] config) && config.Length == 2 && config[0] is bool allowed && !allowed && (config[1] is string message))
                {
                    throw new InvalidOperationException(message);
                }
                return Add(DatabaseName);
            }
        }

        bool IPmECUDiagnostics2DatabaseConfigurations.Contains(object Obj)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2DatabaseConfigurations)this).Contains(Obj));
            }
            using (new AutomationFlag(true))
            {
                return Contains(Obj);
            }
        }

        IEnumerator IPmECUDiagnostics2DatabaseConfigurations.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2DatabaseConfigurations)this).GetEnumerator());
            }
            using (new AutomationFlag(true))
            {
                return GetEnumerator();
            }
        }

        IPmECUDiagnostics2DatabaseConfiguration IPmECUDiagnostics2DatabaseConfigurations.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2DatabaseConfigurations)this).Item(Index));

            }
            using (new AutomationFlag(true))
            {
                return Item(Index);
            }
        }

        void IPmECUDiagnostics2DatabaseConfigurations.Remove(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Remove returns nothing, so the argument-taking Call overload is used; the return
                // keeps the body from running a second time on this thread.
                m_STAInvoker.Call<object>(((IPmECUDiagnostics2DatabaseConfigurations)this).Remove, Item);
                return;
            }
            using (new AutomationFlag(true))
            {
                // Same configuration gate as the Add wrapper.
                if ((AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") is object[] config) && config.Length == 2 && config[0] is bool allowed && !allowed && (config[1] is string message))
                {
                    throw new InvalidOperationException(message);
                }

                Remove(Item);
            }
        }

        #endregion

        #endregion



        /// <summary>
        /// Used only by the explicit interface members to marshal calls onto the STA thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        private readonly COMDeviceAccess.ICOMDeviceAdapter comDeviceAdapter;
        private readonly IDeviceExtensionBuilder extensionBuilder;
        /// <summary>
        /// Owned by this object: an entry's Database is disposed whenever the entry is removed
        /// here, dropped during GetDatabasesInfo, or this object is disposed.
        /// </summary>
        private readonly List<PmECUDiagnostics2DatabaseConfiguration> databaseList = new List<PmECUDiagnostics2DatabaseConfiguration>();
        /// <summary>
        /// Suffix counter used by New; it only grows and is never reset, so generated numbers can
        /// skip values.
        /// </summary>
        private int nextDatabaseIndex;
        private Controls.DiagnosticsWizardPagesHelper wizardPagesHelper;

        public PmECUDiagnostics2DatabaseConfigurations(DiagnosticsWizardPagesHelper wizardPagesHelper, COMDeviceAccess.ICOMDeviceAdapter comDeviceAdapter, IDeviceExtensionBuilder extensionBuilder)
        {
            this.wizardPagesHelper = wizardPagesHelper;
            this.comDeviceAdapter = comDeviceAdapter;
            this.extensionBuilder = extensionBuilder;
        }

        ~PmECUDiagnostics2DatabaseConfigurations()
        {
            // With false, Dispose does nothing, so finalization releases no databases.
            Dispose(false);
        }

        public event EventHandler AddStateChanged;
        public event EventHandler ListChanged;
        [Browsable(false)]
        public int Count
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return databaseList.Count;
                }
            }
        }
        [Browsable(false)]
        public IDeviceConfigurable DeviceConfigurableCheck
        {
            get
            {
                return comDeviceAdapter.DeviceStateAccess;
            }
        }
        [Browsable(false)]
        public bool DeviceConfigurationPossible
        {
            get
            {
                try
                {
                    // All three must hold: the device is configurable, it is disconnected with
                    // idle primitives, and the property grid is not open inside a wizard page. Any
                    // exception from the adapter counts as not possible.
                    if (comDeviceAdapter.DeviceStateAccess.IsDeviceConfigurable(false) && comDeviceAdapter.DeviceStateAccess.IsDisconnectedAndPrimitivesIdle && !comDeviceAdapter.UiHelper.PropertyGridOpenedInWizardPage)
                    {
                        return true;
                    }

                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        [Browsable(false)]
        public bool IsAddPossible
        {
            get
            {
                // Adding and removing share the same gate.
                return DeviceConfigurationPossible;
            }
        }
        [Browsable(false)]
        public bool IsRemovePossible
        {
            get
            {
                return DeviceConfigurationPossible;
            }
        }
        [Browsable(false)]
        public Type ListItemType
        {
            get
            {
                return typeof(PmECUDiagnostics2DatabaseConfiguration);
            }
        }
        [Browsable(false)]
        public Controls.DiagnosticsWizardPagesHelper WizardPagesHelper { get => wizardPagesHelper; set => wizardPagesHelper = value; }

        /// <summary>
        /// Parameterless entry point for IProvideAdd: New picks a free default name, then
        /// AddStateChanged and ListChanged are raised. Add(string) already raises ListChanged on
        /// success, so listeners get it twice.
        /// </summary>
        public void Add()
        {
            _ = New();
            AddStateChanged?.Invoke(this, new EventArgs());
            FireListChanged();
        }

        public PmECUDiagnostics2DatabaseConfiguration Add(string name)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The list holds at most 255 configurations. In automation, the message is logged
                // and an InvalidOperationException without text is thrown. Interactively, it is
                // displayed and null is returned.
                if (databaseList.Count >= 255)
                {
                    var message = new IDS_MAX_ODX_DATABASES();
                    if (AutomationFlag.IsAutomated)
                    {
                        _ = comDeviceAdapter.ErrorHandler.MessagesHandlerWrapper.LogMessage(message).Text;
                        throw new InvalidOperationException();
                    }
                    _ = comDeviceAdapter.ErrorHandler.MessagesHandlerWrapper.DisplayMessage(message);
                    return null;
                }
                // Only the active database's ActiveName and Name are compared here. Names of the
                // other entries are checked by CheckDatabaseName.
                if (databaseList.Count > 0)
                {
                    PmECUDiagnostics2Database activeDatabase = comDeviceAdapter.DatabasesManagement.ActiveDiagnosticsDatabase;
                    if (activeDatabase.ActiveName == name || activeDatabase.Name == name)
                    {
                        throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_NAME_IN_DATABASE);
                    }
                }
                var Object = new PmECUDiagnostics2DatabaseConfiguration(this.wizardPagesHelper, comDeviceAdapter.DatabasesManagement, comDeviceAdapter.DeviceConfigurationAccess, comDeviceAdapter.UiHelper, comDeviceAdapter.DeviceStateAccess, comDeviceAdapter.ErrorHandler, comDeviceAdapter.DiagComsAccess);

                // Build runs once per new configuration, and DatabaseResult is read straight
                // afterwards so each configuration gets the result of its own build.
                this.extensionBuilder.Build();
                Object.Database = this.extensionBuilder.DatabaseResult;

                // Added before SetName and the device calls so that Count and Item already see the
                // new entry; the catch blocks undo this.
                databaseList.Add(Object);
                try
                {
                    Object.SetName(name);
                    // Count is 1 only when the list was empty before, and then the name is just
                    // registered on the device. Otherwise, the active configuration reloads its
                    // info. Automation then adds and commits directly, while interactive use marks
                    // the active database as changed and opens the wizard.
                    if (this.Count != 1)
                    {
                        //for the name the new database is needed
                        this.Item(comDeviceAdapter.DatabasesManagement.ActiveDiagnosticsDatabase.ActiveName).GetDatabaseInfo();
                        if (AutomationFlag.IsAutomated)
                        {
                            comDeviceAdapter.DeviceConfigurationAccess.AddDatabase(name);
                            comDeviceAdapter.DeviceConfigurationAccess.ExecuteCommandFinish();
                        }
                        else
                        {
                            comDeviceAdapter.DatabasesManagement.ActiveDiagnosticsDatabase.ActiveDatabaseChanged = true;
                            // Add returns the new configuration whatever ShowWizard reports.
                            if (!this.wizardPagesHelper.ShowWizard(name))
                            {
                                //the new database is selected when the wizard leaves successfully
                            }
                        }
                    }
                    else
                    {
                        comDeviceAdapter.DeviceConfigurationAccess.AddDatabase(name);
                    }
                }
                catch (ArgumentException)
                {
                    // Rollback for ArgumentException and COMException: the entry's Database is
                    // disposed and the entry removed before rethrowing. Other exception types
                    // propagate without this rollback.
                    Object.Database?.Dispose();
                    databaseList.Remove(Object);
                    throw;
                }
                catch (COMException)
                {
                    Object.Database?.Dispose();
                    databaseList.Remove(Object);
                    throw;
                }
                // On success, list listeners are notified, the wizard helper is marked as changed,
                // and a property grid, if one is registered as a service, has its selection reset
                // to the platform object.
                FireListChanged();
                this.wizardPagesHelper.ConfigurationChanged = true;

                var grid = ServiceProviderHelper.GetService<IXGrid2>();
                if (grid != null)
                {
                    grid.SelectedObjects = new object[] { comDeviceAdapter.DeviceConfigurationAccess.GetPlatform() };
                }

                return Object;
            }
        }

        /// <summary>
        ///     Checks whether the name is valid or does already exist.
        /// </summary>
        /// <param name="name">database name</param>
        /// <exception cref="ArgumentException">Gets thrown when the name can't be used.</exception>
        public void CheckDatabaseName(string name)
        {
            // Validate string
            if (string.IsNullOrEmpty(name))
            {
                // Null or empty names are rejected first.
                throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_DATABASE_NAME_VALUE_INCORRECT);
            }

            // A name held by an inactive configuration is rejected; a match on the active
            // configuration is allowed.
            foreach (PmECUDiagnostics2DatabaseConfiguration databaseConfiguration in this.databaseList)
            {
                if (databaseConfiguration.Name == name && !databaseConfiguration.Active)
                {
                    throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_NAME_IN_DATABASE);
                }
            }

            // The reserved names are compared case-sensitively, so "backup" passes this check.
            if (name == "Backup" || name == "Temp")
            {
                throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_NOT_TEMP_AND_BACKUP);
            }

            // Character checks run only for names shorter than 150 characters; longer names skip
            // them.
            if (!string.IsNullOrEmpty(name) && name.Length < 150)
            {
                char[] charTest = name.ToCharArray();
                bool invalidCharFound = false;
                bool oneCharFound = false;

                // Invalid file-name characters plus '.', so "v1.2" is rejected.
                var disallowedChars = new HashSet<char>(PathUtility.GetInvalidFileNameChars()) { '.' };
                for (int index = 0; index < charTest.Length; index++)
                {
                    // The scan stops at the first disallowed character; oneCharFound records
                    // whether any character other than a space was seen.
                    if (disallowedChars.Contains(charTest[index]))
                    {
                        invalidCharFound = true;
                        break;
                    }

                    if (charTest[index] != ' ')
                    {
                        oneCharFound = true;
                    }
                }

                // Leading or trailing spaces are rejected, so " A" fails while "A B" passes.
                if (name.StartsWith(" ") || name.EndsWith(" "))
                {
                    invalidCharFound = true;
                }

                // A name of only spaces, such as "   ", never sets oneCharFound and is rejected.
                if (invalidCharFound || !oneCharFound)
                {
                    throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_DATABASE_NAME_VALUE_INCORRECT);
                }
            }
        }

        public int Compare(IPmECUDiagnostics2DatabaseConfiguration x, IPmECUDiagnostics2DatabaseConfiguration y)
        {
            // Orders by Name with the culture-sensitive, case-sensitive string.Compare; a null
            // Name sorts before any other name.
            return string.Compare(x.Name, y.Name);
        }

        public bool Contains(object obj)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // Matching is by name only: a configuration matches if any entry has the same
                // Name, even a different instance; a string matches by name; anything else gives
                // false.
                if (!(obj is IPmECUDiagnostics2DatabaseConfiguration database))
                {
                    if (obj is string databaseName && this.databaseList.Any(pmECUDiagnostics2Database => pmECUDiagnostics2Database.Name == databaseName))
                    {
                        return true;
                    }
                }
                else if (this.databaseList.Any(pmECUDiagnostics2Database => pmECUDiagnostics2Database.Name == database.Name))
                {
                    return true;
                }

                return false;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void FireListChanged()
        {
            // ListChanged is raised on the calling thread with empty arguments.
            if (this.ListChanged != null)
            {
                this.ListChanged(this, new EventArgs());
            }
        }

        public void GetDatabasesInfo()
        {
            // The device's reported names are the reference; the list is made to match them.
            comDeviceAdapter.DeviceConfigurationAccess.GetDatabases(out int count, out string[] names);
            bool existing = false;
            if (count > 0)
            {
                //remove deleted databases from list
                var deleteDiagnosticsDB = new List<PmECUDiagnostics2DatabaseConfiguration>();
                foreach (PmECUDiagnostics2DatabaseConfiguration diagnosticsDB in this.databaseList)
                {
                    bool found = false;
                    foreach (string name in names)
                    {
                        if (name == diagnosticsDB.Name)
                        {
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        deleteDiagnosticsDB.Add(diagnosticsDB);
                    }
                }
                foreach (PmECUDiagnostics2DatabaseConfiguration database in deleteDiagnosticsDB)
                {
                    database.Database?.Dispose();
                    this.databaseList.Remove(database);
                }
                foreach (string name in names)
                {
                    PmECUDiagnostics2DatabaseConfiguration database = null;
                    foreach (PmECUDiagnostics2DatabaseConfiguration diagnosticsDB in this.databaseList)
                    {
                        if (diagnosticsDB.Name == name)
                        {
                            database = diagnosticsDB;
                            existing = true;
                        }
                    }
                    // existing is declared outside the loop, so it is reset here for the next
                    // name.
                    if (existing)
                    {
                        existing = false;
                    }
                    else
                    {
                        database = new PmECUDiagnostics2DatabaseConfiguration(this.wizardPagesHelper, comDeviceAdapter.DatabasesManagement, comDeviceAdapter.DeviceConfigurationAccess, comDeviceAdapter.UiHelper, comDeviceAdapter.DeviceStateAccess, comDeviceAdapter.ErrorHandler, comDeviceAdapter.DiagComsAccess);

                        this.extensionBuilder.Build();
                        database.Database = this.extensionBuilder.DatabaseResult;

                        this.databaseList.Add(database);
                        database.SetName(name);
                    }
                    // Every reported entry, reused or new, reloads its info and raises
                    // PropertyChanged for the two GUI properties.
                    database.GetDatabaseInfo();
                    database.FirePropertyChanged(nameof(torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2DatabaseConfiguration.Name4GUI));
                    database.FirePropertyChanged(nameof(torneTec.PlatformObjects.ECUDiagnostics2.PmECUDiagnostics2DatabaseConfiguration.ActivateDatabase4GUI));
                }
            }
            else //no diagnosticdatabases
            {
                // No databases reported: every entry's Database is disposed and the list is
                // emptied.
                foreach (PmECUDiagnostics2DatabaseConfiguration database in this.databaseList)
                {
                    database.Database?.Dispose();
                }
                this.databaseList.Clear();
            }
            // ListChanged is raised on both paths.
            FireListChanged();
        }

        public IEnumerator GetEnumerator()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The wrapper enumerates the live list, so adding or removing entries during
                // enumeration invalidates it under List<T> rules.
                return new GenericEnumeratorWrapper(this.databaseList.GetEnumerator());
            }
        }

        public object Item(int index)
        {
            // Unlike the other accessors, this skips IsValid; an index outside the list throws
            // ArgumentOutOfRangeException.
            return this.databaseList[index];
        }

        public PmECUDiagnostics2DatabaseConfiguration Item(object obj)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                int index = -1;
                // A configuration argument is resolved by its name, so an equally named object
                // returns this list's entry.
                if (obj is PmECUDiagnostics2DatabaseConfiguration _)
                {
                    obj = ((PmECUDiagnostics2DatabaseConfiguration)obj).Name;
                }

                if (obj is string name)
                {
                    foreach (PmECUDiagnostics2DatabaseConfiguration database in this.databaseList)
                    {
                        if (database.Name == name)
                        {
                            return database;
                        }
                    }
                }
                try
                {
                    // Without a name match, obj is converted to an int: "1" becomes index 1, while
                    // null or a non-convertible object raises InvalidCastException. A non-numeric
                    // string raises FormatException, which is not mapped here.
                    index = (int)Convert.ChangeType(obj, typeof(int));

                }
                catch (InvalidCastException)
                {
                    throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_ITEM_METHOD_ARGUMENT);
                }
                return (PmECUDiagnostics2DatabaseConfiguration)this.Item(index);
            }
        }

        public IPmECUDiagnostics2DatabaseConfiguration New()
        {
            // The base name is tried first, then numbered ones. Example: "ODX DB" and "ODX DB 0"
            // exist and the counter is 0: "ODX DB 0" is tried, then "ODX DB 1", which is free, and
            // the counter ends at 2.
            string name = "ODX DB";

            while (Contains(name))
            {
                name = "ODX DB {0:D}";
                name = string.Format(name, nextDatabaseIndex);
                this.nextDatabaseIndex++;
            }

            return Add(name);
        }

        public void PrepareForStartWizard()
        {
            // Device error messages stay suppressed while the list is refreshed; any exception is
            // discarded, and messages are re-enabled in finally.
            comDeviceAdapter.ErrorHandler.SuppressDeviceErrorMessages();

            try
            {
                GetDatabasesInfo();
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                comDeviceAdapter.ErrorHandler.ShowDeviceErrorMessages();
            }
        }

        public void Remove(object obj)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // Item throws for a name or index that resolves to nothing.
                PmECUDiagnostics2DatabaseConfiguration databaseItem = Item(obj);

                // The active configuration is never removed: automation throws, and interactive
                // use only raises ListChanged and returns.
                if (databaseItem.Active)
                {
                    if (AutomationFlag.IsAutomated)
                    {
                        throw new InvalidOperationException(DiagDeviceExtension2Resources.EXCEPTION_REMOVE_ACTIVE_DATABASE);
                    }
                    FireListChanged();
                    return;
                }
                // Order: removal on the device comes first, then the local Database is disposed
                // and the entry dropped, then the command is committed. If RemoveDatabase throws,
                // the list is left unchanged.
                comDeviceAdapter.DeviceConfigurationAccess.RemoveDatabase(databaseItem.Name);

                databaseItem.Database?.Dispose();
                this.databaseList.Remove(databaseItem);
                comDeviceAdapter.DeviceConfigurationAccess.ExecuteCommandFinish(false, true);
                // Marks the entry and its files invalid for anyone still holding them.
                databaseItem.Valid = false;
                databaseItem.DatabaseFiles.Valid = false;
                FireListChanged();
                this.wizardPagesHelper.ConfigurationChanged = true;
            }
        }

        public void Remove(int index)
        {
            // The boxed int is not a string, so Item goes straight to index conversion.
            Remove((object)index);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does work: each entry's Database is disposed and this object
            // is marked invalid; the list itself is not cleared.
            if (disposing)
            {
                if (this.databaseList != null)
                {
                    foreach (PmECUDiagnostics2DatabaseConfiguration database in this.databaseList)
                    {
                        database.Database?.Dispose();
                    }
                }
                Valid = false;
            }
        }
    }
}
