/*
 * Keeps the sorted, named set of active logical links that is shown in a property grid and exposed
 * over COM. UpdateValues wraps each logical link reported by the device in a new active link
 * through the factory and hands the list to the base collection's merge. The ChangesBeforeUpdate
 * and ChangesAfterUpdate overrides detach and attach each link's handlers for parametrized-service
 * and display-default events. Explicit interface members marshal calls through an STAInvoker and
 * run them under an automation flag. The factory, handler and subject properties are dereferenced
 * without null checks, so they must be set before UpdateValues or ResetCollection runs.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation;
using torneTec.Visualization.PropertyGrid;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// The collection of ECU diagnostics active logical links.
    /// </summary>
    [ComVisible(true)]
    [Guid("0328B929-1CA1-4BCE-9BEA-BFB1D6A38537")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ActiveLogicalLinks))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [LocalizableDisplayName("PROPERTY_LOGICAL_LINK_SELECTION_SELECTED_LOGICAL_LINKS_DISPLAY_NAME", "torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources", "torneTec.Platform.DiagDevice2Extension")]
    public class PmECUDiagnostics2ActiveLogicalLinks : ANamedCollection<PmECUDiagnostics2ActiveLogicalLink>,
        IPmECUDiagnostics2ActiveLogicalLinks
    {
        #region delegates

        /// <summary>
        /// Takes no arguments; raised at the end of ResetCollection and of UpdateValues(List) so
        /// listeners can re-read the collection.
        /// </summary>
        public delegate void ActiveLogicalLinksChanged();

        #endregion

        #region data members

        /// <summary>
        /// Stays null until the ConnectionCheckSettings getter first runs; the Valid setter
        /// forwards validity only once this instance exists.
        /// </summary>
        private PmECUDiagnostics2GlobalConnectionCheckSettings connectionCheckSettings = null;

        /// <summary>
        /// Lets the explicit interface members tell whether they must be re-dispatched to another
        /// thread before touching the collection.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region Construction

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public PmECUDiagnostics2ActiveLogicalLinks()
        {
            // Asks the base collection to keep its items sorted; UniqueObjectCompare below
            // supplies an ordering of links by bus type and name.
            this.SortItems = true;
        }

        #endregion

        #region public machinery

        /// <summary>
        /// Only this class can read the factory; UpdateValues(List) calls it once per device link,
        /// so it must be assigned first.
        /// </summary>
        public IActiveLogicalLinksFactory ActiveLogicalLinksFactory { private get; set; }
        public IDisplayDefaultsChanged DisplayDefaultsChangedHandler { private get; set; }
        public PmECUDiagnostics2GlobalConnectionCheckSettings ConnectionCheckSettings
        {
            get
            {
                // Validity is checked on every read, before the lazy creation or the cached
                // return.
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (this.connectionCheckSettings == null)
                    {
                        // The settings capture DiagnosticSettings as it is at first access, so
                        // assigning DiagnosticSettings later does not reach an instance that
                        // already exists. The callback re-runs the idle check across all current
                        // links.
                        connectionCheckSettings = new PmECUDiagnostics2GlobalConnectionCheckSettings(this.DiagnosticSettings, () =>
                        {
                            CheckDisconnectedAndPrimitivesIdle();
                        });
                    }

                    return connectionCheckSettings;
                }
            }
        }

        public PmECUDiagnostics2DiagnosticsSettings DiagnosticSettings { get; set; }
        public ILogicalLinksChanged LogicalLinksChanged { private get; set; }
        public IParametrizedServicesCreated ParametrizedServicesCreatedSubject { private get; set; }

        public override bool Valid
        {
            get
            {
                return base.Valid;
            }
            set
            {
                base.Valid = value;
                // If the settings were never read, nothing is forwarded here.
                if (this.connectionCheckSettings != null)
                {
                    this.connectionCheckSettings.Valid = value;
                }
            }
        }

        public void CheckDisconnectedAndPrimitivesIdle()
        {
            // Each link performs its own check; this method only fans the call out.
            foreach (PmECUDiagnostics2ActiveLogicalLink logicalLink in this)
            {
                logicalLink.CheckDisconnectedAndPrimitivesIdle();
            }
        }

        // Intercept call from UI to select ActiveLogicalLink by just using LogicalLink,
        // as the API was designed, instead of actually using ActiveLogicalLink, as we do from inside the extension.
        public new bool Contains(object item)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // A plain logical link is looked up by its ShortName. An invalid link returns
                // false without reading ShortName. Any other item, such as an active link, goes to
                // the base lookup unchanged.
                if (item is PmECUDiagnostics2LogicalLink)
                {
                    var logicalLink = item as PmECUDiagnostics2LogicalLink;
                    if (logicalLink.Valid)
                    {
                        string shortName = logicalLink.ShortName;
                        return base.Contains(shortName);
                    }
                    return false;
                }
                else
                {
                    return base.Contains(item);
                }
            }
        }

        #endregion

        #region Implement Interface

        IPmECUDiagnostics2GlobalConnectionCheckSettings IPmECUDiagnostics2ActiveLogicalLinks.ConnectionCheckSettings
        {
            get
            {
                // When InvokeRequired is true, the same interface member is called again through
                // the invoker. On that second pass InvokeRequired is expected to be false, so the
                // property is read under AutomationFlag(true). The other interface members below
                // follow the same pattern.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2GlobalConnectionCheckSettings> call =
                        delegate () { return (this as IPmECUDiagnostics2ActiveLogicalLinks).ConnectionCheckSettings; };
                    return m_STAInvoker.Call<IPmECUDiagnostics2GlobalConnectionCheckSettings>(call);
                }
                using (new AutomationFlag(true))
                {
                    return ConnectionCheckSettings;
                }
            }
        }


        int IPmECUDiagnostics2ActiveLogicalLinks.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> call =
                        delegate () { return (this as IPmECUDiagnostics2ActiveLogicalLinks).Count; };
                    return m_STAInvoker.Call<int>(call);
                }
                using (new AutomationFlag(true))
                {
                    // Returns the collection's own Count once on the invoking thread.
                    return this.Count;
                }
            }
        }



        bool IPmECUDiagnostics2ActiveLogicalLinks.Contains(Object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, object> call =
                    delegate (Object param) { return (this as IPmECUDiagnostics2ActiveLogicalLinks).Contains(param); };
                return m_STAInvoker.Call<bool, object>(call, Item);
            }
            using (new AutomationFlag(true))
            {
                // This resolves to the new Contains above, so COM callers also get the
                // logical-link-to-ShortName mapping.
                return this.Contains(Item);
            }
        }

        IEnumerator IPmECUDiagnostics2ActiveLogicalLinks.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IEnumerator> call =
                    delegate () { return (this as IPmECUDiagnostics2ActiveLogicalLinks).GetEnumerator(); };
                return m_STAInvoker.Call<IEnumerator>(call);
            }
            using (new AutomationFlag(true))
            {
                // The enumerator is created on the invoker's thread and returned to the caller.
                return this.GetEnumerator();
            }
        }


        IPmECUDiagnostics2ActiveLogicalLink IPmECUDiagnostics2ActiveLogicalLinks.Item(Object Index)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLink, object> call =
                    delegate (Object param) { return (this as IPmECUDiagnostics2ActiveLogicalLinks).Item(param); };
                return m_STAInvoker.Call<IPmECUDiagnostics2ActiveLogicalLink, object>(call, Index);
            }
            using (new AutomationFlag(true))
            {
                // The index is passed through as given, and the lookup is left to the collection's
                // Item method.
                return this.Item(Index);
            }
        }

        #endregion

        public event ActiveLogicalLinksChanged OnActiveLogicalLinksChanged;

        /// <summary>
        /// Unsubscribes and invalidates every link before the backing store is cleared; after Clear
        /// the links can no longer be enumerated and their handlers would stay attached.
        /// </summary>
        public override void ResetCollection()
        {
            foreach (PmECUDiagnostics2ActiveLogicalLink logicalLink in this)
            {
                ParametrizedServicesCreatedSubject.ParametrizedServicesCreated -= logicalLink.OnParametrizedServicesChanged;
                DisplayDefaultsChangedHandler.DisplayDefaultsChangedEvent -= logicalLink.OnDisplayDefaultsChanged;
                logicalLink.Valid = false;
            }

            this.uniqueIdentifiableObjects.Clear();

            // The event is null when nothing has subscribed.
            if (OnActiveLogicalLinksChanged != null)
            {
                OnActiveLogicalLinksChanged();
            }
        }

        /// <summary>
        /// Each device link becomes a new active link. An empty list still reaches the base merge,
        /// and the change event is still raised.
        /// </summary>
        public void UpdateValues(System.Collections.Generic.List<PmECUDiagnostics2LogicalLink> logicalLinksFromDevice)
        {
            var objects = new System.Collections.Generic.List<PmECUDiagnostics2ActiveLogicalLink>();
            foreach (var logicalLink in logicalLinksFromDevice)
            {
                objects.Add(ActiveLogicalLinksFactory.CreateActiveLogicalLink(logicalLink));
            }

            // Passes the freshly created objects to the base merge together with a true flag.
            UpdateValues(objects, true);

            if (OnActiveLogicalLinksChanged != null)
            {
                OnActiveLogicalLinksChanged();
            }
        }

        #region abstarct baseclass implementation
        /// <summary>
        /// Pairs with ChangesBeforeUpdate, which removes the same two handlers and clears the
        /// subject, so the same link is not subscribed twice across updates.
        /// </summary>
        protected override void ChangesAfterUpdate(PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            this.ParametrizedServicesCreatedSubject.ParametrizedServicesCreated += logicalLink.OnParametrizedServicesChanged;
            this.DisplayDefaultsChangedHandler.DisplayDefaultsChangedEvent += logicalLink.OnDisplayDefaultsChanged;
            logicalLink.LogicalLinksChangedSubject = this.LogicalLinksChanged;
        }

        /// <summary>
        /// Removes this link's handlers and clears its LogicalLinksChanged subject so it stops
        /// reacting to these notifications.
        /// </summary>
        protected override void ChangesBeforeUpdate(PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            this.ParametrizedServicesCreatedSubject.ParametrizedServicesCreated -= logicalLink.OnParametrizedServicesChanged;
            this.DisplayDefaultsChangedHandler.DisplayDefaultsChangedEvent -= logicalLink.OnDisplayDefaultsChanged;
            logicalLink.LogicalLinksChangedSubject = null;
        }

        /// <summary>
        /// Links of different types are ordered LIN, CAN, Ethernet, FlexRay. For example, CAN
        /// against LIN returns 1, and Ethernet against FlexRay returns -1. Links of the same type
        /// are ordered by ShortName.
        /// </summary>
        protected override int UniqueObjectCompare(PmECUDiagnostics2ActiveLogicalLink x, PmECUDiagnostics2ActiveLogicalLink y)
        {
            if (x.Type != y.Type)
            {
                switch (x.Type)
                {
                    case ECUDiagnosticsLogicalLinkType.DiagLinkEthernet:
                        {
                            if (y.Type == ECUDiagnosticsLogicalLinkType.DiagLinkFlexRay)
                            {
                                return -1;
                            }

                            return 1;
                        }
                    case ECUDiagnosticsLogicalLinkType.DiagLinkFlexRay:
                        {
                            return 1;
                        }
                    case ECUDiagnosticsLogicalLinkType.DiagLinkCAN:
                        {
                            if (y.Type == ECUDiagnosticsLogicalLinkType.DiagLinkLIN)
                            {
                                return 1;
                            }

                            return -1;
                        }
                    case ECUDiagnosticsLogicalLinkType.DiagLinkLIN:
                    // LIN, and any type not listed above, returns -1.
                    default:
                        return -1;
                }
            }
            else
            {
                // String.Compare is culture-sensitive and case-sensitive and sorts a null name
                // before any string. For two CAN links named "A1" and "B1", the result is
                // negative.
                return String.Compare(x.ShortName, y.ShortName);   
            }
        }

        protected override void UpdateCollectionItem(PmECUDiagnostics2ActiveLogicalLink source, PmECUDiagnostics2ActiveLogicalLink target)
        {
            // The existing target item is updated from the new source object through
            // target.UpdateValues rather than being replaced by it.
            target.UpdateValues(source);
        }

        #endregion
    }
}
