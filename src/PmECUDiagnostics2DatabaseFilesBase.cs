/*
 * Maintains the ODX, PDX and I2S database files of a diagnostics container in two views.
 * allFilesDictionary, keyed by lower-cased file name, holds every known file, including ones
 * marked for deletion. activeFileList holds only the files not marked Delete, and it is what
 * Count, enumeration and index access expose. Add, Remove and RemoveAll set each file's
 * ModificationType and the dirty flag instead of dropping entries, so UpdateBinaryFolder can later
 * copy or delete the matching files in the project's BIN_DB folder; SyncItemsAfterWriteToDevice
 * and UpdateValues then rebuild both views. The first recognized file extension fixes
 * databaseType, which is used to refuse mixing kinds, and changes end in FireListChangedEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.Visualization.PropertyGrid;
using torneTec.Common.InterfaceDefinitions.Diagnostics;
using torneTec.Common.Types.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using System.ComponentModel.Design;
using torneTec.ComponentModel;
using System.IO;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// An object of this class stores all ODX database files which are used with this container.
    /// This class is a framework class and only for internal use.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class PmECUDiagnostics2DatabaseFilesBase :
        AECUDiagnostics2Object,
        IPropertyGridBaseList,
        INotifyListChanged,
        IComparer<PmECUDiagnostics2DatabaseFile>,
        IProvideAddEx,
        IProvideAdd,
        IProvideRemoveEx,
        IProvideRemove
    {

        #region Private Attributes

        /// <summary>
        /// Files not marked Delete, re-sorted by extension then name whenever a list change is
        /// fired; the indices used by Item, Remove and the property grid refer to this sorted
        /// order.
        /// </summary>
        private List<PmECUDiagnostics2DatabaseFile> activeFileList;
        /// <summary>
        /// Keys are lower-cased names, so lookups ignore case and one name maps to one entry;
        /// Delete-marked files stay here until a sync or UpdateValues rebuilds it, so a later Add
        /// revives the same object.
        /// </summary>
        private Dictionary<string, PmECUDiagnostics2DatabaseFile> allFilesDictionary;
        private PmECUDiagnostics2DatabaseBase database;
        private bool dirty;
        /// <summary>
        /// Names of files added since the last sync, stored in their original case, unlike the
        /// dictionary keys; they decide whether a re-added file counts as New or Modify, and they
        /// hide uncommitted deletions in GetListOfAllFiles.
        /// </summary>
        private HashSet<string> newFileNames;
        /// <summary>
        /// Stays undefined until a file with a .pdx, .odx or .i2s extension prefix is added or
        /// loaded, and returns to undefined when no active file of that kind remains.
        /// </summary>
        private ODXDatabaseType databaseType;
        private DiagnosticsWizardPagesHelper wizarPagesHelper;

        #endregion

        #region Public Enum

        /// <summary>
        /// Various types of ODX database.
        /// </summary>
        public enum ODXDatabaseType
        {
            undefined,
            pdx,
            odx,
            i2s
        }

        #endregion

        #region Public Attributes

        /// <summary>
        /// Returns the type of ODX database that was added to this container.
        /// </summary>
        [Browsable(false)]
        public ODXDatabaseType DatabaseType
        {
            get
            {
                return databaseType;
            }
        }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="parent">Parent of the .odx file 
        ///                list of this container.</param>
        /// <param name="wizardPagesHelper">DiagnosticWizardPageHelper that implements
        ///                 helper methodes for wizard pages.</param>
        public PmECUDiagnostics2DatabaseFilesBase(PmECUDiagnostics2DatabaseBase parent,
                                                            DiagnosticsWizardPagesHelper wizardPagesHelper)
            : base(wizardPagesHelper.PlatformCookie)
        {
            this.dirty = false;
            this.allFilesDictionary = new Dictionary<string, PmECUDiagnostics2DatabaseFile>();
            this.activeFileList = new List<PmECUDiagnostics2DatabaseFile>();
            this.newFileNames = new HashSet<string>();
            this.database = parent;
            this.wizarPagesHelper = wizardPagesHelper;
            this.databaseType = ODXDatabaseType.undefined;
        }

        #endregion

        #region Event Implementation

        /// <summary>
        /// Event that is fired if the list of odx files changed.
        /// </summary>
        public event EventHandler ListChanged;
        /// <summary>
        /// The add and remove accessors discard handlers, so these state events never notify
        /// anyone; callers must poll IsAddPossible and IsRemovePossible instead.
        /// </summary>
        event EventHandler IProvideAddEx.AddStateChanged { add { } remove { } }
        event EventHandler IProvideRemoveEx.RemoveStateChanged { add { } remove { } }

        #endregion

        #region Public Attributes

        /// <summary>
        /// Supplies the device that owns this collection 
        /// (more specific: the owner of this collection owner) 
        /// connection state, if available.
        /// </summary>
        [Browsable(false)]
        public ConnectionState ConnectionState
        {
            get
            {
                // Any exception from the adapter is swallowed, so an unreachable adapter reads as
                // DISCONNECTED.
                ConnectionState result = ConnectionState.DISCONNECTED;

                try
                {
                    result = COMDeviceAdapter.GetInstance(platformCookie).GetConnectionState();
                }
                catch (Exception)
                { }
                return result;
                           
            }
        }

        /// <summary>
        /// Gets the number of active odx files
        /// </summary>
        public int Count
        {
            get
            {
                IsValid();
                int result;
                using (DiagDeviceExtensionInnerCall call = new DiagDeviceExtensionInnerCall())
                {
                    // Counts only active files; entries marked Delete that remain in the
                    // dictionary are not included.
                    result = activeFileList.Count;
                }
                return result;
            }

        }

        /// <summary>
        /// Determines if changes has been made to the ODX file collection
        /// </summary>
        [Browsable(false)]
        public bool Dirty
        {
            get
            {
                return dirty;
            }
            set
            {
                dirty = value;
            }
        }

        /// <summary>
        /// AddFilesFromDirectory and RemoveAll switch this off so that a single event is raised at
        /// the end instead of one per file; while it is off, the sort in FireListChangedEvent is
        /// skipped as well.
        /// </summary>
        private bool fireListChangedEvents = true;

        /// <summary>
        /// Determines if the ListChanged event is fired on changes
        /// </summary>
        [Browsable(false)]
        public bool FireListChangedEvents
        {
            set
            {
                fireListChangedEvents = value;
            }
            get
            {
                return fireListChangedEvents;
            }
        }

        /// <summary>
        /// Setting the collection state to a new state,
        /// also sets the state of all contained ODX files to the new state.
        /// </summary>
        [Browsable(false)]
        public new bool Valid
        {
            get
            {
                return base.Valid;
            }
            set
            {
                // The value is pushed to every file in the dictionary, including Delete-marked
                // ones, but only on an actual change; setting false and then true therefore
                // re-validates files that Remove had invalidated.
                if (value != base.Valid)
                {
                    base.Valid = value;
                    foreach (PmECUDiagnostics2DatabaseFile file in allFilesDictionary.Values)
                    {
                        file.Valid = value;
                    }
                }
            }
        }

        #endregion

        #region IPropertyGridBaseList Implementation

        [Browsable(false)]
        int IPropertyGridBaseList.Count
        {
            get
            {
                // Unlike the public Count, this skips IsValid and the inner-call scope.
                return activeFileList.Count;
            }
        }

        [Browsable(false)]
        bool IProvideAddEx.IsAddPossible
        {
            get
            {
                // Adding from the grid is offered only while the device is disconnected and the
                // grid is not opened inside a wizard page.
                return ((ConnectionState == ConnectionState.DISCONNECTED) && 
                        (COMDeviceAdapter.GetInstance(platformCookie)
                            .PropertyGridOpenedInWizardPage != true));
            }
        }

        [Browsable(false)]
        bool IProvideRemoveEx.IsRemovePossible
        {
            get
            {
                return ((ConnectionState == ConnectionState.DISCONNECTED) &&
                        (COMDeviceAdapter.GetInstance(platformCookie)
                            .PropertyGridOpenedInWizardPage != true));
            }
        }
        #endregion

        [Browsable(false)]
        Type IPropertyGridBaseList.ListItemType
        {
            get { return typeof(PmECUDiagnostics2DatabaseFile); }
        }

        #region Private Methods

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the file's extension prefix conflicts with
        /// databaseType. A pdx database rejects .odx and .i2s files, and also another .pdx unless
        /// AllowPartialPDX is above 0. An odx database rejects .pdx and .i2s files. An i2s database
        /// rejects all three kinds. Files with other extensions always pass, and nothing is checked
        /// while the active list is empty. Example: with the type set to odx, "a.pdx" throws, while
        /// "b.odx-d" passes because it starts with ".odx".
        /// </summary>
        private void AvoidMixedDatabaseTypes(PmECUDiagnostics2DatabaseFile fileToCheck)
        {
            if (activeFileList.Count > 0)
            {
                string fileExtension = fileToCheck.Extension.ToLowerInvariant();
                var odxCompare = fileExtension.StartsWith(".odx"); ;
                var pdxCompare = fileExtension.StartsWith(".pdx"); ;
                var i2sCompare = fileExtension.StartsWith(".i2s");

                if (databaseType == ODXDatabaseType.pdx)
                {
                    // Read from configuration on each check, defaulting to 0, which means
                    // disallowed.
                    bool allowPartialPDX = (COMDeviceAdapter.GetInstance(platformCookie).
                        DocumentAndSettingsAccess.ReadIntConfigurationValue("AllowPartialPDX", 0) > 0);
                    if ((!allowPartialPDX && pdxCompare == true) || odxCompare || i2sCompare)
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_OTHER_FILE_ADDED_TO_PDX);
                    }
                }
                else if (databaseType == ODXDatabaseType.odx)
                {
                    if ((pdxCompare || i2sCompare))
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_PDX_ADDED_TO_OTHER_FILES);
                    }
                }
                else if (databaseType == ODXDatabaseType.i2s)
                {
                    if ((pdxCompare || odxCompare || i2sCompare))
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_I2S_ADDED_TO_OTHER_FILES);
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds the odx file of the specified full path to this container.
        /// </summary>
        /// <param name="fullPath">The fullPath is the path to an odx file.</param>
        /// <returns>BinaryFile object which represents the odx file.</returns>
        public PmECUDiagnostics2DatabaseFile Add(string fullPath)
        {
            IsValid();

            using (DiagDeviceExtensionInnerCall call = new DiagDeviceExtensionInnerCall())
            {
                COMDeviceAdapter.GetInstance(platformCookie).CheckDisconnected();

                // A path that does not exist throws FileNotFoundException and changes nothing.
                if (File.Exists(fullPath))
                {
                    PmECUDiagnostics2DatabaseFile file;
                    // Files match by file name only; "C:\a\X.odx" and "D:\b\x.ODX" share the key
                    // "x.odx", so the second Add updates the existing entry's path and date
                    // instead of adding a second file.
                    if (allFilesDictionary.ContainsKey(Path.GetFileName(fullPath).ToLowerInvariant()))
                    {
                        file = allFilesDictionary[Path.GetFileName(fullPath).ToLowerInvariant()];

                        // The type check runs before any state is changed, so a rejected file
                        // leaves the collection as it was.
                        AvoidMixedDatabaseTypes(file);
                        DetermineDatabaseTypeFromFileExtension(file.Extension);

                        file.Valid = true;
                        file.UpdateValues(fullPath, File.GetLastWriteTime(fullPath));
                        // Must be checked before ModificationType is overwritten below; only a
                        // Delete-marked file is missing from the active list, because every other
                        // known file is already in it.
                        if (file.ModificationType == ModifyOdxFileFlag.ModifyOdxFileFlagDelete)
                        {
                            activeFileList.Add(file);
                        }
                        // A file added since the last sync stays New, while one known from the
                        // device becomes Modify; UpdateBinaryFolder copies both kinds.
                        if (!newFileNames.Contains(file.Name))
                        {
                            file.ModificationType = ModifyOdxFileFlag.ModifyOdxFileFlagModify;
                        }
                        else
                        {
                            file.ModificationType = ModifyOdxFileFlag.ModifyOdxFileFlagNew;
                        }
                    }
                    else
                    {
                        // The file is created before the type check, but it joins the lists only
                        // if that check passes.
                        file = new PmECUDiagnostics2DatabaseFile(fullPath, File.GetLastWriteTime(fullPath),platformCookie);

                        file.ModificationType = ModifyOdxFileFlag.ModifyOdxFileFlagNew;
                        AvoidMixedDatabaseTypes(file);
                        DetermineDatabaseTypeFromFileExtension(file.Extension);

                        activeFileList.Add(file);
                        allFilesDictionary.Add(file.Name.ToLowerInvariant(), file);
                        newFileNames.Add(file.Name);    
                    }
                    file.Valid = true;
                    file.SetParentFilesCollection(this);
                    this.dirty = true;

                    // Adding an ODX or PDX file clears the database's TransformationSuccessful
                    // flag, and adding an I2S file disables OptimizeDatabaseEnabled.
                    if (DiagDeviceExtension2Constants.IsOdxFile(file.Name, file.Extension) ||
                        DiagDeviceExtension2Constants.IsPdxFile(file.Name, file.Extension))
                    {
                        database.TransformationSuccessful = false;
                    }
                    if (DiagDeviceExtension2Constants.IsI2SFile(file.Name, file.Extension))
                    {
                        database.OptimizeDatabaseEnabled = false;
                    }
                    // Sorts the list and raises ListChanged, unless a bulk operation has
                    // suppressed events.
                    FireListChangedEvent();
                    return file;
                }
                else
                {
                    throw new FileNotFoundException(DiagDeviceExtension2Resources.ERROR_MESSAGE_FILE_NOT_EXIST,
                                                    fullPath);
                }
            }
        }

        /// <summary>
        /// The type is set only while it is undefined, so the first recognized extension wins.
        /// Unrecognized extensions leave it undefined for the next file. Add calls this after
        /// AvoidMixedDatabaseTypes, so the check sees the type as it was before this file.
        /// </summary>
        private void DetermineDatabaseTypeFromFileExtension(string fileExtension)
        {
            if (databaseType == ODXDatabaseType.undefined)
            {
                string extension = fileExtension.ToLowerInvariant();
                if (extension.StartsWith(".pdx"))
                {
                    databaseType = ODXDatabaseType.pdx;
                }
                else if (extension.StartsWith(".odx"))
                {
                    databaseType = ODXDatabaseType.odx;
                }
                else if (extension.StartsWith(".i2s"))
                {
                    databaseType = ODXDatabaseType.i2s;
                }
            }
        }

        /// <summary>
        /// Adds all odx files which are included in the specified directory 
        /// to this container.
        /// </summary>
        /// <param name="directoryPath">The directory path must contain odx files.</param>
        public void AddFilesFromDirectory(string directoryPath)
        {
            IsValid();
            
            using (DiagDeviceExtensionInnerCall call = new DiagDeviceExtensionInnerCall())
            {
                COMDeviceAdapter.GetInstance(platformCookie).CheckDisconnected();
                if (Directory.Exists(directoryPath))
                {
                    // Disable firing list changed events will be disabled to avoid firing
                    // of events till the operation is completed. At the end of this method
                    // an ListChanged event will be fired manually.
                    FireListChangedEvents = false;
                    try
                    {
                        // Takes every top-level file regardless of extension. The first Add that
                        // throws, such as a type conflict, ends the loop: files added before it
                        // stay in place, events are re-enabled by the finally block, and no
                        // ListChanged is raised.
                        string[] files = Directory.GetFiles(directoryPath);
                        foreach (string currentFile in files)
                        {
                            this.Add(currentFile);
                        }
                    }
                    finally
                    {
                        FireListChangedEvents = true;
                    }
                    // This is cleared whenever the folder exists, even if it held only I2S files
                    // or no files at all.
                    database.TransformationSuccessful = false;
                    FireListChangedEvent();
                }
                else
                {
                    throw new DirectoryNotFoundException(DiagDeviceExtension2Resources.ERROR_MESSAGE_DIRECTORY_NOT_EXIST +
                                                         directoryPath);
                }
            }
        }

        /// <summary>
        /// Checks whether the file described will is part of this collection
        /// </summary>
        /// <returns>True if the file is part of the collection, false otherwise</returns>
        public bool Contains(object item)
        {
            IsValid();

            using (DiagDeviceExtensionInnerCall call = new DiagDeviceExtensionInnerCall())
            {
                // A file object counts only if it is valid, not marked Delete, and Equals the
                // entry stored under its lower-cased name.
                PmECUDiagnostics2DatabaseFile file = item as PmECUDiagnostics2DatabaseFile;
                string fileName;

                if (file != null)
                {
                    if (file.Valid &&
                        allFilesDictionary.ContainsKey(file.Name.ToLowerInvariant()) &&
                        allFilesDictionary[file.Name.ToLowerInvariant()].Equals(file) &&
                        file.ModificationType != ModifyOdxFileFlag.ModifyOdxFileFlagDelete)
                    {
                        return true;
                    }
                    return false;
                }
                // Any other item is matched by its lower-cased ToString, first as a whole key and
                // then by its file-name part; for example, "C:\Db\X.odx" misses as a whole and
                // then matches "x.odx".
                fileName = item.ToString().ToLowerInvariant();
                if (allFilesDictionary.ContainsKey(fileName) && 
                    allFilesDictionary[fileName].ModificationType != ModifyOdxFileFlag.ModifyOdxFileFlagDelete)
                {
                    return true;
                }
                // maybe only path is given and file name should be used
                fileName = Path.GetFileName(fileName);
                if (allFilesDictionary.ContainsKey(fileName) && 
                    allFilesDictionary[fileName].ModificationType != ModifyOdxFileFlag.ModifyOdxFileFlagDelete)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns an enumerator for all contained odx files.
        /// </summary>
        /// <returns>Enumerator for all contained odx files</returns>
        public IEnumerator GetEnumerator()
        {
            IsValid();
            IEnumerator result;
            using (DiagDeviceExtensionInnerCall call = new DiagDeviceExtensionInnerCall())
            {
                // Enumerates only the active files, in their current sorted order.
                result = new GenericEnumeratorWrapper(activeFileList.GetEnumerator());
            }
            return result;
        }

        /// <summary>
        /// Retunrns a list with all files that are currently contained incl. deleted 
        /// files which are not commited (stored to the device).
        /// For internal use only.
        /// </summary>
        /// <returns>List of files</returns>
        public List<PmECUDiagnostics2DatabaseFile> GetListOfAllFiles()
        {
            List<PmECUDiagnostics2DatabaseFile> result = new List<PmECUDiagnostics2DatabaseFile>();
            foreach (PmECUDiagnostics2DatabaseFile file in allFilesDictionary.Values)
            {
                // Skips files that were added and then removed before any sync; they are marked
                // Delete but still listed in newFileNames, matched here through the file's
                // ToString.
                if (file.ModificationType == ModifyOdxFileFlag.ModifyOdxFileFlagDelete && 
                    newFileNames.Contains(file.ToString()))
                {
                    // no commit done, this file is not known by the ODX database      
                    continue;
                }
                result.Add(file);
            }
            return result;
        }

        /// <summary>
        /// Returns a list with all files that are currently contained incl. deleted 
        /// files which are not commited (stored to the device).
        /// For internal use only.
        /// </summary>
        /// <returns>List of files</returns>
        public List<PmECUDiagnostics2DatabaseFile> GetListOfAllFiles4GUI()
        {
            // Unlike GetListOfAllFiles, this returns every dictionary entry, including uncommitted
            // deletions of files that were never synced.
            List<PmECUDiagnostics2DatabaseFile> result = new List<PmECUDiagnostics2DatabaseFile>();
            foreach (PmECUDiagnostics2DatabaseFile file in allFilesDictionary.Values)
            {
                result.Add(file);
            }
            return result;
        }

        /// <summary>
        /// If an index is given the odx file at the specified index is returned. 
        /// If the index is a string the first occurence of the specified path at all files will be returned.
        /// </summary>
        /// <param name="index">index is an int or a string</param>
        /// <returns>BinaryFile object at the specified index or path</returns>
        public PmECUDiagnostics2DatabaseFile Item(object index)
        {
            IsValid();

            using (DiagDeviceExtensionInnerCall call = new DiagDeviceExtensionInnerCall())
            {
                // A string searches only the active files, comparing it case-insensitively with
                // each full SourcePath or name, and returns the first match in sorted order; no
                // match throws.
                if (index is string)
                {
                    foreach (PmECUDiagnostics2DatabaseFile file in activeFileList)
                    {
                        if (file.SourcePath.ToLowerInvariant().Equals(index.ToString().ToLowerInvariant()) ||
                            file.Name.ToLowerInvariant().Equals(index.ToString().ToLowerInvariant()))
                        {
                            return file;
                        }
                    }
                    throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.
                                                          EXCEPTION_THE_FILE_IS_NOT_PART_OF_THE_FILES_COLLECTION);
                }
                else
                {
                    int position;
                    try
                    {
                        // Non-numeric types end in the catch below. Convert rounds fractional
                        // values, so 2.5 gives 2 and 1.6 gives 2, and a position outside the list
                        // raises the list's own ArgumentOutOfRangeException.
                        position = (int)Convert.ChangeType(index, typeof(int));
                    }
                    catch (InvalidCastException)
                    {
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_ITEM_METHOD_ARGUMENT);
                    }
                    return activeFileList[position];

                }
            }
        }

        /// <summary>
        /// Writes all modifications which are contained in the BIN_DB folder in the 
        /// target project directory.
        /// </summary>
        /// <param name="projectFolder">Projectfolder in windows of the targetproject.</param>
        /// <returns>TRUE if all files could be written to BIN_DB in projectfolder number</returns>
        public bool UpdateBinaryFolder(string projectFolder)
        {

            // A null folder returns true without touching any file.
            if (projectFolder != null)
            {
                string binFolder = projectFolder + "\\BIN_DB";
                foreach (KeyValuePair<string, PmECUDiagnostics2DatabaseFile> keyValuePair in allFilesDictionary)
                {
                    PmECUDiagnostics2DatabaseFile file = keyValuePair.Value;
                    if (file.ModificationType == ModifyOdxFileFlag.ModifyOdxFileFlagNew ||
                        file.ModificationType == ModifyOdxFileFlag.ModifyOdxFileFlagModify)
                    {
                        try
                        {
                            // Overwrites any existing copy, then clears read-only on the copy so
                            // that later overwrites or deletes of it are not refused.
                            File.Copy(file.SourcePath, binFolder + "\\" + file.Name, true);
                            bool fileIsReadOnly = ((File.GetAttributes(binFolder + "\\" + file.Name) & 
                                FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
                            if (fileIsReadOnly)
                            {
                                File.SetAttributes(binFolder + "\\" + file.Name,
                                                   File.GetAttributes(binFolder + "\\" + file.Name) &
                                                   (~FileAttributes.ReadOnly));
                            }
                        }
                        catch (IOException exception)
                        {
                            // The first failure shows an error and returns false at once; files
                            // that come later in dictionary order are not processed, and copies
                            // already made remain.
                            IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER messageId = new
                                    IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER(file.Name, 
                                    exception.Message);
                            COMDeviceAdapter.GetInstance(platformCookie).DisplayErrorMessage(messageId);
                            return false;
                        }
                        catch (UnauthorizedAccessException exception)
                        {
                            IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER messageId = new IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER(file.Name,
                                                                                       exception.Message);
                            COMDeviceAdapter.GetInstance(platformCookie).DisplayErrorMessage(messageId);
                            return false;
                        }
                    }
                    // Delete-marked files are removed from BIN_DB, while NotActive files are
                    // skipped entirely; File.Delete does not throw for a file that is already
                    // absent.
                    if (file.ModificationType == ModifyOdxFileFlag.ModifyOdxFileFlagDelete)
                    {
                        try
                        {
                            File.Delete(binFolder + "\\" + file.Name);
                        }
                        catch (IOException exception)
                        {
                            IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER messageId = new IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER(file.Name,
                                                                                       exception.Message);
                            COMDeviceAdapter.GetInstance(platformCookie).DisplayErrorMessage(messageId);
                            return false;
                        }
                        catch (UnauthorizedAccessException exception)
                        {
                            IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER messageId = new IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER(file.Name,
                                                                                       exception.Message);
                            COMDeviceAdapter.GetInstance(platformCookie).DisplayErrorMessage(messageId);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the odx file from the files list, based on a filename.
        /// This method is only usefull for the PropertyGrid of the visualization
        /// </summary>
        public PmECUDiagnostics2DatabaseFile Item4GUI(string name)
        {
            // The argument must be a bare file name; unknown names throw KeyNotFoundException, and
            // Delete-marked files can be returned.
            return this.allFilesDictionary[name.ToLowerInvariant()];
        }

        /// <summary>
        /// Removes odx file(s) which are described by the specified item from this container.
        /// </summary>
        /// <param name="item">Item from type PmECUDiagnostics2DatabaseFile, Index or path to the file.</param>
        public void Remove(object item)
        {
            IsValid();

            using (DiagDeviceExtensionInnerCall call = new DiagDeviceExtensionInnerCall())
            {
                COMDeviceAdapter.GetInstance(platformCookie).CheckDisconnected();

                string name;
                if (item is PmECUDiagnostics2DatabaseFile)
                {
                    PmECUDiagnostics2DatabaseFile file = item as PmECUDiagnostics2DatabaseFile;
                    // A file object that Remove or RemoveAll has already invalidated is rejected
                    // here.
                    if (file.Valid)
                    {
                        name = file.Name;
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                else if (item is string)
                {
                    // A rooted path is reduced to its file name; a relative path such as
                    // "db\x.odx" is used whole and matches only if it equals a key.
                    if (Path.IsPathRooted(item.ToString()))
                    {
                        name = Path.GetFileName(item.ToString());
                    }
                    else
                    {
                        name = item.ToString();
                    }
                }
                else
                {
                    int position;
                    try
                    {
                        // The position refers to the sorted active list; one outside it raises the
                        // list's own exception.
                        position = (int)Convert.ChangeType(item, typeof(int));
                        name = activeFileList[position].Name;
                    }
                    catch (InvalidCastException)
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                }
                name = name.ToLowerInvariant();
                if (this.allFilesDictionary.ContainsKey(name))
                {
                    PmECUDiagnostics2DatabaseFile fileToDelete = this.allFilesDictionary[name];
                    // Removing the same name twice throws, because the first removal marks the
                    // file Delete and invalid.
                    if (!fileToDelete.Valid || fileToDelete.ModificationType == ModifyOdxFileFlag.ModifyOdxFileFlagDelete)
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                    // The file leaves the active list before CheckDatabaseTypeAfterRemove, so the
                    // type check sees only the remaining files.
                    activeFileList.Remove(fileToDelete);
                    fileToDelete.ModificationType = ModifyOdxFileFlag.ModifyOdxFileFlagDelete;
                    this.dirty = true;

                    CheckDatabaseTypeAfterRemove();

                    // Once invalid, this object is rejected by Remove and reported as absent by
                    // Contains until Add revives it.
                    fileToDelete.Valid = false;
                    if (DiagDeviceExtension2Constants.IsOdxFile(fileToDelete.Name, fileToDelete.Extension) ||
                        DiagDeviceExtension2Constants.IsPdxFile(fileToDelete.Name, fileToDelete.Extension))
                    {
                        database.TransformationSuccessful = false;
                    }
                    FireListChangedEvent();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Resets the type to undefined when the active list is empty, or when no remaining file
        /// has the current type's extension prefix. Example: with type pdx, removing the only .pdx
        /// file while a .txt file remains makes the type undefined, so the next file may be .odx.
        /// </summary>
        private void CheckDatabaseTypeAfterRemove()
        {
            if (this.databaseType != ODXDatabaseType.undefined)
            {
                if (activeFileList.Count == 0)
                {
                    this.databaseType = ODXDatabaseType.undefined;
                }
                else
                {
                    if (this.databaseType == ODXDatabaseType.odx &&
                        !IsFileWithExtensionInDatabase(".odx"))
                        this.databaseType = ODXDatabaseType.undefined;
                    if (this.databaseType == ODXDatabaseType.pdx &&
                        !IsFileWithExtensionInDatabase(".pdx"))
                        this.databaseType = ODXDatabaseType.undefined;
                    if (this.databaseType == ODXDatabaseType.i2s &&
                        !IsFileWithExtensionInDatabase(".i2s"))
                        this.databaseType = ODXDatabaseType.undefined;
                }
            }
        }

        private bool IsFileWithExtensionInDatabase(string extension)
        {
            bool result = false;
            foreach (PmECUDiagnostics2DatabaseFile file in activeFileList)
            {
                // Compares extension prefixes case-insensitively, so ".ODX-D" matches ".odx".
                if (file.Extension.ToLowerInvariant().StartsWith(extension.ToLowerInvariant()))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Removes the specified file from this container.
        /// </summary>
        /// <param name="file">The file parameter will be the file to delete from the collection.</param>
        public void Remove4GUI(PmECUDiagnostics2DatabaseFile file)
        {
            // Files not relevant to the variable description are removed directly. Relevant ones
            // are removed only when the wizard helper agrees; otherwise nothing happens and no
            // exception is thrown.
            if (DiagDeviceExtension2Constants.IsVarDescRelevantFile(file.Extension) == false ||
                wizarPagesHelper.changeValueAlthoughVarDescReloadMayBeNeeded() == true)
            {
                Remove(file);
            }
        }

        /// <summary>
        /// Removes all file instances which are at the moment in this container 
        /// </summary>
        public void RemoveAll()
        {
            IsValid();
            using (DiagDeviceExtensionInnerCall call = new DiagDeviceExtensionInnerCall())
            {
                COMDeviceAdapter.GetInstance(platformCookie).CheckDisconnected();
                this.FireListChangedEvents = false;

                // Every valid entry is marked Delete and invalidated but kept in the dictionary,
                // so UpdateBinaryFolder can delete it from BIN_DB. Already-invalid entries stay as
                // they are, and dirty is set only if at least one entry was valid.
                foreach (PmECUDiagnostics2DatabaseFile file in this.allFilesDictionary.Values)
                {
                    if (file.Valid)
                    {
                        file.ModificationType = ModifyOdxFileFlag.ModifyOdxFileFlagDelete;
                        file.Valid = false; //invalid, a new collection must started by adding new files
                        this.dirty = true;
                    }
                }
                activeFileList.Clear();
                this.FireListChangedEvents = true;
                // The type reset, the cleared transformation flag and the single event happen even
                // when no file was removed.
                databaseType = ODXDatabaseType.undefined;
                database.TransformationSuccessful = false;
                FireListChangedEvent();
            }
        }

        /// <summary>
        /// Use this method only for internal use
        /// </summary>
        public void SyncItemsAfterWriteToDevice()
        {
            // Runs after the files have been written to the device. Delete-marked entries are
            // dropped and the added names are forgotten, so the dictionary afterwards holds only
            // active files. Each file becomes NotActive, which UpdateBinaryFolder skips until the
            // file changes again.
            this.newFileNames.Clear();
            this.allFilesDictionary.Clear();
            foreach (PmECUDiagnostics2DatabaseFile file in this.activeFileList)
            {
                file.ModificationType = ModifyOdxFileFlag.ModifyOdxFileFlagNotActive;
                this.allFilesDictionary.Add(file.Name.ToLowerInvariant(), file);
            }
            this.dirty = false;
        }

        /// <summary>
        /// Updates the content of this container. Called after the ODX database has been loaded from the device.
        /// </summary>
        /// <param name="fileListFromDevice">A list of all files which are in the database.</param>
        public void UpdateValues(List<PmECUDiagnostics2DatabaseFile> fileListFromDevice)
        {
            this.dirty = false;
            this.newFileNames.Clear();
            // Former objects are reused by name, so references that callers hold stay valid for
            // files the device still lists; their path, date and modification type are taken from
            // the device entry.
            Dictionary<string, PmECUDiagnostics2DatabaseFile> keepListOfFormerFiles = new
                                       Dictionary<string, PmECUDiagnostics2DatabaseFile>();
            foreach (PmECUDiagnostics2DatabaseFile oldFile in this.allFilesDictionary.Values)
            {
                keepListOfFormerFiles.Add(oldFile.Name.ToLowerInvariant(), oldFile);
            }

            this.allFilesDictionary.Clear();
            this.activeFileList.Clear();
            databaseType = ODXDatabaseType.undefined;
            foreach (PmECUDiagnostics2DatabaseFile fileFromDevice in fileListFromDevice)
            {
                PmECUDiagnostics2DatabaseFile fileInList;
                if (keepListOfFormerFiles.ContainsKey(fileFromDevice.Name.ToLowerInvariant()))
                {
                    fileInList = keepListOfFormerFiles[fileFromDevice.Name.ToLowerInvariant()];
                    keepListOfFormerFiles.Remove(fileFromDevice.Name.ToLowerInvariant());
                    fileInList.UpdateValues(fileFromDevice.SourcePath, fileFromDevice.Date);
                    fileInList.ModificationType = fileFromDevice.ModificationType;
                }
                else
                {
                    // A device entry with no former match is adopted as the collection's own
                    // object.
                    fileInList = fileFromDevice;
                }
                fileInList.Valid = true;
                fileInList.SetParentFilesCollection(this);
                this.allFilesDictionary.Add(fileInList.Name.ToLowerInvariant(), fileInList);
                // Delete-marked device entries go into the dictionary only, never into the active
                // list.
                if (fileInList.ModificationType != ModifyOdxFileFlag.ModifyOdxFileFlagDelete)
                {
                    this.activeFileList.Add(fileInList);
                }
                // The type comes from the first recognized extension in device order, counting
                // Delete-marked entries too; duplicate lower-cased names in the device list make
                // Dictionary.Add throw.
                DetermineDatabaseTypeFromFileExtension(fileFromDevice.Extension);
            }
            // Former files the device no longer lists are simply dropped, without changing their
            // Valid flag.
            FireListChangedEvent();
        }
        #endregion

        #region IComparer<PmECUDiagnostics2DatabaseFile> Members

        /// <summary>
        /// Invokes the ListChanged event handler on changes in the collection.
        /// </summary>
        public void FireListChangedEvent()
        {
            if (FireListChangedEvents)
            {
                // The sort runs only when events are enabled, so bulk operations depend on their
                // final call to order the list.
                this.activeFileList.Sort(this);
                if (ListChanged != null)
                {
                    ListChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Compare two PmECUDiagnostics2DatabaseFiles
        /// </summary>
        /// <param name="x">first Database</param>
        /// <param name="y">second Database</param>
        /// <returns>0 if Names are the same, Higher/lower otherwise</returns>
        public int Compare(PmECUDiagnostics2DatabaseFile x, PmECUDiagnostics2DatabaseFile y)
        {
            // Sorts by extension first, then by name, using culture-sensitive comparison; "b.odx"
            // sorts before "a.pdx", and "z.odx" before "a.odx-d", since ".odx" sorts before
            // ".odx-d".
            int extCompare = String.Compare(x.Extension, y.Extension);
            if (extCompare != 0)
            {
                return extCompare;
            }
            return String.Compare(x.Name, y.Name);
        }

        #endregion

        #region IPropertyGridBaseList Implementation

        object IPropertyGridBaseList.Item(int index)
        {
            // Indexes the sorted active list without calling IsValid.
            return activeFileList[index];
        }

        void IProvideAdd.Add()
        {
            // The wizard helper performs the adding; nothing is added here when the device is not
            // configurable for wizard pages.
            if (wizarPagesHelper.CheckDeviceIsConfigurableForWizardPages())
            {
                wizarPagesHelper.addNewDatabaseFiles(this.database);
            }
        }
        void IProvideRemove.Remove(int index)
        {
            // Goes through Remove4GUI, so the wizard confirmation for variable-description files
            // applies to grid removals as well.
            Remove4GUI(this.activeFileList[index]);
        }
        #endregion
    }
}
