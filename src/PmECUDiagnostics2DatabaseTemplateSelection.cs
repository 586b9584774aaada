/*
 * Exposes the ODX templates of one database object to COM automation as a built-in collection, a
 * custom collection and a selected-template view, all three created once in the constructor and
 * kept for the object's lifetime. Each explicit interface property either hands the call to
 * m_STAInvoker when it reports InvokeRequired, or, on the right thread, opens an AutomationFlag
 * scope and forwards to the matching public property. The public properties run a validity check
 * and then work inside a DiagDeviceExtensionInnerCall scope. Setting Valid pushes the same value
 * down to the three children, so they are invalidated and revalidated together with this object.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Int = System.Int32;
    using String = System.String;
    using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
    using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
    using torneTec.Common.ECUDiagnostics.Base;
    using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
    using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
	using torneTec.Common.Automation;

    /// <summary>
    /// Provides access to the ODX templates and the selected ODX template.
    /// </summary>
    /// <remarks>
    /// - A template consists of one or more ODX-files and resrouce files.
    /// - ODX = Open Diagnostic data eXchange
    /// </remarks>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("8B8F2459-B0F2-404D-BC90-CCA22DC528F0")]
    [ComDefaultInterface(typeof(torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplateSelection))]
    public class PmECUDiagnostics2DatabaseTemplateSelection : AECUDiagnostics2Object, torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplateSelection
    {
		/// <summary>
		/// Shared by all three explicit interface properties; it decides whether a call must be
		/// re-dispatched and performs that dispatch.
		/// </summary>
		private readonly STAInvoker m_STAInvoker = new STAInvoker();

		#region IPmECUDiagnostics2DatabaseTemplates Members

		/// <summary>
		/// Access to the built-in, standardized ODX templates. 
		/// </summary>
		torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplates PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplateSelection.BuiltInTemplates
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					// The lambda reads the same explicit interface property, so once m_STAInvoker
					// runs it the call re-enters this getter with InvokeRequired false and takes
					// the else branch.
					STAInvoker.STACallWrapper <PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplates> dlg = new STAInvoker.STACallWrapper<PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplates>(() => ((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplateSelection)this).BuiltInTemplates);
					return m_STAInvoker.Call(dlg);
				}
				else
				{
					using(AutomationFlag flag = new AutomationFlag(true))
					{
						return this.BuiltInTemplates;
					}
				}
			}
		}

		/// <summary>
		/// Access to the imported, custom specific ODX templates. 
		/// </summary>
		torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplates PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplateSelection.CustomTemplates
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper <PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplates> dlg = new STAInvoker.STACallWrapper<PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplates>(() => ((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplateSelection)this).CustomTemplates);
					return m_STAInvoker.Call(dlg);
				}
				else
				{
					using(AutomationFlag flag = new AutomationFlag(true))
					{
						return this.CustomTemplates;
					}
				}
			}
		}

		/// <summary>
		/// Access to the selected ODX template. 
		/// </summary>
		torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplateSelection.SelectedTemplate
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					// A null result from SelectedTemplate, when no template is selected, is passed
					// back unchanged through this dispatch.
					STAInvoker.STACallWrapper <PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate> dlg = new STAInvoker.STACallWrapper<PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate>(() => ((PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplateSelection)this).SelectedTemplate);
					return m_STAInvoker.Call(dlg);
				}
				else
				{
					using(AutomationFlag flag = new AutomationFlag(true))
					{
						return this.SelectedTemplate;
					}
				}
			}
		}

		#endregion

        /// <summary>
        /// Initializes a new instance of the PmECUDiagnostics2DatabaseTemplateSelection class.
        /// </summary>
        /// <param name="database">Connection to the enclosing database object.</param>
        public PmECUDiagnostics2DatabaseTemplateSelection(PmECUDiagnostics2DatabaseBase database)
        {
            // The helper is built from the database's messages handler wrapper, and its
            // OdxTemplates and CustomOdxTemplates lists seed the two collections below.
            OdxTemplatesHelper templateHelper = 
                new OdxTemplatesHelper(database.DiagnosticsMessageHandler.MessagesHandlerWrapper);

            builtInODXTemplates = new PmECUDiagnostics2DatabaseTemplates(templateHelper.OdxTemplates, database);
            customODXTemplates = new PmECUDiagnostics2DatabaseTemplates(templateHelper.CustomOdxTemplates, database);
            // Created even when nothing is selected; the public SelectedTemplate getter hides it
            // by returning null in that case.
            selectedODXTemplate = new PmECUDiagnostics2SelectedDatabaseTemplate(database);

            // In this class the stored database is read only by SelectedTemplate, to test whether
            // a template is selected.
            this.database = database;
        }

        #region Public properties

        /// <summary>
        /// Flag to determine if the current instance is still valid.
        /// </summary>
        [Browsable(false)]
        public new bool Valid
        {
            get
            {
                return base.Valid;
            }
            // Because Valid is declared with new rather than override, this setter runs only when
            // called through this type; a call through an AECUDiagnostics2Object reference reaches
            // the base setter and leaves the children untouched.
            set
            {
                // An unchanged value returns early, so setting false twice updates the children
                // only once.
                if (value == base.Valid)
                {
                    return;
                }

                // The base flag is set first, then each child receives the same value.
                base.Valid = value;

                // All child objects must be devalidated too
                if (builtInODXTemplates != null)
                {
                    // The children can be null only before the constructor has assigned them, and
                    // these checks tolerate a call at that point.
                    builtInODXTemplates.Valid = value;
                }
                if (customODXTemplates != null)
                {
                    customODXTemplates.Valid = value;
                }
                if (selectedODXTemplate != null)
                {
                    selectedODXTemplate.Valid = value;
                }
            }
        }

		/// <summary>
		/// Access to the built-in, standardized ODX templates. 
		/// </summary>
		public torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplates BuiltInTemplates
		{
			get
			{
				// Every public property here except SelectedTemplateInternal runs this validity
				// check before returning its child.
				this.IsValid();

				using (new DiagDeviceExtensionInnerCall())
				{
					return this.builtInODXTemplates;
				}
			}
		}

		/// <summary>
		/// Access to the imported, custom specific ODX templates. 
		/// </summary>
		public torneTec.PlatformManagement.Automation.IPmECUDiagnostics2DatabaseTemplates CustomTemplates
		{
			get
			{
				this.IsValid();

				using (new DiagDeviceExtensionInnerCall())
				{
					return this.customODXTemplates;
				}
			}
		}

		/// <summary>
		/// Access to the selected ODX template. 
		/// </summary>
		public torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate SelectedTemplate
		{
			get
			{
				this.IsValid();

				using (new DiagDeviceExtensionInnerCall())
				{
					// selectedODXTemplate always exists, so this test is the only thing that makes
					// SelectedTemplate null; callers must check for null.
					if (this.database.SelectedOdxTemplate == null)
					{
						return null;
					}

					return (this.selectedODXTemplate);
				}
			}
		}

		/// <summary>
		/// Returns the child with no validity check, no inner-call scope and no selection test, so
		/// the result is non-null even while SelectedTemplate yields null.
		/// </summary>
		public torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedDatabaseTemplate SelectedTemplateInternal
		{
			get
			{
				return this.selectedODXTemplate;
			}
		}


        #endregion

        /// <summary>
        /// The three children are created once and reused; Valid is forwarded to them instead of
        /// replacing them.
        /// </summary>
        private readonly PmECUDiagnostics2DatabaseTemplates builtInODXTemplates;
        private readonly PmECUDiagnostics2DatabaseTemplates customODXTemplates;
        private readonly PmECUDiagnostics2SelectedDatabaseTemplate selectedODXTemplate;
        private readonly PmECUDiagnostics2DatabaseBase database;
    }
}
