/*
 * Wraps one selectable fault-clear-all service item so COM automation clients can read its names
 * and selection state and select it. Each explicit interface member first checks
 * m_STAInvoker.InvokeRequired. If it is set, the member packs a lambda that calls the same
 * interface member again and hands it to m_STAInvoker.Call. Otherwise it reads the matching public
 * member inside an AutomationFlag(true) scope. Each public getter and Select call IsValid and then
 * reach the AParametrizedService base inside a DiagDeviceExtensionInnerCall scope, so an
 * automation read passes through both scopes before it reaches the base value.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    using torneTec.Common.Automation;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
    using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    [Guid("BC809534-1AE7-41C6-8DE9-AD67DF67BB0D"), TypeConverter(typeof(ExpandableObjectConverter)), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2FaultclearAll)), ComVisible(true)]
    public class PmECUDiagnostics2FaultclearAll : AParametrizedService, IPmECUDiagnostics2FaultclearAll
    {
        /// <summary>
        /// One invoker per instance; every explicit interface member asks it whether to run the
        /// call directly or hand it over through Call.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        string IPmECUDiagnostics2FaultclearAll.Description
        {
            get
            {
                // When InvokeRequired is true, the getter does not read the value itself; it
                // returns whatever m_STAInvoker.Call yields from running the lambda.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda casts this to the interface, so it re-enters this explicit
                    // implementation rather than the public property, and that second pass checks
                    // InvokeRequired again before reading.
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2FaultclearAll)this).Description);
                    return m_STAInvoker.Call < string>(d);
                }
                // On the direct path, the AutomationFlag object stays alive until the public
                // getter has returned, and the using block disposes it even if that getter throws.
                using (new AutomationFlag(true))
                {
                    // this.Description binds to the public property of this class, not back to
                    // this explicit member, which C# reaches only through an interface cast, so
                    // there is no recursion here.
                    return this.Description;
                }
            }
        }

        string IPmECUDiagnostics2FaultclearAll.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2FaultclearAll)this).DisplayName);
                    return m_STAInvoker.Call < string>(d);
                }
                using (new AutomationFlag(true))
                {
                    return this.DisplayName;
                }
            }
        }

        /// <summary>
        /// Same pattern as Description. The interface exposes only a getter here, so COM clients
        /// get read-only access to the selection flag through this member.
        /// </summary>
        bool IPmECUDiagnostics2FaultclearAll.IsSelected
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IPmECUDiagnostics2FaultclearAll)this).IsSelected);
                    return m_STAInvoker.Call < bool>(d);
                }
                using (new AutomationFlag(true))
                {
                    return this.IsSelected;
                }
            }
        }

        string IPmECUDiagnostics2FaultclearAll.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2FaultclearAll)this).LongName);
                    return m_STAInvoker.Call < string>(d);
                }
                using (new AutomationFlag(true))
                {
                    return this.LongName;
                }
            }
        }

        string IPmECUDiagnostics2FaultclearAll.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2FaultclearAll)this).ShortName);
                    return m_STAInvoker.Call < string>(d);
                }
                using (new AutomationFlag(true))
                {
                    return this.ShortName;
                }
            }
        }

        string IPmECUDiagnostics2FaultclearAll.UniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2FaultclearAll)this).UniqueName);
                    return m_STAInvoker.Call < string>(d);
                }
                using (new AutomationFlag(true))
                {
                    return this.UniqueName;
                }
            }
        }

        /// <summary>
        /// Void variant of the pattern: it uses STACallWrapperVoid and the result-less Call. The
        /// else branch is needed because there is no return to end the handed-over path.
        /// </summary>
        void IPmECUDiagnostics2FaultclearAll.Select()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid d = new STAInvoker.STACallWrapperVoid(() => ((IPmECUDiagnostics2FaultclearAll)this).Select());
                m_STAInvoker.Call(d);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.Select();
                }
            }
        }

        /// <summary>
        /// Creates a new PmECUDiagnosticsFaultclearAll object.
        /// </summary>
        /// <param name="shortName">The short name of the fault</param>
        /// <param name="longName">The long name of the fault</param>
        /// <param name="uniqueName">A unique identifier of the fault for communication with the device</param>
        /// <param name="description">A description of the fault</param>
        /// <param name="displayName">The name that is displayed in the user interface</param>
        /// <param name="selected">Determines if the fault is selected by default</param>
        public PmECUDiagnostics2FaultclearAll(string shortName, string longName, string uniqueName, string description, string displayName, bool selected) : base(shortName, longName, uniqueName, description, displayName, selected)
        {
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                // IsValid runs before the inner-call scope opens, so whatever it does for this
                // instance happens before base.Description is read; any return value is discarded.
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.Description;
                }
            }
        }

        /// <summary>
        /// Gets the name of the display.
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.DisplayName;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.IsSelected;
                }
            }
            // Unlike the getter, the setter calls neither IsValid nor opens a
            // DiagDeviceExtensionInnerCall scope; it writes the base value directly.
            set
            {
                base.IsSelected = value;
            }
        }

        /// <summary>
        /// Gets the long name.
        /// </summary>
        /// <value>The long name.</value>
        public string LongName
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.LongName;
                }
            }
        }

        /// <summary>
        /// Gets the short name.
        /// </summary>
        /// <value>The short name.</value>
        public string ShortName
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.ShortName;
                }
            }
        }

        /// <summary>
        /// Unique name of the service
        /// </summary>
        public string UniqueName
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.UniqueName;
                }
            }
        }

        /// <summary>
        /// Select this service instance
        /// </summary>
        public void Select()
        {
            // Same order as the getters: validate first, then run base.Select inside the
            // inner-call scope, which is disposed even if base.Select throws.
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                base.Select();
            }
        }
    }
}
