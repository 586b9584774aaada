/*
 * Presents the ODX template currently selected in a database object as read-only strings plus a
 * type, and lets automation clear that selection. Each explicit interface member reroutes through
 * m_STAInvoker when it reports InvokeRequired; otherwise it opens an AutomationFlag scope and
 * forwards to the public member of the same name. The public members call IsValid, open a
 * DiagDeviceExtensionInnerCall scope and read database.SelectedOdxTemplate afresh on every access,
 * so they follow whatever the database has selected at that moment. With nothing selected, every
 * string property returns empty, Type reports Builtin and Deselect throws.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand this object and show its properties.
    /// </summary>
    [ComDefaultInterface(typeof(IPmECUDiagnostics2SelectedDatabaseTemplate))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4F689EA6-58CA-4187-90B7-61DDF00A241D")]
    [ComVisible(true)]
    public class PmECUDiagnostics2SelectedDatabaseTemplate : AECUDiagnostics2Object, IPmECUDiagnostics2SelectedDatabaseTemplate
    {
        /// <summary>
        /// The database is the only state the public members read; it is stored without a null
        /// check and dereferenced on every access.
        /// </summary>
        public PmECUDiagnostics2SelectedDatabaseTemplate(PmECUDiagnostics2DatabaseBase database)
        {
            this.database = database;
        }

        #region IPmECUDiagnostics2SelectedDatabaseTemplate Members

        string IPmECUDiagnostics2SelectedDatabaseTemplate.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must equal the compiled name of this explicit getter; otherwise
                    // CreateDelegate throws ArgumentException whenever rerouting is needed. The
                    // same holds for every other accessor below.
                    STAInvoker.STACallWrapper<string> deleg =
                      (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate.get_Description");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return Description;
                    }
                }
            }
        }

        string IPmECUDiagnostics2SelectedDatabaseTemplate.Name
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> deleg =
                      (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate.get_Name");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return Name;
                    }
                }
            }
        }

        string IPmECUDiagnostics2SelectedDatabaseTemplate.OdxVersion
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> deleg =
                      (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate.get_OdxVersion");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return OdxVersion;
                    }
                }
            }
        }

        string IPmECUDiagnostics2SelectedDatabaseTemplate.SourcePath
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> deleg =
                      (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate.get_SourcePath");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return SourcePath;
                    }
                }
            }
        }

        ECUDiagnosticsDatabaseTemplateTypes IPmECUDiagnostics2SelectedDatabaseTemplate.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ECUDiagnosticsDatabaseTemplateTypes> deleg =
                      (STAInvoker.STACallWrapper<ECUDiagnosticsDatabaseTemplateTypes>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<ECUDiagnosticsDatabaseTemplateTypes>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate.get_Type");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return Type;
                    }
                }
            }
        }

        string IPmECUDiagnostics2SelectedDatabaseTemplate.Version
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> deleg =
                      (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate.get_Version");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return Version;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the getters, so the COMException from the public Deselect
        /// applies to interface callers as well.
        /// </summary>
        void IPmECUDiagnostics2SelectedDatabaseTemplate.Deselect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid deleg =
                  (STAInvoker.STACallWrapperVoid)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid), this,
                    "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate.Deselect");

                m_STAInvoker.Call(deleg);
            }
            else
            {
                using (AutomationFlag automationFlag = new AutomationFlag())
                {
                    Deselect();
                }
            }
        }

        #endregion
        public string Description
        {
            get
            {
                // The validity check runs before the database is touched, as in every public
                // member here.
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // With no selection this returns an empty string rather than null; Name,
                    // OdxVersion and Version follow the same rule.
                    if (database.SelectedOdxTemplate == null)
                    {
                        return string.Empty;
                    }

                    return database.SelectedOdxTemplate.Description;
                }
            }
        }

        public string Name
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (database.SelectedOdxTemplate == null)
                    {
                        return string.Empty;
                    }

                    return database.SelectedOdxTemplate.Name;
                }
            }
        }

        public string OdxVersion
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (database.SelectedOdxTemplate == null)
                    {
                        return string.Empty;
                    }

                    return database.SelectedOdxTemplate.OdxVersion;
                }
            }
        }

        public string SourcePath
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // A path is only reported for custom templates. A built-in selection also
                    // yields empty, so an empty result cannot tell "nothing selected" apart from
                    // "built-in selected".
                    if (database.SelectedOdxTemplate == null || database.SelectedOdxTemplate.IsCustom == false)
                    {
                        return string.Empty;
                    }

                    return database.SelectedOdxTemplate.FullPath;
                }
            }
        }

        public ECUDiagnosticsDatabaseTemplateTypes Type
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // This mirrors the SourcePath rule. Both a null selection and a non-custom
                    // template report Builtin, so with nothing selected Type is Builtin while Name
                    // is empty; only IsCustom == true gives Custom.
                    if (database.SelectedOdxTemplate == null || database.SelectedOdxTemplate.IsCustom == false)
                    {
                        return ECUDiagnosticsDatabaseTemplateTypes.Builtin;
                    }

                    return ECUDiagnosticsDatabaseTemplateTypes.Custom;
                }
            }
        }

        public string Version
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (database.SelectedOdxTemplate == null)
                    {
                        return string.Empty;
                    }

                    return database.SelectedOdxTemplate.Version;
                }
            }
        }

        public void Deselect()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // Removal is delegated to the database, which owns the selection; this object
                // holds no copy of it to clear.
                if (database.SelectedOdxTemplate != null)
                {
                    database.RemoveOdxTemplate();
                }
                else
                {
                    // Deselecting with nothing selected is treated as an error and reaches COM
                    // clients as a COMException carrying the resource message.
                    throw new COMException(
                        DiagDeviceExtension2Resources.PmECUDiagnostics2ODXTemplate_Deselect_ODX_template_is_not_selected__No_deselect_possible);
                }
            }
        }
        /// <summary>
        /// Held by reference, so this object is a live view of the database's selection rather than
        /// a snapshot.
        /// </summary>
        private readonly PmECUDiagnostics2DatabaseBase database;
        /// <summary>
        /// One invoker per instance, used by every explicit interface member.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
    }
}
