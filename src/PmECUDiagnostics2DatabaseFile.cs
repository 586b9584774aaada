namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using Int = System.Int32;
    using String = System.String;
    using System.ComponentModel;
    using torneTec.Common.ECUDiagnostics.Base;
    using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
    using torneTec.Visualization.PropertyGrid;
    using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
	using torneTec.Common.Automation;

    /// <summary>
    /// This class represent an physical ECU diagnostics database file. 
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("B6B1CE82-92A2-4930-87A4-2D023809AA60")]
    [ComDefaultInterface(typeof(torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile))]
    public class PmECUDiagnostics2DatabaseFile : AECUDiagnostics2Object, torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile, ICloneable
    {
		/// <summary>
		/// Automation getters below re-dispatch through this invoker to the STA thread and run
		/// under AutomationFlag; the public properties serve the property grid directly.
		/// </summary>
		private readonly STAInvoker m_STAInvoker = new STAInvoker();

        #region IPmECUDiagnostics2DatabaseFile Members

        /// <summary>
        /// Date and time of the file.
        /// </summary>
        DateTime PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile.Date
        {
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					// Off the STA thread the getter re-enters itself through the invoker; on it,
					// the public property is read.
					STAInvoker.STACallWrapper <System.DateTime> dlg = new STAInvoker.STACallWrapper<System.DateTime>(() => ((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile)this).Date);
					return m_STAInvoker.Call(dlg);
				}
				else
				{
					using(AutomationFlag flag = new AutomationFlag(true))
					{
						return this.Date;
					}
				}
			}
        }

        /// <summary>
        /// The file extension. 
        /// </summary>
        string PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile.Extension
        {
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper <string> dlg = new STAInvoker.STACallWrapper<string>(() => ((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile)this).Extension);
					return m_STAInvoker.Call(dlg);
				}
				else
				{
					using(AutomationFlag flag = new AutomationFlag(true))
					{
						return this.Extension;
					}
				}
			}
        }

        /// <summary>
        /// The filename (without path).
        /// </summary>
        string PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile.Name
        {
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper <string> dlg = new STAInvoker.STACallWrapper<string>(() => ((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile)this).Name);
					return m_STAInvoker.Call(dlg);
				}
				else
				{
					using(AutomationFlag flag = new AutomationFlag(true))
					{
						return this.Name;
					}
				}
			}
        }

        /// <summary>
        /// Path to the ECU diagnostics database file.
        /// </summary>
        string PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile.SourcePath
        {
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper <string> dlg = new STAInvoker.STACallWrapper<string>(() => ((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile)this).SourcePath);
					return m_STAInvoker.Call(dlg);
				}
				else
				{
					using(AutomationFlag flag = new AutomationFlag(true))
					{
						return this.SourcePath;
					}
				}
			}
        }

        #endregion
        
        /// <summary>
        /// Initializes a new instance of the PmECUDiagnostics2DatabaseFile class.
        /// </summary>
        /// <param name="path">Path of the database file.</param>
        /// <param name="fileDate">Date of the database file.</param>
        /// <param name="database">The database.</param>
        public PmECUDiagnostics2DatabaseFile(String path, DateTime fileDate, PmECUDiagnostics2DatabaseBase database)
        {
            this.database = database;

            // UpdateValues is the only place path and date are set. ModificationType starts as
            // satNotSet on every new instance, clones included.
            UpdateValues(path, fileDate);

            ModificationType = ModifyFileFlag.satNotSet;
        }

        #region Public Properties
        
        /// <summary>
        /// Date and time of the file.
        /// </summary>
        [Browsable(false)]
        public DateTime Date
        {
            get
            {
                IsValid();

                return date;
            }
        }

        /// <summary>
        /// Date and time of the database file for the PropertyGrid control.
        /// </summary>
        [Browsable(true)]
        [LocalizableDisplayNameAttribute("ODX_DATABASE_CONTROL_DETAILS_FILEDATE",
            "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources",
			"torneTec.Platform.DiagDevice2Extension")]
        [LocalizableDescriptionAttribute("PROPERTY_DIAG_DATABASE_FILE_FILE_DATE_DESCRIPTION",
            "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources",
			"torneTec.Platform.DiagDevice2Extension")]
        [SortOrder(80)]
        [torneTec.Visualization.HelpIDAttribute(50409476)]
        public String Date4GUI
        {
            get
            {
                // Unlike Date, this reads the field without IsValid.
                return torneTec.Common.ECUDiagnostics.Base.LogicalLinkConfiguration.FileData.CreateStringFromDateTime(date);
            }
        }

        /// <summary>
        /// The file extension for the PropertyGrid control. 
        /// </summary>
        [Browsable(true)]
        [LocalizableDisplayNameAttribute("ODX_DATABASE_CONTROL_DETAILS_FILETYPE",
            "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources",
			"torneTec.Platform.DiagDevice2Extension")]
        [LocalizableDescriptionAttribute("PROPERTY_DIAG_DATABASE_FILE_FILE_EXTENSION_DESCRIPTION",
            "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources",
			"torneTec.Platform.DiagDevice2Extension")]
        [torneTec.Visualization.HelpIDAttribute(50409475)]
        [SortOrder(100)]
        public String Extension
        {
            get
            {
                IsValid();

                // The result includes the dot: "C:\odx\a.pdx" gives ".pdx", and a path without an
                // extension gives an empty string.
                return System.IO.Path.GetExtension(path);
            }
        }
        
        /// <summary>
        /// Whether the file path should be hidden or not.
        /// </summary>
        [Browsable(false)]
        public Boolean HidePath
        {
            get
            {
                // The path is hidden only for a selected template that is not custom; with no
                // template selected it is shown.
                if (database.SelectedOdxTemplate != null && 
                    database.SelectedOdxTemplate.IsCustom == false)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Whether the file should be added or removed from the platform.
        /// </summary>
        [Browsable(false)]
        public ModifyFileFlag ModificationType { get; set; }

        /// <summary>
        /// The filename (without path).
        /// </summary>
        [Browsable(false)]
        public String Name
        {
            get
            {
                IsValid();

                // "C:\odx\a.pdx" gives "a.pdx".
                return System.IO.Path.GetFileName(path);
            }
        }

        /// <summary>
        /// Gets PmECUDiagnostics2DatabaseFile.SourcePathInternal but only if the file is no standard/predefined ODX-template.
        /// </summary>
        [Browsable(true)]
        [LocalizableDisplayNameAttribute("ODX_DATABASE_CONTROL_DETAILS_FILEPATH",
            "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources",
			"torneTec.Platform.DiagDevice2Extension")]
        [LocalizableDescriptionAttribute("PROPERTY_DIAG_DATABASE_FILE_FILE_SOURCE_PATH",
            "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources",
			"torneTec.Platform.DiagDevice2Extension")]
        [SortOrder(60)]
        [torneTec.Visualization.HelpIDAttribute(50409474)]
        public String SourcePath
        {
            get
            {
                IsValid();

                // The visible path is emptied for predefined templates; SourcePathInternal still
                // returns the real path and skips IsValid.
                if (HidePath == true)
                {
                    return string.Empty;
                }

                return SourcePathInternal;
            }
        }

        /// <summary>
        /// Path to the ECU diagnostics database file.
        /// </summary>
        [Browsable(false)]
        public String SourcePathInternal
        {
            get
            {
                return path;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Converts the DatabaseFilePath to string.
        /// </summary>
        /// <returns>The source path (without path) of the file as string.</returns>
        public override String ToString() 
        {
            // Same value as Name but without the IsValid call.
            return System.IO.Path.GetFileName(path);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns>A copy of this object referenced as object.</returns>
        public object Clone()
        {
            // The clone shares the same database reference. ModificationType is copied after
            // construction because the constructor resets it to satNotSet.
            PmECUDiagnostics2DatabaseFile createdFile = new PmECUDiagnostics2DatabaseFile(path, date, database);
            createdFile.ModificationType = ModificationType;

            return createdFile;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Updates the file path and the file date.
        /// </summary>
        /// <param name="newPath">The new path to the database file.</param>
        /// <param name="newDate">The new date of the database file.</param>
        public void UpdateValues(String newPath, DateTime newDate)
        {
            // Stored as given with no checks; Name, Extension and SourcePath derive from this path
            // on every read.
            path = newPath;
            date = newDate;
        }

        #endregion
        
        /// <summary>
        /// Fixed at construction; HidePath reads its template selection on each access.
        /// </summary>
        private readonly PmECUDiagnostics2DatabaseBase database;
        private DateTime date;
        private string path;
    }
}
