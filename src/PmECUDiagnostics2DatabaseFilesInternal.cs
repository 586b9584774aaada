using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.Types.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Implements the collection for the files which the user associates with a <see cref="PmECUDiagnostics2Database"/>.
    /// This file contains the internal implementation.
    /// </summary>
    public class PmECUDiagnostics2DatabaseFilesInternal : IComparer<PmECUDiagnostics2DatabaseFile>
    {
        #region Private Members

        /// <summary>
        /// Compared by exact, case-sensitive name against file names below.
        /// </summary>
        private const string OdxTemplateInfoFileName = "DS_ODX_Database_Template_Info.xml";

        /// <summary>
        /// Files that count as part of the database: not flagged for deletion, and without the
        /// template info file while a template is selected.
        /// </summary>
        private readonly List<PmECUDiagnostics2DatabaseFile> activeFileList;
        /// <summary>
        /// Every known file, keyed by lower-case file name, including those flagged for deletion
        /// until the next sync.
        /// </summary>
        private readonly Dictionary<string, PmECUDiagnostics2DatabaseFile> allFilesDictionary;
        /// <summary>
        /// Clones taken at the last write with createFileBackup, read by
        /// RestoreDatabaseFilesBackup.
        /// </summary>
        private readonly List<PmECUDiagnostics2DatabaseFile> allFilesDictionaryBackup;
        private readonly ICOMDeviceAdapter comDeviceAdapter;
        private readonly PmECUDiagnostics2DatabaseBase database;
        /// <summary>
        /// Names added since the last sync or device update, so that a replaced new file keeps
        /// modfileflagAdd.
        /// </summary>
        private readonly HashSet<string> newFileNames;
        private bool containsXmlKonfiguration;
        private ODXDatabaseType databaseType;
        private bool dirty;
        private bool fireListChangedEvents = true;
        private bool odxVersionRelevantChanges;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor to create from cmnds
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="wizardPagesHelper"></param>
        /// <param name="comDeviceAdapter"></param>
        /// <param name="deviceState"></param>
        /// <param name="uiHelper"></param>
        public PmECUDiagnostics2DatabaseFilesInternal(PmECUDiagnostics2DatabaseBase parent, DiagnosticsWizardPagesHelper wizardPagesHelper, ICOMDeviceAdapter comDeviceAdapter, IDeviceStateAccess deviceState, IuiHelper uiHelper)
        {
            // Setting false never touches comDeviceAdapter, so this works even though the adapter
            // field is assigned further down. Assigning true at this point would dereference a
            // null adapter.
            Dirty = false;
            allFilesDictionary = new Dictionary<string, PmECUDiagnostics2DatabaseFile>();
            activeFileList = new List<PmECUDiagnostics2DatabaseFile>();
            allFilesDictionaryBackup = new List<PmECUDiagnostics2DatabaseFile>();
            newFileNames = new HashSet<string>();

            database = parent;

            containsXmlKonfiguration = false;
            databaseType = ODXDatabaseType.undefined;
            this.comDeviceAdapter = comDeviceAdapter;
            DeviceState = deviceState;
            UiHelper = uiHelper;
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Raised when [ListChanged]
        /// </summary>
        public event EventHandler ListChanged;

        /// <summary>
        /// Raised when [PropertyChanged]
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when AddState has changed
        /// </summary>
        public event EventHandler AddStateChanged;

        /// <summary>
        /// Raised when RemoveState has changed
        /// </summary>
        public event EventHandler RemoveStateChanged;


        #endregion

        #region Public Enums

        /// <summary>
        /// Type of the current ODX datbase
        /// </summary>
        public enum ODXDatabaseType
        {
            /// <summary>
            /// definition not possible
            /// </summary>
            undefined = 0,
            /// <summary>
            /// Flashdatabase .pdx
            /// </summary>
            pdx = 1,
            /// <summary>
            /// Diagnosticdatabase .odx
            /// </summary>
            odx = 2,
            /// <summary>
            /// Variant database .i2s
            /// </summary>
            i2s = 3,
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the ActiveFileList
        /// </summary>
        public List<PmECUDiagnostics2DatabaseFile> ActiveFileList
        {
            get
            {
                return activeFileList;
            }
        }


        /// <summary>
        /// Gets the AllFilesDictionary
        /// </summary>
        public Dictionary<string, PmECUDiagnostics2DatabaseFile> AllFilesDictionary
        {
            get
            {
                return allFilesDictionary;
            }
        }

        /// <summary>
        /// Gets the current connection state of the database
        /// </summary>
        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            // we must not store the connection state in this component. The problem with storing it is we recieve no event when the connection state changes.
            get
            {
                ConnectionState state = ConnectionState.Disconnected;

                try
                {
                    state = DeviceState.GetConnectionState();
                }
                catch (Exception)
                {
                    // we assume disconnected if we gets an exception (especial the configuration documents)
                }

                return state;
            }
        }

        /// <summary>
        /// Gets the number of active (successfully added) files
        /// </summary>
        public int Count
        {
            get
            {
                return activeFileList.Count;
            }
        }

        /// <summary>
        /// Gets the type of the current database
        /// </summary>
        [Browsable(false)]
        public ODXDatabaseType DatabaseType
        {
            get
            {
                return databaseType;
            }
        }

        /// <summary>
        /// Gets the IDeviceStateAccess Interface to the database
        /// </summary>
        public IDeviceStateAccess DeviceState { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether there are not yet saved changes made 
        /// </summary>
        [Browsable(false)]
        public bool Dirty
        {
            get
            {
                return dirty;
            }

            private set
            {
                // Only true reaches the flag tracker. Setting false clears the local flag but
                // leaves the tracker's change mark as it is.
                if (value)
                {
                    comDeviceAdapter.DeviceConfigurationAccess.GeneralFlagTracker.SetDatabaseFilesChanged();
                }

                dirty = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether list changed events are fired
        /// </summary>
        [Browsable(false)]
        public bool FireListChangedEvents
        {
            get
            {
                return fireListChangedEvents;
            }

            set
            {
                fireListChangedEvents = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is add possible.
        /// </summary>
        [Browsable(false)]
        public bool IsAddPossible
        {
            get
            {
                // Adding requires a disconnected, idle device, no property grid open in a wizard
                // page, and no selected ODX template.
                return DeviceState.IsDisconnectedAndPrimitivesIdle && !UiHelper.PropertyGridOpenedInWizardPage &&
                       database.SelectedOdxTemplate == null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is remove possible.
        /// </summary>
        [Browsable(false)]
        public bool IsRemovePossible
        {
            get
            {
                return DeviceState.IsDisconnectedAndPrimitivesIdle && !UiHelper.PropertyGridOpenedInWizardPage &&
                       database.SelectedOdxTemplate == null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are changes between the old and the new file list that can influence the ODX version
        /// </summary>
        public bool OdxVersionRelevantChanges
        {
            get
            {
                return odxVersionRelevantChanges;
            }
        }

        /// <summary>
        /// Gets the UI Helper to modify ui settings
        /// </summary>
        public IuiHelper UiHelper { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a file to the databse file list. 
        /// </summary>
        /// <param name="fullPath">Specifies the path of the document which you want to add to database. The path can point to the files in read only form on the CD or in regular form.</param>
        /// <returns>Returns the PmDatabaseFile object of the file you just added.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Exception is thrown when you try to add a file with an invalid filename extension.The exception is also thrown when you try to add a new configuration document.</exception>
        /// <exception cref="FileNotFoundException">Exception is thrown when the file you try to openg cannot be found.</exception>
        /// <devdocs>This is an overloaded method without the hidePath option.</devdocs> 
        public PmECUDiagnostics2DatabaseFile Add(string fullPath)
        {
            // Same as Add(fullPath, false).
            return Add(fullPath, false);
        }

        /// <summary>
        /// Adds a file to the platform's file list. 
        /// </summary>
        /// <param name="fullPath">Specifies the path of the document which you want to add to database. The path can point to the files in read only form on the CD or in regular form.</param>
        /// <param name="hidePath">(usually not used) indicates whether the path to the file should be hidden. If you specify true the path to the file is not displayed. </param>
        /// <returns>returns the PmDatabaseFile object of the file you just added.</returns>
        /// <exception cref="ArgumentOutOfRangeException">The exception is thrown when you try to add a file with an invalid filename extension.The exception is also thrown when you try to add a new configuration document.</exception>
        /// <exception cref="FileNotFoundException">The exception is thrown when the file you try to openg cannot be found.</exception>
        public PmECUDiagnostics2DatabaseFile Add(string fullPath, bool hidePath)
        {
            if (File.Exists(fullPath))
            {
                PmECUDiagnostics2DatabaseFile tmpFile;

                if (allFilesDictionary.ContainsKey(Path.GetFileName(fullPath).ToLowerInvariant()))
                {
                    tmpFile = allFilesDictionary[Path.GetFileName(fullPath).ToLowerInvariant()];
                    // A non-deleted entry is already in the active list and its type already
                    // counted, so the mixing check runs only when a deleted entry comes back.
                    if (tmpFile.ModificationType == ModifyFileFlag.modfileflagDelete)
                    {
                        AvoidMixedDatabaseTypes(tmpFile);
                    }

                    DetermineDatabaseTypeFromFileExtension(tmpFile.Name, tmpFile.Extension);
                    tmpFile.Valid = true;

                    // A file with the same lower-case name from another folder replaces the source
                    // path and date of the existing entry. There is never more than one entry per
                    // file name.
                    tmpFile.UpdateValues(fullPath, File.GetLastWriteTime(fullPath));

                    // Only a revived entry goes back into the active list; an entry that is not
                    // deleted is already there.
                    if (tmpFile.ModificationType == ModifyFileFlag.modfileflagDelete)
                    {
                        if ((database.SelectedOdxTemplate == null) || (tmpFile.Name != OdxTemplateInfoFileName))
                        {
                            this.AvoidDoubleXmlConfiguration(tmpFile);
                            this.DetermineIfXmlConfigurationExsits(tmpFile.Name, tmpFile.Extension);
                            activeFileList.Add(tmpFile);
                        }
                    }

                    //  new files keep the modify type new
                    if (!this.newFileNames.Contains(tmpFile.Name))
                    {
                        tmpFile.ModificationType = ModifyFileFlag.modfileflagReplace;
                    }
                    else
                    {
                        tmpFile.ModificationType = ModifyFileFlag.modfileflagAdd;
                    }
                }
                else
                {
                    tmpFile = new PmECUDiagnostics2DatabaseFile(fullPath, File.GetLastWriteTime(fullPath), database)
                    {
                         ModificationType = ModifyFileFlag.modfileflagAdd
                    };

                    AvoidMixedDatabaseTypes(tmpFile);
                    DetermineDatabaseTypeFromFileExtension(tmpFile.Name, tmpFile.Extension);

                    AvoidDoubleXmlConfiguration(tmpFile);
                    DetermineIfXmlConfigurationExsits(tmpFile.Name, tmpFile.Extension);
                    // With an ODX template selected, the template info file is kept in the
                    // dictionary but left out of the active list, and so out of Count, enumeration
                    // and sorting.
                    if ((database.SelectedOdxTemplate == null) || (tmpFile.Name != OdxTemplateInfoFileName))
                    {
                        activeFileList.Add(tmpFile);
                    }

                    allFilesDictionary.Add(tmpFile.Name.ToLowerInvariant(), tmpFile);
                    newFileNames.Add(tmpFile.Name);
                }

                tmpFile.Valid = true;
                Dirty = true;

                // Any ODX, PDX or I2S change invalidates the last transformation. With automatic
                // detection on, it also resets the ODX version to unknown.
                if (OdxFileHelper.IsOdxFile(tmpFile.Name, tmpFile.Extension)
                    || OdxFileHelper.IsPdxFile(tmpFile.Name, tmpFile.Extension)
                    || OdxFileHelper.IsI2SFile(tmpFile.Name, tmpFile.Extension))
                {
                    database.TransformationSuccessful = false;
                    odxVersionRelevantChanges = true;

                    if (database.AutomaticOdxVersionDetectionEnabled)
                    {
                        database.SetOdxVersion(OdxVersionType.unknown, false);
                    }
                }

                if (OdxFileHelper.IsI2SFile(tmpFile.Name, tmpFile.Extension))
                {
                    // An I2S file switches database optimization off.
                    database.OptimizeDatabaseEnabled = false;
                }

                FireListChangedEvent();
                return tmpFile;
            }

            // Nothing in the collection has changed when this is thrown.
            throw new FileNotFoundException(DiagDeviceExtension2Resources.ERROR_MESSAGE_FILE_NOT_EXIST, fullPath);
        }

        /// <summary>
        /// Adds all files from a specified directory to the platform's file list.
        /// </summary>
        /// <param name="directoryPath">Specifies the path of the directory whose files are added.</param>
        public void AddFilesFromDirectory(string directoryPath)
        {
            // Throws before any file in the directory is checked.
            if (database.SelectedOdxTemplate != null)
            {
                throw new COMException(DiagDeviceExtension2Resources.PmECUDiagnostics2DatabaseFilesBase_AddFilesFromDirectory_Add_files_from_directory_not_possible_if_an_ODX_template_is_selected__Deselect_the_ODX_template_before_add_files);
            }

            if (Directory.Exists(directoryPath))
            {
                // Takes only the top level of the directory; subfolders are not searched.
                string[] allfiles = Directory.GetFiles(directoryPath);
                // TryIfFileCanBeAdd changes databaseType and containsXmlKonfiguration as it goes,
                // so both are saved here and put back in finally. This makes the first loop a dry
                // run. If any file fails, the exception leaves the collection as it was. If all
                // pass, the Add loop below starts from the original state and checks each file
                // against what is really in the list.
                var dbType = databaseType;
                var containsXml = containsXmlKonfiguration;
                try
                {
                    foreach (var file in allfiles)
                    {
                        TryIfFileCanBeAdd(file);
                    }
                }
                finally
                {
                    databaseType = dbType;
                    containsXmlKonfiguration = containsXml;
                }

                // Events are suppressed so the batch sorts once and raises a single ListChanged at
                // the end instead of one per file.
                FireListChangedEvents = false;
                foreach (var file in allfiles)
                {
                    Add(file);
                }

                FireListChangedEvents = true;
                database.TransformationSuccessful = false;
                FireListChangedEvent();
            }
            else
            {
                throw new DirectoryNotFoundException(DiagDeviceExtension2Resources.ERROR_MESSAGE_DIRECTORY_NOT_EXIST + directoryPath);
            }
        }

        /// <summary>
        /// Compares the specified objects.
        /// </summary>
        /// <param name="x">First object to compare.</param>
        /// <param name="y">Second object to compare.</param>
        /// <returns>
        /// The comparison result of the extensions, or of the names if the extensions are equal.
        /// </returns>
        public int Compare(PmECUDiagnostics2DatabaseFile x, PmECUDiagnostics2DatabaseFile y)
        {
            // string.Compare here is culture-sensitive and case-sensitive. Files sort by extension
            // first, then by name: "b.odx" comes before "a.pdx" because ".odx" sorts before
            // ".pdx".
            var stdReturn = string.Compare(x.Extension, y.Extension);

            if (stdReturn != 0)
            {
                return stdReturn;
            }

            return string.Compare(x.Name, y.Name);
        }

        /// <summary>
        /// Determines whether the specified item is contained in the collection.
        /// </summary>
        /// <param name="item">Can be the filename and path or an item of type PmDatabaseFile</param>
        /// <returns>
        ///   <c>true</c> if [contains] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(object item)
        {
            PmECUDiagnostics2DatabaseFile tmpItem = item as PmECUDiagnostics2DatabaseFile;

            if (tmpItem != null)
            {
                // A file object counts only if it is the very entry stored under its name
                // (Equals), still valid and not flagged for deletion. A different object with the
                // same name does not count.
                if (tmpItem.Valid && allFilesDictionary.ContainsKey(tmpItem.Name.ToLowerInvariant()) && allFilesDictionary[tmpItem.Name.ToLowerInvariant()].Equals(tmpItem) && tmpItem.ModificationType != ModifyFileFlag.modfileflagDelete)
                {
                    return true;
                }
            }
            else
            {
                // A string is tried first as a whole key, then by its file name part. So both
                // "A.odx" and "C:\db\A.odx" match the entry "a.odx".
                string tmpName = item.ToString().ToLowerInvariant();

                if (allFilesDictionary.ContainsKey(tmpName) && allFilesDictionary[tmpName].ModificationType != ModifyFileFlag.modfileflagDelete)
                {
                    return true;
                }

                tmpName = Path.GetFileName(tmpName).ToLowerInvariant();

                if (allFilesDictionary.ContainsKey(tmpName) && allFilesDictionary[tmpName].ModificationType != ModifyFileFlag.modfileflagDelete)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines the comparam spec infos.
        /// </summary>
        /// <returns>
        /// Returns a list of ComparamSpecInfos.
        /// The following infos are available in the item <see cref="ComparamSpecInfos"/>:
        /// - SourceFile: The (pdx) file which contains the current comparam definition.
        /// - IsComparamSpec: True if the comparam is defined in this (pdx) file. False if the (pdx) file only references a comparam spec definition from another (pdx) file.
        /// - ReferencedComparamSpecId: The (COMPARAM-SPEC) id of the good comparam spec if the (pdx) file only references a comparam spec definition from another (pdx) file.
        /// - ComparamSpecId: The id corresponds to the id associated by [@ID] attribute COMPARAM-SPEC element.
        /// - ComparamSpecVersion: The version corresponds to the version associated by COMPANY-DATA element.
        /// - ComparamSpecName: The name corresponds to the composition of the associated SHORT-NAME and LONG-NAME of this ComparamSpec.
        /// </returns>
        public List<ComparamSpecInfos> DetermineComparamSpecInfos()
        {
            var tmpResults = new List<ComparamSpecInfos>();

            // Files are read from the project's ODX_DB copy, not from their source path. The
            // reader is chosen by the database type rather than by each file's extension, and for
            // i2s nothing is collected.
            foreach (var fileInfo in activeFileList)
            {
                if (OdxFileHelper.IsOdxFile(fileInfo.Name, fileInfo.Extension) || OdxFileHelper.IsPdxFile(fileInfo.Name, fileInfo.Extension))
                {
                    var odxHelper = new OdxHelper(comDeviceAdapter);
                    if (databaseType != ODXDatabaseType.i2s)
                    {
                        if (databaseType == ODXDatabaseType.pdx)
                        {
                            tmpResults.AddRange(odxHelper.GetComparamSpecInfosFromPdx(this.GetDestinationFilePath(fileInfo)));
                        }
                        else if (databaseType == ODXDatabaseType.odx)
                        {
                            tmpResults.Add(odxHelper.GetComparamSpecInfosFromOdx(this.GetDestinationFilePath(fileInfo)));
                        }
                    }
                }
            }

            // Keeps only specs that one file defines and another file references. Example: A.pdx
            // defines spec "CP1" and B.pdx references "CP1". A's entry is returned, B's reference
            // entry is not, and a defined spec that no file references is dropped.
            var referencedComparamSpecs = new HashSet<string>(tmpResults.Where(info => !info.IsComparamSpec && info.ReferencedComparamSpecId != null).Select(info => info.ReferencedComparamSpecId));

            var useResults = new List<ComparamSpecInfos>(tmpResults.Count);
            useResults.AddRange(tmpResults.Where(info => info.IsComparamSpec && referencedComparamSpecs.Contains(info.ComparamSpecId)));

            return useResults;
        }

        /// <summary>
        /// Is the database analyzes possible
        /// </summary>
        /// <returns>true if possible</returns>
        public bool DatabaseAnalysisPossible()
        {
            switch (databaseType)
            {
                case ODXDatabaseType.pdx:
                case ODXDatabaseType.odx:
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Determines the current ODX version from the current files if the ODX version is unknown
        /// or the automatic ODX version detection is disabled.
        /// </summary>
        /// <returns>false if the ODX version could not be determined</returns>
        public bool DetermineOdxVersion()
        {
            var result = true;

            var determinedOdxVersion = database.OdxVersion;
            // With automatic detection on and a known version, the files are not read again.
            // Otherwise the result is written back to the database, even when it is unknown.
            if (determinedOdxVersion == OdxVersionType.unknown || !this.database.AutomaticOdxVersionDetectionEnabled)
            {
                // Try the files in the database
                determinedOdxVersion = this.DetermineOdxVersionFromFiles();

                if (determinedOdxVersion == OdxVersionType.unknown)
                {
                    result = false;
                }

                database.SetOdxVersion(determinedOdxVersion, false);
            }
            
            return result;
        }

        /// <summary>
        /// Determines the current ODX version from the current files.
        /// </summary>
        /// <returns>ODX version type</returns>
        public OdxVersionType DetermineOdxVersionFromFiles()
        {
            var ret = OdxVersionType.unknown;

            foreach (var current in activeFileList)
            {
                if (OdxFileHelper.IsOdxFile(current.Name, current.Extension) || 
                    OdxFileHelper.IsPdxFile(current.Name, current.Extension))
                {
                    // Find a file with the good version
                    var odxVersion = DetermineOdxVersion(GetDestinationFilePath(current), databaseType);
                    // All ODX and PDX files must agree. The first unreadable file or the first
                    // mismatch ends the loop with unknown, and a mismatch also reports
                    // IDS_DIFFERENT_ODX_VERSION. With no such files the result stays unknown.
                    if (odxVersion == OdxVersionType.unknown)
                    {
                        ret = OdxVersionType.unknown; // One file has version unknown. We don't know how to determine other versions now.
                        break;
                    }

                    if ((ret != OdxVersionType.unknown) && (ret != odxVersion))
                    {
                        var errorMsg = new IDS_DIFFERENT_ODX_VERSION();
                        this.comDeviceAdapter.MessagesHandlerWrapper.AddChildMessage(errorMsg);

                        ret = OdxVersionType.unknown;
                        break;
                    }

                    ret = odxVersion;
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Fires the list changed event.
        /// </summary>
        public void FireListChangedEvent()
        {
            if (FireListChangedEvents)
            {
                // The list is sorted only when events are enabled. During a suppressed batch it
                // stays in insertion order.
                activeFileList.Sort(this);

                if (ListChanged != null)
                {
                    ListChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Fires the list editing states changed.
        /// </summary>
        public void FireListEditingStatesChanged()
        {
            if (this.AddStateChanged != null)
            {
                this.AddStateChanged(this, new EventArgs());
            }

            if (this.RemoveStateChanged != null)
            {
                this.RemoveStateChanged(this, new EventArgs());
            }
        }
        
        /// <summary>
        /// Called if one of the listed files has a property change.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void FirePropertyChanged(string propertyName)
        {
            // The delegate is copied to a local, so a handler removed between the null check and
            // the call cannot lead to invoking null.
            var temp = PropertyChanged;

            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Gets a list of all files which should be saved on the XML file.
        /// </summary>
        /// <returns>Gets a list of all files which should be saved</returns>
        public List<PmECUDiagnostics2DatabaseFile> GetAllFilesToSave()
        {
            var tmpList = new List<PmECUDiagnostics2DatabaseFile>();

            foreach (var databaseFile in allFilesDictionary.Values)
            {
                // Drops only entries that are flagged for deletion and whose ToString() is among
                // the names added since the last sync. Every other entry, deleted or not, is
                // returned.
                if (databaseFile.ModificationType != ModifyFileFlag.modfileflagDelete ||
                    !newFileNames.Contains(databaseFile.ToString()))
                {
                    tmpList.Add(databaseFile);
                }
            }

            return tmpList;
        }

        /// <summary>
        /// Gets a list of all files for this database.
        /// </summary>
        /// <remarks>
        ///     This method returns all database files that are visible in the UI for database analysis.
        /// </remarks>
        /// <returns></returns>
        public List<PmECUDiagnostics2DatabaseFile> GetAllVisibleFiles()
        {
            var tmpList = new List<PmECUDiagnostics2DatabaseFile>();

            foreach (var databaseFile in allFilesDictionary.Values)
            {
                // Unlike the active list, this includes entries flagged for deletion. Only the
                // template info file is hidden, and only while a template is selected.
                if (database.SelectedOdxTemplate == null || 
                    databaseFile.Name != OdxTemplateInfoFileName)
                {
                    tmpList.Add(databaseFile);
                }
            }

            return tmpList;
        }

        /// <summary>
        /// Returns an Enumerator
        /// </summary>
        /// <returns>IEnumarator</returns>
        public IEnumerator GetEnumerator()
        {
            // Enumerates the active list only, so deleted entries never appear.
            return new GenericEnumeratorWrapper(activeFileList.GetEnumerator());
        }

        /// <summary>
        /// Gets the file at a specific position in the file collection by the complete filename including the path.
        /// </summary>
        /// <param name="selectByName">The content of the optional property name of the com database plug in.</param>
        /// <returns>The <see cref="PmECUDiagnostics2DatabaseFile">PmECUDiagnostics2DatabaseFile</see> object of the file from the collection.</returns>
        /// <exception cref="ArgumentOutOfRangeException">The exception is thrown when you try to access a file in the file list that is not part of the collection.</exception>
        public PmECUDiagnostics2DatabaseFile Item(string selectByName)
        {
            foreach (PmECUDiagnostics2DatabaseFile file in activeFileList)
            {
                // Matches either the full source path or the bare file name, case-insensitively.
                // The first match in list order wins.
                if (file.SourcePathInternal.ToLowerInvariant().Equals(selectByName.ToLowerInvariant()) || file.Name.ToLowerInvariant().Equals(selectByName.ToLowerInvariant()))
                {
                    return file;
                }
            }

            throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_THE_FILE_IS_NOT_PART_OF_THE_FILES_COLLECTION);
        }

        /// <summary>
        /// Gets the file at a specific position in the file collection
        /// </summary>
        /// <param name="index">The index in the collection of which you want to retrieve the file.</param>
        /// <returns>The <see cref="PmECUDiagnostics2DatabaseFile">PmECUDiagnostics2DatabaseFile</see> object at the negotiated position in the collection.</returns>
        public PmECUDiagnostics2DatabaseFile Item(int index)
        {
            // An index outside the active list throws ArgumentOutOfRangeException from the list.
            return activeFileList[index];
        }

        /// <summary>
        /// Gets the file from the collection by the filename without the path
        /// </summary>
        /// <param name="name">The filename of the file without the path.</param>
        /// <returns>The searched <see cref="PmECUDiagnostics2DatabaseFile">PmECUDiagnostics2DatabaseFile</see> object from the collection.</returns>
        public PmECUDiagnostics2DatabaseFile Item4GUI(string name)
        {
            // Looks in all entries, including deleted ones. The argument is used as a key
            // directly, so a path here finds nothing.
            var nameWithoutPath = name.ToLowerInvariant();
            if (allFilesDictionary.ContainsKey(nameWithoutPath))
            {
                return allFilesDictionary[nameWithoutPath];
            }

            // fallback
            return null;
        }


        /// <summary>
        /// Removes the specified file.
        /// </summary>
        /// <param name="item">The file object.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Thrown if the file object is not valid or the file is not part of the collection.
        /// </exception>
        public void Remove(object item)
        {
            string tmpFileName;

            if (item is PmECUDiagnostics2DatabaseFile)
            {
                PmECUDiagnostics2DatabaseFile tmpItem = item as PmECUDiagnostics2DatabaseFile;

                if (tmpItem.Valid)
                {
                    tmpFileName = tmpItem.Name;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            else if (item is string)
            {
                // A rooted path is reduced to its file name. A relative one is used as it is, so
                // "sub\a.odx" matches no key.
                if (Path.IsPathRooted(item.ToString()))
                {
                    tmpFileName = Path.GetFileName(item.ToString());
                }
                else
                {
                    tmpFileName = item.ToString();
                }
            }
            else
            {
                try
                {
                    // Any other type is taken as an index into the active list. An index out of
                    // range throws ArgumentOutOfRangeException from the list.
                    int tmpIndex = (int)Convert.ChangeType(item, typeof(int));
                    tmpFileName = activeFileList[tmpIndex].Name;
                }
                catch (InvalidCastException)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            tmpFileName = tmpFileName.ToLowerInvariant();

            if (allFilesDictionary.ContainsKey(tmpFileName))
            {
                var tmpFile = allFilesDictionary[tmpFileName];

                if (!tmpFile.Valid || tmpFile.ModificationType == ModifyFileFlag.modfileflagDelete)
                {
                    throw new ArgumentOutOfRangeException();
                }

                // The entry stays in the dictionary, flagged for deletion, so UpdateBinaryFolder
                // deletes its copy and a later Add can revive it. It must leave the active list
                // before the two checks below, which scan that list.
                activeFileList.Remove(tmpFile);
                tmpFile.ModificationType = ModifyFileFlag.modfileflagDelete;
                Dirty = true;
                CheckDatabaseTypeAfterRemove();
                if (!IsXmlConfigurationInDatabase())
                {
                    containsXmlKonfiguration = false;
                }

                tmpFile.Valid = false;

                if (OdxFileHelper.IsOdxFile(tmpFile.Name, tmpFile.Extension)
                    || OdxFileHelper.IsPdxFile(tmpFile.Name, tmpFile.Extension)
                    || OdxFileHelper.IsI2SFile(tmpFile.Name, tmpFile.Extension))
                {
                    database.TransformationSuccessful = false;
                    odxVersionRelevantChanges = true;
                }

                // The version is reset only when the removal left no file that fixes the database
                // type.
                if (database.AutomaticOdxVersionDetectionEnabled && (databaseType == ODXDatabaseType.undefined))
                {
                    database.SetOdxVersion(OdxVersionType.unknown, false);
                }

                FireListChangedEvent();
                return;
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Removes all files from the list
        /// </summary>
        public void RemoveAll()
        {
            FireListChangedEvents = false;
            foreach (PmECUDiagnostics2DatabaseFile incDoc in allFilesDictionary.Values)
            {
                if (incDoc.Valid)
                {
                    // Dirty is set only if at least one valid file was marked. On an empty
                    // collection the flag keeps its value.
                    incDoc.ModificationType = ModifyFileFlag.modfileflagDelete;
                    incDoc.Valid = false;
                    Dirty = true;
                }
            }

            activeFileList.Clear();
            FireListChangedEvents = true;

            databaseType = ODXDatabaseType.undefined;
            containsXmlKonfiguration = false;
            database.TransformationSuccessful = false;
            odxVersionRelevantChanges = true;

            if (database.AutomaticOdxVersionDetectionEnabled)
            {
                database.SetOdxVersion(OdxVersionType.unknown, false);
            }

            FireListChangedEvent();
        }

        /// <summary>
        /// Restores the files since the last database write process from the local backup
        /// </summary>
        public void RestoreDatabaseFilesBackup()
        {
            // Only modification flags are restored, matched by source path. Active list
            // membership, Valid, and entries without a backup stay as they are.
            foreach (var backup in allFilesDictionaryBackup)
            {
                // Restore all files
                foreach (var modFile in activeFileList.Where(file => file.SourcePathInternal == backup.SourcePathInternal))
                {
                    modFile.ModificationType = backup.ModificationType;
                }

                // Restore removed files
                foreach (var modFile in allFilesDictionary.Where(item => item.Value.SourcePathInternal == backup.SourcePathInternal))
                {
                    modFile.Value.ModificationType = backup.ModificationType;
                }
            }
        }

        /// <summary>
        /// Synchronizes the items after the database was written to the device.
        /// All the actions that took place since the last write will be determined valid
        /// </summary>
        /// <param name="createFileBackup">Create or not a backup of the actual files in the collection </param>
        public void SyncItemsAfterWriteToDevice(bool createFileBackup)
        {
            if (createFileBackup)
            {
                // The backup is cloned before the dictionary is rebuilt below, so it records the
                // flags as they were before this sync.
                allFilesDictionaryBackup.Clear();
                
                foreach (var dictionaryKeyValuePair in allFilesDictionary)
                {
                    allFilesDictionaryBackup.Add(dictionaryKeyValuePair.Value.Clone() as PmECUDiagnostics2DatabaseFile);
                }
            }

            newFileNames.Clear();
            // Entries flagged for deletion are dropped here, since only the active list is put
            // back. A template info file kept out of the active list is dropped as well.
            allFilesDictionary.Clear();

            foreach (var databaseFile in activeFileList)
            {
                databaseFile.ModificationType = ModifyFileFlag.modfileflagNone;
                allFilesDictionary.Add(databaseFile.Name.ToLowerInvariant(), databaseFile);
            }

            Dirty = false;
        }

        /// <summary>
        /// Check if a database file can be add 
        /// </summary>
        /// <param name="fullPath">path with filename</param>
        public void TryIfFileCanBeAdd(string fullPath)
        {
            // Mirrors the checks of Add without changing the lists. It does update databaseType
            // and containsXmlKonfiguration, which AddFilesFromDirectory saves and restores around
            // its calls. Throws first if the device is not disconnected and idle.
            DeviceState.CheckDisconnectedAndPrimitivesIdle();
            if (File.Exists(fullPath))
            {

                PmECUDiagnostics2DatabaseFile tmpFile;

                // Lower-casing before or after taking the file name gives the same key.
                if (allFilesDictionary.ContainsKey(Path.GetFileName(fullPath.ToLowerInvariant())))
                {
                    tmpFile = allFilesDictionary[Path.GetFileName(fullPath).ToLowerInvariant()];

                    // Unlike in Add, the mixing check here runs for every existing entry, not only
                    // for deleted ones.
                    AvoidMixedDatabaseTypes(tmpFile);
                    DetermineDatabaseTypeFromFileExtension(tmpFile.Name, tmpFile.Extension);

                    if (tmpFile.ModificationType == ModifyFileFlag.modfileflagDelete)
                    {
                        this.AvoidDoubleXmlConfiguration(tmpFile);
                        DetermineIfXmlConfigurationExsits(tmpFile.Name, tmpFile.Extension);
                        return;
                    }

                    //  new files keep the modify type new
                    if (!newFileNames.Contains(tmpFile.Name))
                    {
                        this.AvoidDoubleXmlConfiguration(tmpFile);
                        DetermineIfXmlConfigurationExsits(tmpFile.Name, tmpFile.Extension);
                        return;
                    }
                }
                else
                {

                    tmpFile = new PmECUDiagnostics2DatabaseFile(fullPath, File.GetLastWriteTime(fullPath), database);
                    AvoidMixedDatabaseTypes(tmpFile);
                    DetermineDatabaseTypeFromFileExtension(tmpFile.Name, tmpFile.Extension);

                    AvoidDoubleXmlConfiguration(tmpFile);
                    DetermineIfXmlConfigurationExsits(tmpFile.Name, tmpFile.Extension);
                    return;
                }
            }
            else
            {
                throw new FileNotFoundException(DiagDeviceExtension2Resources.ERROR_MESSAGE_FILE_NOT_EXIST, fullPath);
            }
        }

        /// <summary>
        /// Updates the Flashbinaries folder on the hard disk with the current file list in main memory.
        /// If the project folder is null, no update will take place.
        /// </summary>
        /// <param name="projectFolder">The full qualified name of the projectfolder.</param>
        /// <returns>Returns true if the call was successful.</returns>
        public bool UpdateBinaryFolder(string projectFolder)
        {
            // A null project folder is not an error: nothing is copied or deleted, and true is
            // returned.
            if (projectFolder != null)
            {
                // Copies live in <projectFolder>\BIN_DB. The folder is not created here; if it is
                // missing, the first copy throws an IOException and false is returned.
                string tmpBinPath = projectFolder + "\\BIN_DB";

                foreach (var item in allFilesDictionary)
                {
                    var tmpFile = item.Value;

                    if (tmpFile.ModificationType == ModifyFileFlag.modfileflagAdd ||
                        tmpFile.ModificationType == ModifyFileFlag.modfileflagReplace)
                    {
                        try
                        {
                            // Overwrites an existing copy. The read-only flag is cleared
                            // afterwards so that later overwrites and deletes of this copy do not
                            // fail.
                            File.Copy(tmpFile.SourcePathInternal, tmpBinPath + "\\" + tmpFile.Name, true);

                            if ((File.GetAttributes(tmpBinPath + "\\" + tmpFile.Name) & FileAttributes.ReadOnly)
                                == FileAttributes.ReadOnly)
                            {
                                File.SetAttributes(tmpBinPath + "\\" + tmpFile.Name,
                                    File.GetAttributes(tmpBinPath + "\\" + tmpFile.Name) & ~FileAttributes.ReadOnly);
                            }
                        }
                        catch (IOException exception)
                        {
                            var sendMessage = new IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER(tmpFile.Name,
                                exception.Message);
                            this.comDeviceAdapter.ErrorHandler.MessagesHandlerWrapper.DisplayMessage(
                                 sendMessage);
                            // Stops at the first failure. Files handled before it stay copied or
                            // deleted.
                            return false;
                        }
                        catch (UnauthorizedAccessException exception)
                        {
                            var sendMessage = new IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER(tmpFile.Name, exception.Message);
                            this.comDeviceAdapter.ErrorHandler.MessagesHandlerWrapper.DisplayMessage(
                                 sendMessage);
                            return false;
                        }

                        continue;
                    }

                    if (tmpFile.ModificationType == ModifyFileFlag.modfileflagDelete)
                    {
                        try
                        {
                            // A file that is already gone is no error for File.Delete, so a
                            // repeated update does not fail on it.
                            File.Delete(tmpBinPath + "\\" + tmpFile.Name);
                        }
                        catch (IOException exception)
                        {
                            var sendMessage = new IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER(tmpFile.Name, exception.Message);
                            this.comDeviceAdapter.ErrorHandler.MessagesHandlerWrapper.DisplayMessage(
                                 sendMessage);
                            return false;
                        }
                        catch (UnauthorizedAccessException exception)
                        {
                            var sendMessage = new IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER(tmpFile.Name, exception.Message);
                            this.comDeviceAdapter.ErrorHandler.MessagesHandlerWrapper.DisplayMessage(
                                 sendMessage);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Syncs the items with the PmECUDiagnostics2DatabaseFile file list from the device.
        /// </summary>
        /// <param name="fileListFromDevice">The file list from device.<see cref="PmECUDiagnostics2DatabaseFile"/></param>
        public void UpdateValues(List<PmECUDiagnostics2DatabaseFile> fileListFromDevice)
        {
            // Rebuilds all state from the device list. The backup is discarded, and type and XML
            // flag are derived again from scratch.
            Dirty = false;
            odxVersionRelevantChanges = false;
            newFileNames.Clear();

            var oldAllFilesDictionary = new Dictionary<string, PmECUDiagnostics2DatabaseFile>();
            foreach (PmECUDiagnostics2DatabaseFile file in allFilesDictionary.Values)
            {
                oldAllFilesDictionary.Add(file.Name.ToLowerInvariant(), file);
            }

            allFilesDictionaryBackup.Clear();
            allFilesDictionary.Clear();
            activeFileList.Clear();

            databaseType = ODXDatabaseType.undefined;
            containsXmlKonfiguration = false;

            // Compute interim list of currently valid files
            foreach (PmECUDiagnostics2DatabaseFile modFile in fileListFromDevice)
            {
                PmECUDiagnostics2DatabaseFile tmpFile;

                // Existing instances are reused by lower-case name, so references already handed
                // out stay attached to the collection. Only path, date and modification flag are
                // taken from the device entry.
                if (oldAllFilesDictionary.ContainsKey(modFile.Name.ToLowerInvariant()))
                {
                    // Take member by member (if there exists some that are not in PmECUDiagnostics2DatabaseFile)
                    tmpFile = oldAllFilesDictionary[modFile.Name.ToLowerInvariant()];
                    oldAllFilesDictionary.Remove(modFile.Name.ToLowerInvariant());
                    tmpFile.UpdateValues(modFile.SourcePathInternal, modFile.Date);
                    tmpFile.ModificationType = modFile.ModificationType;
                }
                else
                {
                    tmpFile = modFile;
                }

                tmpFile.Valid = true;
                // Dictionary.Add throws ArgumentException if the device list holds two files whose
                // names are equal ignoring case.
                allFilesDictionary.Add(tmpFile.Name.ToLowerInvariant(), tmpFile);

                // Remove closed files from active list
                if (tmpFile.ModificationType != ModifyFileFlag.modfileflagDelete)
                {
                    if ((database.SelectedOdxTemplate == null) || 
                        (tmpFile.Name != OdxTemplateInfoFileName))
                    {
                        activeFileList.Add(tmpFile);
                    }
                }

                // This also runs for entries flagged for deletion. The first ODX, PDX or I2S file
                // in device list order fixes the database type.
                DetermineDatabaseTypeFromFileExtension(modFile.Name, modFile.Extension);
                DetermineIfXmlConfigurationExsits(modFile.Name, modFile.Extension);
            }

            FireListChangedEvent();
        }

        #endregion
        

        #region Private methods

        private void AvoidDoubleXmlConfiguration(PmECUDiagnostics2DatabaseFile fileToCheck)
        {
            var isXmlConfDocument = OdxFileHelper.IsXmlConfiguration(fileToCheck.Name, fileToCheck.Extension);
            // At most one XML configuration per database. This throws ArgumentException, not the
            // ArgumentOutOfRangeException of the mixing checks.
            if (containsXmlKonfiguration && isXmlConfDocument)
            {
                throw new ArgumentException(DiagDeviceExtension2Resources.EXCEPTION_ONLY_ONE_XML_CONFIGURATION);
            }
        }


        private void AvoidMixedDatabaseTypes(PmECUDiagnostics2DatabaseFile fileToCheck)
        {
            // With an empty active list any file is accepted, and the first ODX-type file then
            // fixes the type. With type undefined but other files present, nothing is rejected
            // either.
            if (activeFileList.Count > 0)
            {
                bool isOdx = OdxFileHelper.IsOdxFile(fileToCheck.Name, fileToCheck.Extension);
                bool isPdx = OdxFileHelper.IsPdxFile(fileToCheck.Name, fileToCheck.Extension);
                bool isI2S = OdxFileHelper.IsI2SFile(fileToCheck.Name, fileToCheck.Extension);
                
                if (databaseType == ODXDatabaseType.pdx)
                {
                    // A PDX database accepts further PDX files only when AllowPartialPDX is above
                    // zero. ODX and I2S files are always rejected.
                    if ((((ICmnDSConfigurationAdapter)new CmnDSConfigurationAdapter()).AllowPartialPDX <= 0 && isPdx)
                        || isOdx || isI2S)
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_OTHER_FILE_ADDED_TO_PDX);
                    }
                }
                else if (databaseType == ODXDatabaseType.odx)
                {
                    // An ODX database takes more ODX files but no PDX or I2S.
                    if (isPdx)
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_PDX_ADDED_TO_OTHER_FILES);
                    }

                    if (isI2S)
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_I2S_ADDED_TO_OTHER_FILES);
                    }
                }
                else if (databaseType == ODXDatabaseType.i2s)
                {
                    // An I2S database holds a single I2S file: no second I2S, and no ODX or PDX.
                    if (isI2S)
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_I2S_ADDED_TO_OTHER_FILES);
                    }
                    if (isPdx)
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_PDX_ADDED_TO_OTHER_FILES);
                    }
                    if (isOdx)
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_ODX_ADDED_TO_OTHER_FILES);
                    }
                }
            }
        }

        private void CheckDatabaseTypeAfterRemove()
        {
            if (databaseType != ODXDatabaseType.undefined)
            {
                // An empty list resets the type. Otherwise the type is reset when no file with its
                // extension is left.
                if (activeFileList.Count == 0)
                {
                    databaseType = ODXDatabaseType.undefined;
                }
                if (databaseType == ODXDatabaseType.odx)
                {
                    if (!IsFileWithExtensionInDatabase(".odx"))
                    {
                        databaseType = ODXDatabaseType.undefined;
                    }
                }
                if (databaseType == ODXDatabaseType.pdx)
                {
                    if (!IsFileWithExtensionInDatabase(".pdx"))
                    {
                        databaseType = ODXDatabaseType.undefined;
                    }
                }
                if (databaseType == ODXDatabaseType.i2s)
                {
                    if (!IsFileWithExtensionInDatabase(".i2s"))
                    {
                        databaseType = ODXDatabaseType.undefined;
                    }
                }
            }
        }

        private void DetermineDatabaseTypeFromFileExtension(string fileName, string fileExtension)
        {
            // The type is fixed by the first matching file and changes only after a reset to
            // undefined. PDX is tested before ODX.
            if (databaseType == ODXDatabaseType.undefined)
            {
                if (OdxFileHelper.IsPdxFile(fileName, fileExtension))
                {
                    databaseType = ODXDatabaseType.pdx;
                }
                else if (OdxFileHelper.IsOdxFile(fileName, fileExtension))
                {
                    databaseType = ODXDatabaseType.odx;
                }
                else if (OdxFileHelper.IsI2SFile(fileName, fileExtension))
                {
                    databaseType = ODXDatabaseType.i2s;
                }
            }
        }

        private void DetermineIfXmlConfigurationExsits(string fileName, string fileExtension)
        {
            // Only ever sets the flag. Clearing happens in Remove, RemoveAll and UpdateValues.
            if (OdxFileHelper.IsXmlConfiguration(fileName, fileExtension))
            {
                containsXmlKonfiguration = true;
            }
        }

        private OdxVersionType DetermineOdxVersion(string filePath, ODXDatabaseType odxDatabaseType)
        {
            var odxHelper = new OdxHelper(comDeviceAdapter);
            OdxVersionType odxVersion = OdxVersionType.unknown;

            // The reader follows the database type passed in, not the file's own extension. For
            // i2s or undefined the result is unknown.
            if (odxDatabaseType != ODXDatabaseType.i2s)
            {
                if (odxDatabaseType == ODXDatabaseType.pdx)
                {
                    odxVersion = odxHelper.GetOdxVersionFromPdxFile(filePath);
                }
                else if (odxDatabaseType == ODXDatabaseType.odx)
                {
                    odxVersion = odxHelper.GetOdxVersionFromOdxFile(filePath);
                }
            }

            return odxVersion;
        }
        
        private string GetDestinationFilePath(PmECUDiagnostics2DatabaseFile pmECUDiagnostics2DatabaseFile)
        {
            var dbProjectFolder = string.Empty;
            comDeviceAdapter.DeviceConfigurationAccess.GetDBProjectFolder(out dbProjectFolder, this.database.Name);
            // Example: project folder "C:\proj" and file "a.pdx" give "C:\proj\ODX_DB\a.pdx".
            return Path.Combine(dbProjectFolder, "ODX_DB", pmECUDiagnostics2DatabaseFile.Name);
        }

        private bool IsFileWithExtensionInDatabase(string extension)
        {
            var foundFile = false;
            foreach (var file in activeFileList)
            {
                // This is a prefix match, not equality. ".odx-d".StartsWith(".odx") is true, so
                // such a file keeps an odx database type alive.
                if (file.Extension.ToLowerInvariant().StartsWith(extension.ToLowerInvariant()))
                {
                    foundFile = true;
                    break;
                }
            }

            return foundFile;
        }

        private bool IsXmlConfigurationInDatabase()
        {
            var foundFile = false;
            foreach (var file in activeFileList)
            {
                if (OdxFileHelper.IsXmlConfiguration(file.Name, file.Extension))
                {
                    foundFile = true;
                    break;
                }
            }

            return foundFile;
        }
        #endregion
    }
}
