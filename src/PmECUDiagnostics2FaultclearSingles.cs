/*
 * Lists the fault-clear-single services of one fault-read service on one logical link and tracks
 * which of them is selected. Items come from the device configuration through
 * GetParametrizedServicesFromDevice, with SortItems switched on. A selection is sent to the device
 * configuration first and then mirrored into the loaded items' flags. The COM members use the same
 * STAInvoker and AutomationFlag wrapping as the item class.
 */
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FaultclearSingles))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C822EAA6-8FF9-4538-B791-A2FBE986D777")]
    public class PmECUDiagnostics2FaultclearSingles : AParametrizedServicesCollection<PmECUDiagnostics2FaultclearSingle>, IPmECUDiagnostics2FaultclearSingles
    {
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The link name, service name and configuration access all go to the base; the only thing
        /// this constructor adds is SortItems = true.
        /// </summary>
        public PmECUDiagnostics2FaultclearSingles(string logicalLinkName, string serviceUniqueName,
            IDeviceConfigurationAccess deviceConfigurationAccess)
            : base(logicalLinkName, serviceUniqueName, deviceConfigurationAccess)
        {
            SortItems = true;
        }

        /// <summary>
        /// Runs IsValid, then returns the base's GetSelectedItem result inside an inner-call scope.
        /// </summary>
        public PmECUDiagnostics2FaultclearSingle GetSelectedFaultclearSingle()
        {
            IsValid();
            using (new ObjectAccess.DiagDeviceExtensionInnerCall())
                return GetSelectedItem();
        }

        /// <summary>
        /// The device configuration is told first, so if that call throws, the local flags stay as
        /// they were. The loop then sets the exact match and clears every other item. string.Equals
        /// is ordinal and case-sensitive, so when nothing matches, every item ends up unselected.
        /// Because the loop variable is typed AParametrizedService, the base IsSelected setter is
        /// used.
        /// </summary>
        public override void SelectParametrizedService(string uniqueName)
        {
            DeviceConfigurationAccess.SelectFaultClearSingle(logicalLinkName, faultreadServiceUniqueName, uniqueName);

            foreach (AParametrizedService faultclearSingle in this)
                faultclearSingle.IsSelected = faultclearSingle.UniqueName.Equals(uniqueName);
        }

        /// <summary>
        /// The this. prefix reads the collection's stored link and fault-read service names, which
        /// the same-named parameters would otherwise hide.
        /// </summary>
        protected override List<PmECUDiagnostics2FaultclearSingle> GetParametrizedServicesFromDevice(string logicalLinkName, string faultreadServiceUniqueName)
        {
            return DeviceConfigurationAccess.GetFaultClearSingleServices(this.logicalLinkName,
                this.faultreadServiceUniqueName);
        }

        #region IPmECUDiagnostics2FaultclearSingles implementations

        int IPmECUDiagnostics2FaultclearSingles.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                    return m_STAInvoker.Call<int>(() => ((IPmECUDiagnostics2FaultclearSingles)this).Count);
                using (new AutomationFlag(true))
                    return Count;
            }
        }

        bool IPmECUDiagnostics2FaultclearSingles.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<bool, object>(item => ((IPmECUDiagnostics2FaultclearSingles)this).Contains(item), Item);
            using (new AutomationFlag(true))
                return Contains(Item);
        }

        IEnumerator IPmECUDiagnostics2FaultclearSingles.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<IEnumerator>(() => ((IPmECUDiagnostics2FaultclearSingles)this).GetEnumerator());
            using (new AutomationFlag(true))
                return GetEnumerator();
        }

        IPmECUDiagnostics2FaultclearSingle IPmECUDiagnostics2FaultclearSingles.GetSelectedFaultclearSingle()
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<IPmECUDiagnostics2FaultclearSingle>(() => ((IPmECUDiagnostics2FaultclearSingles)this).GetSelectedFaultclearSingle());
            using (new AutomationFlag(true))
                return GetSelectedFaultclearSingle();
        }

        /// <summary>
        /// The parameter here is named Index, so the bare Item call resolves to the lookup method
        /// without a this. prefix.
        /// </summary>
        IPmECUDiagnostics2FaultclearSingle IPmECUDiagnostics2FaultclearSingles.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
                return m_STAInvoker.Call<IPmECUDiagnostics2FaultclearSingle, object>(index => ((IPmECUDiagnostics2FaultclearSingles)this).Item(index), Index);
            using (new AutomationFlag(true))
                return Item(Index);
        }
        #endregion
    }
}
