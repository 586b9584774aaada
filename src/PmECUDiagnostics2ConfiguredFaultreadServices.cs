/*
 * Holds the configured fault-read services of one active logical link and offers them to COM
 * clients as a named collection. The update hooks tie each item's LogicalLink to the owning link.
 * ChangesBeforeUpdate clears it, UpdateCollectionItem copies the configuration from a source item
 * into the existing target, and ChangesAfterUpdate sets it back. Each COM-facing member
 * re-dispatches itself through m_STAInvoker when InvokeRequired is true, and otherwise forwards to
 * the base collection under an AutomationFlag scope.
 */
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// This Object implementes the IPmECUDiagnostics2ConfiguredFaultreadServices interface.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ConfiguredFaultreadServices))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5E9BC852-F1F8-486F-ADD5-34BAA8764214")]
    public class PmECUDiagnostics2ConfiguredFaultreadServices : AbstractBaseClasses.ANamedCollection<PmECUDiagnostics2ConfiguredFaultreadService>,
        IPmECUDiagnostics2ConfiguredFaultreadServices
    {
        /// <summary>
        /// This is set once in the constructor and is the link handed to items in
        /// ChangesAfterUpdate.
        /// </summary>
        private readonly PmECUDiagnostics2ActiveLogicalLink logicalLink;

        private STAInvoker m_STAInvoker = new STAInvoker();

        #region constructor

        /// <summary>
        /// Constructor for Automation internal use
        /// </summary>
        public PmECUDiagnostics2ConfiguredFaultreadServices(PmECUDiagnostics2ActiveLogicalLink logicalLink)
            : base()
        {
            this.logicalLink = logicalLink;
        }

        #endregion

        #region hooking for Iteminteration 
        /// <summary>
        /// Reattaches the item to the owning link. If the constructor was given null, items end up
        /// with a null LogicalLink here as well.
        /// </summary>
        protected override void ChangesAfterUpdate(PmECUDiagnostics2ConfiguredFaultreadService faultreadService)
        {
            faultreadService.LogicalLink = logicalLink;
        }

        protected override void ChangesBeforeUpdate(PmECUDiagnostics2ConfiguredFaultreadService faultreadService)
        {
            //Set the logicalLink to null
            //The Life cycle of the Configurations is defined by the logical Link and could be deleted when loadingNew
            //All ServicExecutions should be returned 
            faultreadService.LogicalLink = null;
        }

        /// <summary>
        /// The target is updated in place rather than replaced, so references to it stay valid.
        /// Only FaultreadServiceConfiguration is carried over from the source.
        /// </summary>
        protected override void UpdateCollectionItem(PmECUDiagnostics2ConfiguredFaultreadService source, PmECUDiagnostics2ConfiguredFaultreadService target)
        {
            target.UpdateValues(source.FaultreadServiceConfiguration);
        }
        #endregion


        #region IPmECUDiagnosticsConfiguredFaultreadServices Members
        int IPmECUDiagnostics2ConfiguredFaultreadServices.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The name string must match the compiler-generated name of this explicit
                    // member, and a mismatch surfaces as ArgumentException at run time.
                    var method = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ConfiguredFaultreadServices.get_Count");
                    return m_STAInvoker.Call(method);
                }
                using (var autoFlag = new AutomationFlag(true))
                {
                    // The base prefix selects the collection's own Count rather than this explicit
                    // member, so the call does not recurse.
                    return base.Count;
                }
            }
        }

        bool IPmECUDiagnostics2ConfiguredFaultreadServices.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // The item may be of any type. The STACallWrapper<bool, object> form carries it
                // across the invoker as the single argument.
                var method = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ConfiguredFaultreadServices.Contains");
                return m_STAInvoker.Call(method, Item);
            }
            using (var autoFlag = new AutomationFlag(true))
            {
                return base.Contains(Item);
            }
        }

        System.Collections.IEnumerator IPmECUDiagnostics2ConfiguredFaultreadServices.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                // Only the creation of the enumerator is dispatched. Stepping through the returned
                // enumerator is not routed through m_STAInvoker here.
                var method = (STAInvoker.STACallWrapper<System.Collections.IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<System.Collections.IEnumerator>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ConfiguredFaultreadServices.GetEnumerator");
                return m_STAInvoker.Call(method);
            }
            using (var autoFlag = new AutomationFlag(true))
            {
                return base.GetEnumerator();
            }
        }

        IPmECUDiagnostics2ConfiguredFaultreadService IPmECUDiagnostics2ConfiguredFaultreadServices.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var method = (STAInvoker.STACallWrapper<IPmECUDiagnostics2ConfiguredFaultreadService, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2ConfiguredFaultreadService, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ConfiguredFaultreadServices.Item");
                return m_STAInvoker.Call(method, Index);
            }
            using (var autoFlag = new AutomationFlag(true))
            {
                // Index is passed to base.Item unchanged, and how it is interpreted is left to
                // that method.
                return base.Item(Index);
            }
        }

        #endregion
    }

}
