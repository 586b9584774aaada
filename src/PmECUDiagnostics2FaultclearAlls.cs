/*
 * Lists the fault-clear-all services available on a logical link and tracks which one is selected,
 * for COM automation clients. Items come from GetParametrizedServicesFromDevice, which asks the
 * device configuration access for the fault-clear-all services of the stored logical link and
 * fault-read service. SelectParametrizedService reports the choice to the device and then sets
 * every item's IsSelected flag to match. Each explicit interface member hands the call to
 * m_STAInvoker when InvokeRequired is set. Otherwise it calls the public member inside an
 * AutomationFlag(true) scope.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    using torneTec.Common.Automation;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
    using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
    using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    [Guid("5505D3C2-1A2C-4AE2-A1FB-CD35FC5714DB"), TypeConverter(typeof(ExpandableObjectConverter)), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2FaultclearAlls)), ComVisible(true)]
    public class PmECUDiagnostics2FaultclearAlls : AParametrizedServicesCollection<PmECUDiagnostics2FaultclearAll>, IPmECUDiagnostics2FaultclearAlls
    {
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The direct path reads base.Count from the AParametrizedServicesCollection base.
        /// </summary>
        int IPmECUDiagnostics2FaultclearAlls.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> d = new STAInvoker.STACallWrapper<int>(() => ((IPmECUDiagnostics2FaultclearAlls)this).Count);
                    return m_STAInvoker.Call < int>(d);
                }
                using (new AutomationFlag(true))
                {
                    return base.Count;
                }
            }
        }

        /// <summary>
        /// This method checks whether an item is in the collection.
        /// </summary>
        /// <param name="Item">Index as a string or Numeric</param>
        bool IPmECUDiagnostics2FaultclearAlls.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> d = new STAInvoker.STACallWrapper<bool, object>(item => ((IPmECUDiagnostics2FaultclearAlls)this).Contains(item));
                return m_STAInvoker.Call < bool, object >(d, Item);
            }
            using (new AutomationFlag(true))
            {
                return this.Contains(Item);
            }
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        IEnumerator IPmECUDiagnostics2FaultclearAlls.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> d = new STAInvoker.STACallWrapper<IEnumerator>(() => ((IPmECUDiagnostics2FaultclearAlls)this).GetEnumerator());
                return m_STAInvoker.Call < IEnumerator>(d);
            }
            using (new AutomationFlag(true))
            {
                return this.GetEnumerator();
            }
        }

        /// <summary>
        /// Return the model currently selected FaultClearAll
        /// </summary>
        IPmECUDiagnostics2FaultclearAll IPmECUDiagnostics2FaultclearAlls.GetSelectedFaultclearAll()
        {
            // Same pattern as the other members. On the direct path it returns the same object as
            // the public GetSelectedFaultclearAll, typed as the interface.
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearAll> d = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearAll>(() => ((IPmECUDiagnostics2FaultclearAlls)this).GetSelectedFaultclearAll());
                return m_STAInvoker.Call < IPmECUDiagnostics2FaultclearAll>(d);
            }
            using (new AutomationFlag(true))
            {
                return this.GetSelectedFaultclearAll();
            }
        }

        /// <summary>
        /// Return specific item as IPmECUDiagnostics2FaultclearAll
        /// </summary>
        /// <param name="Index">Item as String or Numeric</param>
        IPmECUDiagnostics2FaultclearAll IPmECUDiagnostics2FaultclearAlls.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The index object is handed to Call as an argument, so the lambda receives it as
                // index rather than capturing it.
                STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearAll, object> d = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearAll, object>(index => ((IPmECUDiagnostics2FaultclearAlls)this).Item(index));
                return m_STAInvoker.Call < IPmECUDiagnostics2FaultclearAll, object >(d, Index);
            }
            using (new AutomationFlag(true))
            {
                return this.Item(Index);
            }
        }

        /// <summary>
        /// Create new FaultClearAlls
        /// </summary>
        /// <param name="logicalLinkName">Name of the logical link.</param>
        /// <param name="serviceUniqueName">Identifying the service.</param>
        /// <param name="deviceConfigurationAccess">The DiagDevice to use.</param>
        public PmECUDiagnostics2FaultclearAlls(string logicalLinkName, string serviceUniqueName, IDeviceConfigurationAccess deviceConfigurationAccess) : base(logicalLinkName, serviceUniqueName, deviceConfigurationAccess)
        {
            // The constructor body runs after the base constructor, so SortItems is set only once
            // the base has taken the link, service name and device access.
            this.SortItems = true;
        }

        /// <summary>
        /// Return the model currently selected FaultClearAll
        /// </summary>
        public PmECUDiagnostics2FaultclearAll GetSelectedFaultclearAll()
        {
            // Validation comes first; the base's GetSelectedItem is then called inside the
            // inner-call scope, which is disposed even if it throws.
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                return this.GetSelectedItem();
            }
        }

        /// <summary>
        /// Select the service on FaultclearAll device
        /// </summary>
        /// <param name="uniqueName">Unique name of the FaultclearAll service</param>
        public override void SelectParametrizedService(string uniqueName)
        {
            // The device is updated before the local flags. If this call throws, no item's
            // IsSelected changes, and the loop below never runs.
            base.DeviceConfigurationAccess.SelectFaultClearAll(this.logicalLinkName, this.faultreadServiceUniqueName, uniqueName);
            foreach (AParametrizedService service in this)
            {
                // string.Equals on the instance is ordinal and case-sensitive. For example,
                // selecting "Clear_B" among "Clear_A" and "Clear_B" sets false then true. A name
                // that matches nothing leaves every item unselected.
                service.IsSelected = service.UniqueName.Equals(uniqueName);
            }
        }

        /// <summary>
        /// Method to fetch the inner FaultClearAllserivces
        /// </summary>
        /// <param name="logicalLinkName">Logical link name</param>
        /// <param name="faultreadServiceUniqueName">FaultRead service</param>
        protected override List<PmECUDiagnostics2FaultclearAll> GetParametrizedServicesFromDevice(string logicalLinkName, string faultreadServiceUniqueName)
        {
            // Returns the list built from the device configuration access's fault-clear-all
            // services for the stored logical link and fault-read service.
            return base.DeviceConfigurationAccess.GetFaultClearAllServices(this.logicalLinkName, this.faultreadServiceUniqueName);
        }
    }
}
