namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.ECUDiagnostics.Base;
    using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
    using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
    using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
	using torneTec.Common.Automation;

    /// <summary>
    /// ECU Diagnostics - database files collection
    /// </summary>
    [ComVisible(true)]    
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("1976E18C-F153-4DE2-B017-94151E159F08")]
    [ComDefaultInterface(typeof(torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles))]
    public class PmECUDiagnostics2DatabaseFiles : AECUDiagnostics2Object, torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles, ObjectAccess.INeedsDeviceConfigurableCheck
    {
        /// <summary>
        /// Initializes a new instance of the PmECUDiagnostics2DatabaseFiles class.
        /// </summary>
        /// <param name="databaseFilesBase">Internal interface - collection of database files</param>
        /// <param name="database">Enclosing database object</param>
        /// <param name="deviceState">Access to device state</param>
        public PmECUDiagnostics2DatabaseFiles(PmECUDiagnostics2DatabaseFilesInternal databaseFilesBase, PmECUDiagnostics2DatabaseBase database, IDeviceStateAccess deviceState)
        {
            // All three references are stored without checks, so a null argument fails only on
            // first use.
            this.databaseFilesBase = databaseFilesBase;
            this.deviceState = deviceState;
            this.database = database;
        }

		/// <summary>
		/// One invoker is shared by all automation members of this instance to route calls onto the
		/// required thread.
		/// </summary>
		private readonly STAInvoker m_STAInvoker = new STAInvoker();

        #region IPmECUDiagnostics2DatabaseFiles Members

        /// <summary>
        /// The number of elements in the collection.
        /// </summary>
        int PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles.Count
        {
			get
			{
				// When marshalling is needed, this same interface member is invoked again through
				// the invoker. The work therefore always runs in the else branch with the
				// automation flag set.
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper <int> dlg = new STAInvoker.STACallWrapper<int>(() => ((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles)this).Count);
					return m_STAInvoker.Call(dlg);
				}
				else
				{
					// The using block releases the automation flag even when the public member
					// throws.
					using(AutomationFlag flag = new AutomationFlag(true))
					{
						return this.Count;
					}
				}
			}
        }

        /// <summary>
        /// Adds a database file to the collection.
        /// </summary>
        /// <param name="SourcePath"> The path of the source-file. </param>
        /// <returns> The new database file. </returns>
        PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles.Add(string SourcePath)
        {
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper <PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile, string> dlg = new STAInvoker.STACallWrapper<PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile, string>(((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles)this).Add);
				return m_STAInvoker.Call(dlg, SourcePath);
			}
			else
			{
				using(AutomationFlag flag = new AutomationFlag(true))
				{
					// Configuration is blocked for the whole AppDomain by storing a two-element
					// array under this key: a bool and an error text. Only a false bool paired
					// with a string text throws. A missing entry, another array shape or a null
					// text lets the change proceed.
					object[] confAllowedData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
					if ((confAllowedData != null) && (confAllowedData.Length == 2) && (confAllowedData[0] is bool) && (((bool)confAllowedData[0]) == false))
					{
						string errorText = confAllowedData[1] as string;
						if (errorText != null)
						{
							throw new System.InvalidOperationException(errorText);
						}
					}
					return this.Add(SourcePath);
				}
			}
        }

        /// <summary>
        /// Adds all ODX-main files in the given directory to the database file collection.
        /// Only files with the extension "*.odx" are considered as ODX-main files.
        /// </summary>
        /// <param name="DirectoryPath">The path to the root directory.</param>
        void PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles.AddFilesFromDirectory(string DirectoryPath)
        {
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapperVoid <string> dlg = new STAInvoker.STACallWrapperVoid<string>(((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles)this).AddFilesFromDirectory);
				m_STAInvoker.Call(dlg, DirectoryPath);
			}
			else
			{
				using(AutomationFlag flag = new AutomationFlag(true))
				{
					// This is the same configuration gate as in Add. Count, Contains, Item and
					// GetEnumerator skip it because they do not change the collection.
					object[] confAllowedData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
					if ((confAllowedData != null) && (confAllowedData.Length == 2) && (confAllowedData[0] is bool) && (((bool)confAllowedData[0]) == false))
					{
						string errorText = confAllowedData[1] as string;
						if (errorText != null)
						{
							throw new System.InvalidOperationException(errorText);
						}
					}
					this.AddFilesFromDirectory(DirectoryPath);
				}
                
			}
        }

        /// <summary>
        /// Determines wether a source-file is contained in the collection.
        /// </summary>
        /// <param name="Item">The path to the database source-file.</param>
        /// <returns>
        /// true, if the file exists in the collection; otherwise, false.
        /// </returns>
        bool PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles.Contains(object Item)
        {
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper <bool, object> dlg = new STAInvoker.STACallWrapper<bool, object>(((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles)this).Contains);
				return m_STAInvoker.Call(dlg, Item);
			}
			else
			{
				using(AutomationFlag flag = new AutomationFlag(true))
				{
					return this.Contains(Item);
				}
			}



        }

        /// <summary>
        /// Gets an IEnumerator of the file collection.
        /// </summary>
        /// <returns>An IEnumerator of the collection.</returns>
        /// <remarks>
        /// This method is required to redirect enumeration calls to the internal collection of this object.
        /// It allows foreach statements to be used with this object when it's referenced
        /// as a COM component (Automation).
        /// </remarks>
        IEnumerator PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles.GetEnumerator()
        {
			if (m_STAInvoker.InvokeRequired)
			{
				// The enumerator is returned after the flag scope ends, so enumeration itself runs
				// without the automation flag.
				STAInvoker.STACallWrapper <IEnumerator> dlg = new STAInvoker.STACallWrapper<IEnumerator>(((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles)this).GetEnumerator);
				return m_STAInvoker.Call(dlg);
			}
			else
			{
				using(AutomationFlag flag = new AutomationFlag(true))
				{
					return this.GetEnumerator();
				}
			}
        }

        /// <summary>
        /// Get a database file by index or by source path.
        /// </summary>
        /// <param name="Index">Index or path of the source file.</param>
        /// <returns>The database file.</returns>
        PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles.Item(object Index)
        {
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper <PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile, object> dlg = new STAInvoker.STACallWrapper<PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile, object>(((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles)this).Item);
				return m_STAInvoker.Call(dlg, Index);
			}
			else
			{
				using(AutomationFlag flag = new AutomationFlag(true))
				{
					return this.Item(Index);
				}
			}
        }

        /// <summary>
        /// Removes a database-file.
        /// </summary>
        /// <param name="Item">The path to the database-file or the object representing the file.</param>
        void PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles.Remove(object Item)
        {
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapperVoid <object> dlg = new STAInvoker.STACallWrapperVoid<object>(((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles)this).Remove);
				m_STAInvoker.Call(dlg, Item);
			}
			else
			{
				using(AutomationFlag flag = new AutomationFlag(true))
				{
					object[] confAllowedData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
					if ((confAllowedData != null) && (confAllowedData.Length == 2) && (confAllowedData[0] is bool) && (((bool)confAllowedData[0]) == false))
					{
						string errorText = confAllowedData[1] as string;
						if (errorText != null)
						{
							throw new System.InvalidOperationException(errorText);
						}
					}
					this.Remove(Item);
				}
			}
        }

        /// <summary>
        /// Removes all database files of the collection.
        /// </summary>
        void PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles.RemoveAll()
        {
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapperVoid dlg = new STAInvoker.STACallWrapperVoid(((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFiles)this).RemoveAll);
				m_STAInvoker.Call(dlg);
			}
			else
			{
				using(AutomationFlag flag = new AutomationFlag(true))
				{
					object[] confAllowedData = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
					if ((confAllowedData != null) && (confAllowedData.Length == 2) && (confAllowedData[0] is bool) && (((bool)confAllowedData[0]) == false))
					{
						string errorText = confAllowedData[1] as string;
						if (errorText != null)
						{
							throw new System.InvalidOperationException(errorText);
						}
					}
					this.RemoveAll();
				}
			}
        }

        #endregion

        #region Public Properties

		/// <summary>
		/// The number of elements in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				this.IsValid();

				using (new DiagDeviceExtensionInnerCall())
				{
					return this.databaseFilesBase.Count;
				}
			}
		}

        /// <summary>
        /// Exposes the device state object for the configurable check of
        /// INeedsDeviceConfigurableCheck.
        /// </summary>
        public IDeviceConfigurable DeviceConfigurableCheck
        {
            get
            {
                return this.deviceState;
            }
        }

        /// <summary>
        /// Flag to determine if the current instance is still valid.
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

                // All child objects must be devalidated too,
                // because they exist only once during the whole lifetime of a PmECUDiagnostics2DatabaseBase object.
                // They cannot be freshly created when the parent object is valid again.
                foreach (object item in this.databaseFilesBase)
                {
                    ((PmECUDiagnostics2DatabaseFile)item).Valid = value;
                }
            }
        }

        #endregion

        #region Public Methods

		/// <summary>
		/// Adds a database file to the collection.
		/// </summary>
		/// <param name="sourcePath">The path of the source-file.</param>
		/// <returns>Automation-object for the new entry.</returns>
		public PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile Add(string sourcePath)
		{
			this.IsValid();

			using (new DiagDeviceExtensionInnerCall())
			{
				// Device state is checked first, so a connected device or busy primitives are
				// reported before the template error.
				this.deviceState.CheckDisconnectedAndPrimitivesIdle();

                // Add, Remove and RemoveAll refuse to run while an ODX template is selected.
                if (this.database.SelectedOdxTemplate != null)
                {
                    throw new System.Runtime.InteropServices.COMException(DiagDeviceExtension2Resources.PmECUDiagnostics2DatabaseFilesBase_Add_Add_not_possible_if_an_ODX_template_is_selected__Deselect_the_ODX_template_before_add_a_file);
                }

				return this.databaseFilesBase.Add(sourcePath);
			}
		}

		/// <summary>
		/// Adds all ODX-main files in the given directory to the database file collection.
		/// Only files with the extension "*.odx" are considered as ODX-main files.
		/// </summary>
		/// <param name="directoryPath">The path to the root directory.</param>
		public void AddFilesFromDirectory(string directoryPath)
		{
			this.IsValid();

			using (new DiagDeviceExtensionInnerCall())
			{
				this.deviceState.CheckDisconnectedAndPrimitivesIdle();

				this.databaseFilesBase.AddFilesFromDirectory(directoryPath);
			}
		}

		/// <summary>
		/// Determines wether a source-file is contained in the collection.
		/// </summary>
		/// <param name="item">The path to the database source-file.</param>
		/// <returns>
		/// true, if the file exists in the collection; otherwise, false.
		/// </returns>
		public bool Contains(object item)
		{
			this.IsValid();

			using (new DiagDeviceExtensionInnerCall())
			{
				return this.databaseFilesBase.Contains(item);
			}
		}

		/// <summary>
		/// Gets an IEnumerator of the file collection.
		/// </summary>
		/// <returns>An IEnumerator of the collection.</returns>
		/// <remarks>
		/// This method is required to redirect enumeration calls to the internal collection of this object.
		/// It allows foreach statements to be used with this object when it's referenced
		/// as a COM component (Automation).
		/// </remarks>
		public IEnumerator GetEnumerator()
		{
			this.IsValid();

			using (new DiagDeviceExtensionInnerCall())
			{
				return this.databaseFilesBase.GetEnumerator();
			}
		}

		/// <summary>
		/// Get a database file by index or by source path.
		/// </summary>
		/// <param name="index">Index or path of the source file.</param>
		/// <returns>The database file.</returns>
		public PlatformManagement.Automation.IPmECUDiagnostics2DatabaseFile Item(object index)
		{
			this.IsValid();

			using (new DiagDeviceExtensionInnerCall())
			{
				// A string index is taken as a path or file name. Any other value is converted to
				// an int position, so 2.5 becomes 2 and 3.5 becomes 4 (rounding half to even).
				if (index is string)
				{
					return this.databaseFilesBase.Item(index.ToString());
				}

				int pos;
				try
				{
					// Null or a non-convertible object raises InvalidCastException and is reported
					// as ArgumentOutOfRangeException. Other failures, such as OverflowException
					// for a too-large long, are not caught.
					pos = (int)Convert.ChangeType(index, typeof(int));
				}
				catch (InvalidCastException)
				{
					throw new System.ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_ITEM_METHOD_ARGUMENT);
				}

				return this.databaseFilesBase.Item(pos);
			}
		}

		/// <summary>
		/// Removes a database-file.
		/// </summary>
		/// <param name="item">The path to the database-file or the object representing the file.</param>
		public void Remove(object item)
		{
			this.IsValid();

			using (new DiagDeviceExtensionInnerCall())
			{
				this.deviceState.CheckDisconnectedAndPrimitivesIdle();
                
                if (this.database.SelectedOdxTemplate != null)
                {
                    throw new System.Runtime.InteropServices.COMException(DiagDeviceExtension2Resources.PmECUDiagnostics2DatabaseFilesBase_Remove_Remove_not_possible_if_an_ODX_template_is_selected__Deselect_the_ODX_template_before_remove_a_file);
                }

				this.databaseFilesBase.Remove(item);
			}
		}

		/// <summary>
		/// Removes all database files of the collection.
		/// </summary>
		public void RemoveAll()
		{
			this.IsValid();

			using (new DiagDeviceExtensionInnerCall())
			{
				this.deviceState.CheckDisconnectedAndPrimitivesIdle();

                if (this.database.SelectedOdxTemplate != null)
                {
                    throw new System.Runtime.InteropServices.COMException(DiagDeviceExtension2Resources.PmECUDiagnostics2DatabaseFilesBase_RemoveAll_Remove_all_files_not_possible_if_an_ODX_template_is_selected__Deselect_the_ODX_template_before_remove_all_files);
                }

				this.databaseFilesBase.RemoveAll();
			}
		}

        #endregion

        private readonly PmECUDiagnostics2DatabaseBase database;
        private readonly PmECUDiagnostics2DatabaseFilesInternal databaseFilesBase;
        private readonly IDeviceStateAccess deviceState;
    }
}
