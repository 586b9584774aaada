using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls;
using torneTec.Visualization.PropertyGrid;
using System.ComponentModel;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    // Represents a collection of logical links
    [Guid("54E9EA0E-0B8A-44EF-B3C5-F24EF603CA30"),
    LocalizableDisplayName("PROPERTY_LOGICAL_LINK_SELECTION_LOGICAL_LINKS_DISPLAY_NAME",
    "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources",
    "torneTec.Platform.DiagDevice2Extension"),
    ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks))]
    public class PmECUDiagnostics2LogicalLinks : ANamedCollection<PmECUDiagnostics2LogicalLink>, torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks
    {   


        // Delegate to notify about logical Link changes
        public delegate void LogicalLinksChanged();
        // Event to inform observers that the logical links were changed
        public event LogicalLinksChanged OnLogicalLinksChangedEvent;
        // Handler for the dirty notification of a logical link
        public void OnLogicalLinksChanged()
        {
        }
        

        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2LogicalLinks"/> class.
        /// </summary>
        /// <param name="deviceConfigurationAccess">The device configuration access.</param>
        /// <param name="wizardPagesHelper">The wizard pages helper instance</param>
        /// <param name="parentSelection">The parent of the logical link selection</param>
        public PmECUDiagnostics2LogicalLinks(IDeviceConfigurationAccess deviceConfigurationAccess, DiagnosticsWizardPagesHelper wizardPagesHelper,
           PmECUDiagnostics2LogicalLinkSelection parentSelection)
        {
            this.wizardPagesHelper = wizardPagesHelper;

            // Turns on sorting in the base collection.
            this.SortItems = true;
        }


        /// <summary>
        /// Updates the current list of logical links.
        /// </summary>
        /// <param name="logicalLinksFromDevice">The logical links provided by the device.</param>
        /// <param name="updateAll">Update all items in the collection, even those from IDs.</param>
        /// <param name="changedItem">Call initiator to prevent infinite update loop.</param>
        public override void UpdateValues(List<PmECUDiagnostics2LogicalLink> logicalLinksFromDevice, bool updateAll = true, string changedItem = null)
        {
            // The base merge runs first so that the loop below works on the final set of items.
            base.UpdateValues(logicalLinksFromDevice, updateAll, changedItem);

            // Process special cases
            foreach (PmECUDiagnostics2LogicalLink logicalLink in this)
            {
                // Special processing for logical link types of LogicalECU type
                // LogicalECU type: No values should be assigned
                if (logicalLink.Type == ECUDiagnosticsLogicalLinkType.ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_LOGICAL_ECU &&
                    logicalLink.PhysicalConnection == ECUDiagnosticsPhysicalConnection.ECU_DIAGNOSTICS_PHYSICALCONNECTION_DONOTCARE)
                {
                    // If parent has value but child has not set it based on those of the parent
                    if (logicalLink.Parent != null &&
                        logicalLink.Parent.PhysicalConnection != ECUDiagnosticsPhysicalConnection.ECU_DIAGNOSTICS_PHYSICALCONNECTION_DONOTCARE)
                    {
                        // A logical ECU left at DONOTCARE takes its parent's physical connection.
                        // A null parent, or a parent also at DONOTCARE, leaves the child
                        // unchanged.
                        logicalLink.PhysicalConnectionInternal = logicalLink.Parent.PhysicalConnection;
                    }
                }

                // The protocol is inherited independently of the physical connection, so a child
                // may inherit one and keep its own value for the other.
                if (logicalLink.Type == ECUDiagnosticsLogicalLinkType.ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_LOGICAL_ECU &&
                    logicalLink.Protocol == ECUDiagnosticsProtocol.ECU_DIAGNOSTICS_PROTOCOL_DONOTCARE)
                {
                    // If parent has value but child has not, since the child has the type "LogicalECU", set it based on those of the parent
                    if (logicalLink.Parent != null &&
                        logicalLink.Parent.Protocol != ECUDiagnosticsProtocol.ECU_DIAGNOSTICS_PROTOCOL_DONOTCARE)
                    {
                        logicalLink.ProtocolInternal = logicalLink.Parent.Protocol;
                    }
                }
                // Runs for every link, not only logical ECUs, and only after any inherited values
                // are in place.
                logicalLink.UpdateLogicalLinkFlagTracker();
            }
            // Raised once after the whole loop, not once per link. The null check covers the case
            // with no subscribers.
            if (OnLogicalLinksChangedEvent != null)
            {
                OnLogicalLinksChangedEvent();
            }
        }

        /// <summary>
        /// Actions which must be processed after calling the super method.
        /// </summary>
        /// <param name="currentInternalLogicalLink">The current temp logical link</param>
        protected override void ChangesAfterUpdate(PmECUDiagnostics2LogicalLink currentInternalLogicalLink)
        {
            currentInternalLogicalLink.SetParentCollection(this);

            currentInternalLogicalLink.WizardPagesHelper = wizardPagesHelper;

            currentInternalLogicalLink.LogicalLinkDirty += OnLogicalLinksChanged;
        }

        /// <summary>
        /// Actions which must be processed before the update of the values of
        /// the logical link.
        /// </summary>
        /// <param name="logicallink">The logical link to update.</param>
        protected override void ChangesBeforeUpdate(PmECUDiagnostics2LogicalLink logicallink)
        {
            // Paired with ChangesAfterUpdate: the dirty handler is removed before an item is
            // updated and added back after it. This keeps each link at one subscription however
            // often the collection is refreshed.
            logicallink.LogicalLinkDirty -= OnLogicalLinksChanged;
        }

        /// <summary>
        /// Compares two objects of type <see cref="PmECUDiagnostics2LogicalLink"/>
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>
        /// An integer less then zero, if the <paramref name="x"/> parameter
        /// preceds the <paramref name="y"/> parameter in sort order.
        /// Zero, if <paramref name="x"/> equals <paramref name="y"/>.
        /// An integer greater then zero, if <paramref name="y"/> preceds 
        /// <paramref name="x"/> in sort order.
        /// </returns>
        protected override int UniqueObjectCompare(PmECUDiagnostics2LogicalLink x, PmECUDiagnostics2LogicalLink y)
        {
            // Sort by type for better readability
            if (x.Type != y.Type)
            {
                // Types sort as gateway database, gateway model, variant, then logical ECU. When
                // the types differ, a type not listed here returns -1 whenever it is x, and a
                // logical ECU returns 1 against any other type. Equal types fall through to a
                // culture-sensitive short-name comparison, where a null name sorts first.
                switch (x.Type)
                {
                    case ECUDiagnosticsLogicalLinkType.ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_VARIANT:
                        if (y.Type == ECUDiagnosticsLogicalLinkType.ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_LOGICAL_ECU)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }

                    case ECUDiagnosticsLogicalLinkType.ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_LOGICAL_ECU:
                        return 1;

                    case ECUDiagnosticsLogicalLinkType.ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_GATEWAY_MODEL:
                        if (y.Type == ECUDiagnosticsLogicalLinkType.ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_GATEWAY_DATABASE)
                        {
                            return 1;
                        }
                        else
                        {
                            return -1;
                        }

                    case ECUDiagnosticsLogicalLinkType.ECU_DIAGNOSTICS_CHILD_LOGICAL_LINK_TYPE_GATEWAY_DATABASE:
                    default:
                        return -1;
                }
            }
            
            // Secondary sort criterion: by Short Name
            return String.Compare(x.ShortName, y.ShortName);
        }



        /// <summary>
        /// Updates the source item into the target item
        /// </summary>
        /// <param name="source">Values used for update</param>
        /// <param name="target">Collection item to update</param>
        protected override void UpdateCollectionItem(PmECUDiagnostics2LogicalLink source, PmECUDiagnostics2LogicalLink target)
        {
            // Only LogicalLinkData is copied into the existing target, so the instance already
            // held by the collection is kept.
            target.UpdateValues(source.LogicalLinkData);
        }

        private STAInvoker m_STAInvoker = new STAInvoker();
        /// <summary>
        /// Helper control that implements some wizard manipulating logic.
        /// </summary>
        private readonly DiagnosticsWizardPagesHelper wizardPagesHelper;

        #region IPmECUDiagnostics2LogicalLinks
        int torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Off the STA thread, the call is dispatched back to this same member through
                    // the invoker. There InvokeRequired is false and the else branch runs.
                    STAInvoker.STACallWrapper<int> wrapper = new STAInvoker.STACallWrapper<int>(() => ((torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks)this).Count);
                    return m_STAInvoker.Call(wrapper);
                }
                else
                {
                    // The automation flag is held only for the duration of the inner call.
                    using (new AutomationFlag(true))
                    {
                        // This is an explicit interface implementation, so this.Count resolves to
                        // the collection's own Count and does not re-enter this getter.
                        return this.Count;
                    }
                }
            }
        }

        bool torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks.Contains(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> wrapper = new STAInvoker.STACallWrapper<bool, object>(((torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks)this).Contains);
                return m_STAInvoker.Call(wrapper, Item);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // Resolves to the collection's own Contains, not this explicit member.
                    return this.Contains(Item);
                }
            }
        }

        // Required to get the real underlying IEnumerator method for COM Interrop
        System.Collections.IEnumerator torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<System.Collections.IEnumerator> wrapper = new STAInvoker.STACallWrapper<System.Collections.IEnumerator>(((torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks)this).GetEnumerator);
                return m_STAInvoker.Call(wrapper);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // Resolves to the collection's own enumerator, not this explicit member.
                    return this.GetEnumerator();
                }
            }
        }

        torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLink torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks.Item(object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLink, object> wrapper = new STAInvoker.STACallWrapper<torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLink, object>(((torneTec.PlatformManagement.Automation.IPmECUDiagnostics2LogicalLinks)this).Item);
                return m_STAInvoker.Call(wrapper, Index);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // Resolves to the collection's own Item, not this explicit member.
                    return this.Item(Index);
                }
            }
        }
        #endregion
    }
}
