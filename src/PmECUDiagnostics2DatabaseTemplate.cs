/*
 * Exposes one ODX template, wrapped from an IOdxTemplateInernal, to COM automation clients, paired
 * with the database object that records which template is selected. Each public getter and Select
 * first calls IsValid and then does its work inside a DiagDeviceExtensionInnerCall scope. Name,
 * versions, description and path are read straight from the wrapped template. Selection state is
 * not kept here: IsSelected and Select both go through the database. The explicit
 * IPmECUDiagnostics2DatabaseTemplate members are the COM entry points; each either hands the call
 * to m_STAInvoker when InvokeRequired is true, or runs the matching public member inside an
 * AutomationFlag(true) scope.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2;

/// <summary>
/// Class for handling ODX templates.
/// </summary>
[ComVisible(true)]
[Guid("163159B4-976D-4EF6-A063-839F0B13293B")]
[ClassInterface(ClassInterfaceType.None)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComDefaultInterface(typeof(IPmECUDiagnostics2DatabaseTemplate))]
public class PmECUDiagnostics2DatabaseTemplate : AECUDiagnostics2Object, IPmECUDiagnostics2DatabaseTemplate
{
    #region Private

    /// <summary>
    /// Holds the selection state. The collection class passes one database object to every template
    /// it builds, so selecting one template changes what IsSelected reports for the others.
    /// </summary>
    private readonly PmECUDiagnostics2DatabaseBase database;
    /// <summary>
    /// The wrapped template. IsSelected and Select cast it to OdxTemplate, so any other
    /// implementation of IOdxTemplateInernal makes those two members throw InvalidCastException.
    /// </summary>
    private readonly IOdxTemplateInernal odxTemplate;

    /// <summary>
    /// Each instance has its own invoker, and every explicit interface member checks it to decide
    /// whether the call is routed through it.
    /// </summary>
    private readonly STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// Constructor.
    /// </summary>
    public PmECUDiagnostics2DatabaseTemplate(IOdxTemplateInernal odxTemplate, PmECUDiagnostics2DatabaseBase database)
    {
        // Neither argument is checked here; a null only shows up when a member later dereferences
        // it.
        this.odxTemplate = odxTemplate;
        this.database = database;
    }

    #endregion

    #region Public
    ///<summary>
    /// Get the description for ODX template.
    ///</summary>
    public String Description
    {
        get
        {
            // Every getter starts with IsValid before it touches the wrapped template, and reads
            // the value inside a DiagDeviceExtensionInnerCall scope that is disposed on return.
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return this.odxTemplate.Description;
            }
        }
    }

    /// <summary>
    /// Is this odxTemplate currently the selected template that will be used for the next assemble.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // With no selected template the answer is false and no comparison is made;
                // otherwise IsEqual on the database's selection decides.
                if (this.database.SelectedOdxTemplate == null)
                {
                    return false;
                }
                else
                {
                    return this.database.SelectedOdxTemplate.IsEqual((OdxTemplate)this.odxTemplate);
                }
            }
        }
    }

    /// <summary>
    /// Get the name of the ODX template.
    /// </summary>
    public String Name
    {
        get
        {
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return this.odxTemplate.Name;
            }
        }
    }

    /// <summary>
    /// Internal access to templates integrated into the system.
    /// </summary>
    public IOdxTemplateInernal OdxTemplateInternal
    {
        get
        {
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return this.odxTemplate;
            }
        }
    }

    /// <summary>
    /// Get the ODX template version.
    /// </summary>
    public String OdxVersion
    {
        get
        {
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return this.odxTemplate.OdxVersion;
            }
        }
    }

    ///<summary>
    /// Get the path to this ODX template.
    ///</summary>
    public String SourcePath
    {
        get
        {
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // Only custom templates report a path, their FullPath; every other template yields
                // an empty string.
                if (this.odxTemplate.IsCustom)
                {
                    return this.odxTemplate.FullPath;
                }

                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Get the ODX template version.
    /// </summary>
    public String Version
    {
        get
        {
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return this.odxTemplate.Version;
            }
        }
    }

    /// <summary>
    /// Select this ODX template for later assemble.
    /// </summary>
    public IPmECUDiagnostics2SelectedDatabaseTemplate Select()
    {
        this.IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
            // Selecting is refused with a COMException when the database already holds files and
            // no template is selected yet. With no files, or with a template already selected, the
            // call goes ahead, so one template can replace another. For example, 2 files and no
            // selection throws, while 2 files with an existing selection replaces it.
            if ((this.database.DatabaseFiles.Count > 0) && (this.database.SelectedOdxTemplate == null))
            {
                throw new COMException(DiagDeviceExtension2Resources.PmECUDiagnostics2ODXTemplate_Select_Select_ODX_template_only_possible_if_no_database_files_selected__Remove_all_ODX_files_from_project);
            }

            this.database.SelectOdxTemplate((OdxTemplate)this.odxTemplate);
            // This is read after SelectOdxTemplate, so the returned object comes from the state
            // that call leaves behind.
            return this.database.SelectedOdxTemplateToolAutomation;
        }
    }
    
    /// <summary>
    /// COM entry point. When m_STAInvoker.InvokeRequired is true, the same explicit member is
    /// wrapped in a delegate and passed to m_STAInvoker.Call, whose result is returned. Otherwise
    /// the public Description runs inside an AutomationFlag(true) scope. The explicit members below
    /// follow the same pattern.
    /// </summary>
    string IPmECUDiagnostics2DatabaseTemplate.Description
    {
        get
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<String> method = (() => ((IPmECUDiagnostics2DatabaseTemplate)this).Description);
                return this.m_STAInvoker.Call(method);
            }

            using (new AutomationFlag(true))
            {
                return this.Description;
            }
        }
    }

    /// <summary>
    /// Same routing as Description, ending in the public IsSelected.
    /// </summary>
    bool IPmECUDiagnostics2DatabaseTemplate.IsSelected
    {
        get
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> method = (() => ((IPmECUDiagnostics2DatabaseTemplate)this).IsSelected);
                return this.m_STAInvoker.Call(method);
            }

            using (new AutomationFlag(true))
            {
                return this.IsSelected;
            }
        }
    }
    
    string IPmECUDiagnostics2DatabaseTemplate.Name
    {
        get
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<String> method = (() => ((IPmECUDiagnostics2DatabaseTemplate)this).Name);
                return this.m_STAInvoker.Call(method);
            }

            using (new AutomationFlag(true))
            {
                return this.Name;
            }
        }
    }
    
    string IPmECUDiagnostics2DatabaseTemplate.OdxVersion
    {
        get
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<String> method = (() => ((IPmECUDiagnostics2DatabaseTemplate)this).OdxVersion);
                return this.m_STAInvoker.Call(method);
            }

            using (new AutomationFlag(true))
            {
                return this.OdxVersion;
            }
        }
    }
    
    string IPmECUDiagnostics2DatabaseTemplate.SourcePath
    {
        get
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<String> method = (() => ((IPmECUDiagnostics2DatabaseTemplate)this).SourcePath);
                return this.m_STAInvoker.Call(method);
            }

            using (new AutomationFlag(true))
            {
                return this.SourcePath;
            }
        }
    }
    
    string IPmECUDiagnostics2DatabaseTemplate.Version
    {
        get
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<String> method = (() => ((IPmECUDiagnostics2DatabaseTemplate)this).Version);
                return this.m_STAInvoker.Call(method);
            }

            using (new AutomationFlag(true))
            {
                return this.Version;
            }
        }
    }
    
    /// <summary>
    /// Routed like the getters above, so the selection is made either through m_STAInvoker.Call or
    /// directly under AutomationFlag(true).
    /// </summary>
    IPmECUDiagnostics2SelectedDatabaseTemplate IPmECUDiagnostics2DatabaseTemplate.Select()
    {
        if (this.m_STAInvoker.InvokeRequired)
        {
            STAInvoker.STACallWrapper<IPmECUDiagnostics2SelectedDatabaseTemplate> method = (() => ((IPmECUDiagnostics2DatabaseTemplate)this).Select());
            return this.m_STAInvoker.Call(method);
        }

        using (new AutomationFlag(true))
        {
            return this.Select();
        }
    }
    #endregion
}
