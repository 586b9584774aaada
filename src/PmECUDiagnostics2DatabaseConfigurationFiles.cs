using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.Visualization;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Diagnostic database configuration files
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2DatabaseConfigurationFiles))]
    [ClassInterface(ClassInterfaceType.None)]
    [SortableView(true)]
    [LocalizableDisplayName(nameof(DiagDeviceExtension2Resources.PROPERTY_DIAG_DATABASE_FILES_DISPLAY_NAME), "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
    [HelpID(50409484)] 
    [Guid("9403F0B4-F0D6-47A7-8489-1134A16BA703")]
    public class PmECUDiagnostics2DatabaseConfigurationFiles : AECUDiagnostics2Object,
                                                               IPmECUDiagnostics2DatabaseConfigurationFiles,
                                                               IPropertyGridBaseList, INeedsDeviceConfigurableCheck
    {
        private readonly PmECUDiagnostics2DatabaseFilesInternal databaseFiles;
        private readonly torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.IDeviceConfigurable deviceConfigurable;
        private STAInvoker m_STAInvoker = new STAInvoker();
        #region Constructor

        #region public

        /// <summary>
        /// Constructor for the <see cref="PmECUDiagnostics2DatabaseConfigurationFiles"/> class
        /// </summary>
        /// <param name="databaseFiles">Database files object of the device object</param>
        /// <param name="deviceStateAccess">DiagCom access for checking state of the device object</param>
        /// <param name="wizardPagesHelper">Wizard pages for diagnostic communication</param>
        public PmECUDiagnostics2DatabaseConfigurationFiles(PmECUDiagnostics2DatabaseFilesInternal databaseFiles, DiagnosticsWizardPagesHelper wizardPagesHelper, IDeviceStateAccess deviceStateAccess)
        {
            // The check interface is assigned before IsValid runs, so DeviceConfigurableCheck
            // already returns it during that call. The wizard pages helper is not stored.
            deviceConfigurable = deviceStateAccess;
            IsValid();
            // The wrapped files object is assigned inside an inner-call scope, the same way every
            // later access to it is wrapped.
            using (new DiagDeviceExtensionInnerCall())
            {
                this.databaseFiles = databaseFiles;
            }
        }

        #endregion public

        #endregion Constructor
        #region Properties
        #region public

        /// <summary>
        /// Number of <see cref="PmECUDiagnostics2DatabaseFile"/> files.
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            get
            {
                // Every public member that reads the wrapped files follows the same order: IsValid
                // first, then the access inside an inner-call scope.
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return databaseFiles.Count;
                }
            }
        }
        #endregion public
        /// <summary>
        /// Interface for device configurable check
        /// </summary>
        [Browsable(false)]
        public torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.IDeviceConfigurable DeviceConfigurableCheck
        {
            get
            {
                return deviceConfigurable;
            }
        }
        /// <summary>
        /// Determines, whether it is possible to add another
        /// <see cref="PmECUDiagnostics2DatabaseFile"/> object
        /// onto the collection. Must be always false.
        /// </summary>
        [Browsable(false)]
        public bool IsAddPossible
        {
            get
            {
                // Entries come from the device's database configuration, so the list never offers
                // adding through the grid.
                return false;
            }
        }

        /// <summary>
        /// Determines, whether it is possible to remove a
        /// <see cref="PmECUDiagnostics2DatabaseFile"/> object
        /// from the collection. Must be always false.
        /// </summary>
        [Browsable(false)]
        public bool IsRemovePossible
        {
            get
            {
                // For the same reason, removal is never offered. Both flags stay constant.
                return false;
            }
        }

        /// <summary>
        /// List item type
        /// </summary>
        [Browsable(false)]
        public System.Type ListItemType
        {
            get
            {
                // Tells the property grid list which element type to show for each entry.
                return typeof(PmECUDiagnostics2DatabaseFile);
            }
        }

        #endregion Properties
        #region Methods

        #region public

        /// <summary>
        /// Determines, whether a specific <see cref="PmECUDiagnostics2DatabaseFile"/>
        /// object is in the collection.
        /// </summary>
        /// <param name="obj"><see cref="PmECUDiagnostics2DatabaseFile"/> object</param>
        /// <returns>Result, whether the object is in the collection</returns>
        public bool Contains(object obj)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return databaseFiles.Contains(obj);
            }
        }

        /// <summary>
        /// Determines, whether a specific <see cref="PmECUDiagnostics2DatabaseFile"/> in the collection.
        /// </summary>
        /// <returns><see cref="PmECUDiagnostics2DatabaseFile"/> object</returns>
        public IEnumerator GetEnumerator()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The inner-call scope covers only creating the enumerator. It is disposed before
                // the caller starts iterating.
                return databaseFiles.GetEnumerator();
            }
           
        }

        /// <summary>
        /// Determines, whether a specific <see cref="PmECUDiagnostics2DatabaseFile"/>/>
        /// in the collection.
        /// </summary>
        /// <remarks>For automation languages like Python or Matlab that
        /// does not support automatic properties to interface repeatedly callable methods,
        /// the collection object offers this method to get the
        /// <see cref="PmECUDiagnostics2DatabaseFile"/> object named 'Item'.
        /// The collection itself is zero based, like also arrays in automation languages
        /// (e.g. Python or Matlab). The same result can also achieved,
        /// with the collections own automatic property 'Items'.</remarks>
        /// <param name="index">Zero-based index of the
        /// <see cref="PmECUDiagnostics2DatabaseFile"/> object
        /// or the <see cref="PmECUDiagnostics2DatabaseFile"/> short name </param>
        /// <returns><see cref="PmECUDiagnostics2DatabaseFile"/> object.</returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public PmECUDiagnostics2DatabaseFile Item(object index)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // Strings are looked up as short names. Any other value is converted to an int
                // position. For example, a scripting float 1.0 becomes 1, and 2.5 becomes 2
                // because Convert rounds half to even.
                if (index is string)
                {
                    return databaseFiles.Item(index.ToString());
                }
                else
                {
                    int indexAsInt;
                    try
                    {
                        // ChangeType throws InvalidCastException for null and for values that are
                        // not IConvertible. Both become ArgumentOutOfRangeException below.
                        // Overflow and format errors, such as a long of 3000000000 or a
                        // non-numeric string-like value, are not caught here and propagate as they
                        // are.
                        indexAsInt = (int)Convert.ChangeType(index, typeof(int));
                    }
                    catch (InvalidCastException)
                    {
                        // The resource message is used instead of the cast exception so scripting
                        // callers get a single error type for unusable indexes.
                        throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_ITEM_METHOD_ARGUMENT);
                    }
                    return databaseFiles.Item(indexAsInt);
                }
            }
            
        }
        /// <summary>
        /// Determines, whether a specific <see cref="PmECUDiagnostics2DatabaseFile"/>/>
        /// in the collection.
        /// </summary>
        /// <param name="index">Zero-based index of the
        /// <see cref="PmECUDiagnostics2DatabaseFile"/> object
        /// </param>
        /// <returns><see cref="PmECUDiagnostics2DatabaseFile"/> object.</returns>
        public object Item(int index)
        {
            return databaseFiles.Item(index);
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Returns the localized collection name in place of the type name wherever the object
            // is shown as text.
            return DiagDeviceExtension2Resources.PROPERTY_DIAG_DATABASE_FILES_DISPLAY_NAME;
        }

        #endregion public

        #endregion Methods
        #region Interface implementation
        #region IPmECUDiagnostics2DatabaseConfigurationFiles
        #region public

        int IPmECUDiagnostics2DatabaseConfigurationFiles.Count
        {
            get
            {
                // Calls from another thread are queued through the invoker and re-enter this
                // member on the invoker's thread. There InvokeRequired is false and the else
                // branch runs.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call(() => ((IPmECUDiagnostics2DatabaseConfigurationFiles)this).Count);
                }
                else
                {
                    // Inside the AutomationFlag scope, the public Count still runs IsValid and its
                    // own inner-call scope.
                    using (new AutomationFlag(true))
                        return Count;
                }
            }
        }

        bool IPmECUDiagnostics2DatabaseConfigurationFiles.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2DatabaseConfigurationFiles)this).Contains(Item));
            }
            else
            {
                using (new AutomationFlag(true))
                    return Contains(Item);
            }
        }

        IEnumerator IPmECUDiagnostics2DatabaseConfigurationFiles.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2DatabaseConfigurationFiles)this).GetEnumerator());
            }
            else
            {
                using (new AutomationFlag(true))
                    return GetEnumerator();
            }
        }

        /// <summary>
        /// Index is typed object, so Item(object) is chosen over Item(int). This keeps the
        /// short-name lookup and the conversion error mapping.
        /// </summary>
        IPmECUDiagnostics2DatabaseFile IPmECUDiagnostics2DatabaseConfigurationFiles.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                return m_STAInvoker.Call(() => ((IPmECUDiagnostics2DatabaseConfigurationFiles)this).Item(Index));
            }
            else
            {
                using (new AutomationFlag(true))
                    return Item(Index);
            }
        }
        #endregion public
        #endregion IPmECUDiagnostics2DatabaseConfigurationFiles
        #endregion Interface Implementation
    }
}
