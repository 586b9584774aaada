/*
 * Represents a selected vehicle as a named object with a logical link selection attached, and
 * exposes its names and that link selection over COM. Explicit interface getters reroute through
 * m_STAInvoker when it reports InvokeRequired; otherwise they wrap the matching public getter in
 * an AutomationFlag scope. The public getters call IsValid and open a DiagDeviceExtensionInnerCall
 * scope before returning the base-class name values or the stored link selection. ResetValues
 * clears the names and the link selection's collections, so the link selection must be assigned
 * first.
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
    [ComDefaultInterface(typeof(IPmECUDiagnostics2SelectedVehicle))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C97D0340-81DA-4746-81C4-4E6B6A95C8C8")]
    [ComVisible(true)]
    public class PmECUDiagnostics2SelectedVehicle : ANamedObject, IPmECUDiagnostics2SelectedVehicle
    {
        /// <summary>
        /// All three base names start empty, so UniqueIdentifier is empty until a short name is
        /// filled in.
        /// </summary>
        public PmECUDiagnostics2SelectedVehicle() : base(string.Empty, string.Empty, string.Empty)
        {
        }

        #region IPmECUDiagnostics2SelectedVehicle Members

        string IPmECUDiagnostics2SelectedVehicle.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> deleg =
                      (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedVehicle.get_Description");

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

        IPmECUDiagnostics2LogicalLinkSelection IPmECUDiagnostics2SelectedVehicle.LogicalLinkSelection
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The string must match this explicit getter's compiled name, or
                    // CreateDelegate throws ArgumentException when rerouting is needed.
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2LogicalLinkSelection> deleg =
                      (STAInvoker.STACallWrapper<IPmECUDiagnostics2LogicalLinkSelection>)Delegate.CreateDelegate(
                        typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2LogicalLinkSelection>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedVehicle.get_LogicalLinkSelection");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return LogicalLinkSelection;
                    }
                }
            }
        }

        string IPmECUDiagnostics2SelectedVehicle.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> deleg =
                      (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedVehicle.get_LongName");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return LongName;
                    }
                }
            }
        }

        string IPmECUDiagnostics2SelectedVehicle.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> deleg =
                      (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this,
                        "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2SelectedVehicle.get_ShortName");

                    return m_STAInvoker.Call(deleg);
                }
                else
                {
                    using (AutomationFlag automationFlag = new AutomationFlag())
                    {
                        return ShortName;
                    }
                }
            }
        }

        #endregion
        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// This is hidden from property grids. It only adds the validity check and the inner-call
        /// scope around the base value; LongName and ShortName below do the same.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Description
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.Description;
                }
            }
        }

        public PmECUDiagnostics2LogicalLinkSelection LogicalLinkSelection
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return logicalLinkSelection;
                }
            }
            // Unlike the getter, the setter skips IsValid and the inner-call scope, and it accepts
            // null.
            set
            {
                logicalLinkSelection = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string LongName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.LongName;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public string ShortName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.ShortName;
                }
            }
        }

        /// <summary>
        /// Identity is the raw short-name field, read without IsValid; after ResetValues it becomes
        /// empty.
        /// </summary>
        public override string UniqueIdentifier
        {
            get { return shortName; }
        }

        /// <summary>
        /// Returns the three name fields to the empty state the constructor starts from.
        /// </summary>
        public void ResetValues()
        {
            shortName = string.Empty;
            longName = string.Empty;
            description = string.Empty;

            // The field starts null, so this call needs LogicalLinkSelection to have been set
            // beforehand or it throws NullReferenceException.
            logicalLinkSelection.ResetCollections();
        }

        /// <summary>
        /// No constructor argument provides this; it is only filled through the
        /// LogicalLinkSelection setter.
        /// </summary>
        private PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection;
    }
}
