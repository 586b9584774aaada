/*
 * Exposes one selectable fault-clear service entry to COM automation clients. Each explicit
 * interface member asks its STAInvoker whether the call must be marshalled. If it must, the member
 * re-runs itself through the invoker. Otherwise it opens an AutomationFlag scope and calls the
 * matching public member. Each public member runs IsValid and then reads the base-class value
 * inside a DiagDeviceExtensionInnerCall scope. The selection flag itself lives in
 * AParametrizedService.
 */
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using System.ComponentModel;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FaultclearSingle))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CDF26A85-4620-49C8-99AF-09482ECC7498")]
    public class PmECUDiagnostics2FaultclearSingle : AParametrizedService, IPmECUDiagnostics2FaultclearSingle
    {
        /// <summary>
        /// One invoker per instance; it decides whether an interface call has to be marshalled and
        /// performs the marshalled call.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// All naming data and the initial selection flag go unchanged to AParametrizedService; the
        /// invoker is the only state this class adds.
        /// </summary>
        public PmECUDiagnostics2FaultclearSingle(string shortName, string longName, string uniqueName,
            string description, string displayName, bool selected)
            : base(shortName, longName, uniqueName, description, displayName, selected)
        {
        }

        #region IPmECUDiagnostics2FaultclearSingle Implementation

        /// <summary>
        /// The lambda calls this interface member again rather than the public property, so a
        /// marshalled call still passes the InvokeRequired check and the AutomationFlag scope. The
        /// bare Description binds to this class's hiding property, not the base one, so IsValid
        /// still runs. The other explicit members repeat this pattern.
        /// </summary>
        string IPmECUDiagnostics2FaultclearSingle.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<string>(() => ((IPmECUDiagnostics2FaultclearSingle)this).Description);
                using (new AutomationFlag(true))
                    return Description;
            }
        }

        string IPmECUDiagnostics2FaultclearSingle.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<string>(() => ((IPmECUDiagnostics2FaultclearSingle)this).DisplayName);
                using (new AutomationFlag(true))
                    return DisplayName;
            }
        }

        bool IPmECUDiagnostics2FaultclearSingle.IsSelected
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<bool>(() => ((IPmECUDiagnostics2FaultclearSingle)this).IsSelected);
                using (new AutomationFlag(true))
                    return IsSelected;
            }
        }

        string IPmECUDiagnostics2FaultclearSingle.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<string>(() => ((IPmECUDiagnostics2FaultclearSingle)this).LongName);
                using (new AutomationFlag(true))
                    return LongName;
            }
        }

        string IPmECUDiagnostics2FaultclearSingle.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<string>(() => ((IPmECUDiagnostics2FaultclearSingle)this).ShortName);
                using (new AutomationFlag(true))
                    return ShortName;
            }
        }

        string IPmECUDiagnostics2FaultclearSingle.UniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<string>(() => ((IPmECUDiagnostics2FaultclearSingle)this).UniqueName);
                using (new AutomationFlag(true))
                    return UniqueName;
            }
        }

        /// <summary>
        /// With no result to return, the call is wrapped in STACallWrapperVoid, and the early
        /// return stops Select from also running on the calling thread.
        /// </summary>
        void IPmECUDiagnostics2FaultclearSingle.Select()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                m_STAInvoker.Call(new STAInvoker.STACallWrapperVoid(() => ((IPmECUDiagnostics2FaultclearSingle)this).Select()));
                return;
            }
            using (new AutomationFlag(true))
                Select();
        }

        /// <summary>
        /// Hides the base property so that reads through this class run IsValid first and then read
        /// base.Description inside a DiagDeviceExtensionInnerCall scope; the other hiding members
        /// use the same sequence.
        /// </summary>
        public new string Description
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.Description;
            }
        }

        public new string DisplayName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.DisplayName;
            }
        }

        public new bool IsSelected
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.IsSelected;
            }
            // The setter skips IsValid and the inner-call scope and writes straight to the base
            // flag.
            set { base.IsSelected = value; }
        }

        public new string LongName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.LongName;
            }
        }

        public new string ShortName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.ShortName;
            }
        }

        public new string UniqueName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                    return base.UniqueName;
            }
        }

        /// <summary>
        /// Same validate-then-scope sequence, applied to the base selection action.
        /// </summary>
        public new void Select()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
                base.Select();
        } 
        #endregion
    }
}
