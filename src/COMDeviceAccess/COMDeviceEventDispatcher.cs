using System;
using System.Linq;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.ExceptionLogger;
using System.Reflection;
using System.Runtime.InteropServices;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Dispatches the COM sided events the legacy device fires.
    /// </summary>
    /// <seealso cref="IDisposable"/>
    /// <seealso cref="IDtcInstrumentEvents"/>
    /// <seealso cref="IDisplayDefaultsChanged"/>
    /// <seealso cref="ILogicalLinksChanged"/>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IDtcInstrumentEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F7D8A2BC-E63F-4D9B-9572-02E004084430")]
    public class COMDeviceEventDispatcher : IDisposable, IDtcInstrumentEvents, IDisplayDefaultsChanged, ILogicalLinksChanged
    {
        /// <summary>
        /// The dtc instrument events connection point cookie.
        /// </summary>
        private readonly int dtcInstrumentEventsConnectionPointCookie;

        /// <summary>
        /// The dtc instrument events connection point interface.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint dtcInstrumentEventsConnectionPointInterface;

        /// <summary>
        /// Initializes a new instance of the <see cref="COMDeviceEventDispatcher"/> class.
        /// </summary>
        /// <param name="connectionPointContainer">The connection point container.</param>
        public COMDeviceEventDispatcher(System.Runtime.InteropServices.ComTypes.IConnectionPointContainer connectionPointContainer)
        {
            // A null container is accepted. The dispatcher is then never advised and raises events
            // only when its On* methods are called directly.
            if (connectionPointContainer != null)
            {
                // The subscription uses only the IDtcInstrumentEvents interface ID, even though
                // the class implements the other event interfaces as well.
                Guid iDtcInstrumentEventsGuid = typeof(IDtcInstrumentEvents).GUID;
                // A failing HRESULT from this call surfaces as an exception out of the
                // constructor.
                connectionPointContainer.FindConnectionPoint(ref iDtcInstrumentEventsGuid, out this.dtcInstrumentEventsConnectionPointInterface);
                // The cookie returned by Advise is the only handle Dispose has for unadvising. The
                // null-conditional call leaves the cookie at zero when no connection point was
                // returned.
                this.dtcInstrumentEventsConnectionPointInterface?.Advise(this, out this.dtcInstrumentEventsConnectionPointCookie);
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="COMDeviceEventDispatcher"/> class.
        /// </summary>
        ~COMDeviceEventDispatcher()
        {
            // Dispose(bool) does the same work for both argument values, so when Dispose was never
            // called, the unadvise happens on the finalizer thread.
            this.Dispose(false);
        }

        /// <summary>
        /// Occurs when a display default changed event occurs.
        /// </summary>
        public event DisplayDefaultsChanged DisplayDefaultsChangedEvent;

        /// <summary>
        /// Occurs when logical links changed event occurs.
        /// </summary>
        public event LogicalLinksChanged LogicalLinksChangedEvent;

        /// <summary>
        /// Occurs when logical links state changed event occurs.
        /// </summary>
        public event LogicalLinksStateChanged LogicalLinksStateChangedEvent;

        /// <summary>
        /// Releases all resource used by this <see cref="COMDeviceEventDispatcher"/> object.
        /// </summary>
        /// <remarks>
        /// Call <c>dispose</c> when you are finished using the <see cref="COMDeviceEventDispatcher"/>. The
        /// <c>dispose</c> method leaves the <see cref="COMDeviceEventDispatcher"/> in an unusable state. After
        /// calling <c>dispose</c>, you must release all references to the <see cref="COMDeviceEventDispatcher"/> so
        /// the garbage collector can reclaim the memory that the <see cref="COMDeviceEventDispatcher"/> was occupying.
        /// </remarks>
        public void Dispose()
        {
            this.Dispose(true);
            // After an explicit Dispose the finalizer is suppressed, so the connection point is
            // released only once through this path.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispatcher function for the OnDTCDataChanged event.
        /// </summary>
        /// <param name="logicalLinkShortName">Short name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique Name of the parameter service.</param>
        /// <param name="troubleCode">The Trouble Code.</param>
        public void OnDTCDataChanged(string logicalLinkShortName, string parameterizedServiceUniqueName, int troubleCode)
        {
        }

        /// <summary>
        /// Dispatcher function for the OnDTCPropertyChanged event.
        /// </summary>
        /// <param name="logicalLinkShortName">Short name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique Name of the parameter service.</param>
        public void OnDTCPropertyChanged(string logicalLinkShortName, string parameterizedServiceUniqueName)
        {
        }

        /// <summary>
        /// Dispatcher function for the OnDTCsChanged event.
        /// </summary>
        /// <param name="logicalLinkShortName">Short name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique Name of the parameter service.</param>
        public void OnDTCsChanged(string logicalLinkShortName, string parameterizedServiceUniqueName)
        {
        }

        /// <summary>
        /// Dispatcher function for the OnDisplayDefaultsChanged event.
        /// </summary>
        public void OnDisplayDefaultsChanged()
        {
            // Without subscribers the event is skipped. With subscribers, the handlers run inside
            // a DiagDeviceExtensionInnerCall scope that is disposed even if a handler throws.
            if (this.DisplayDefaultsChangedEvent != null)
            {
                using (new DiagDeviceExtensionInnerCall())
                {
                    this.DisplayDefaultsChangedEvent();
                }
            }
        }

        /// <summary>
        /// Dispatcher function for the OnLogicalLinkChanged event.
        /// </summary>
        /// <param name="logicalLinkShortName">Short name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique Name of the parameter service.</param>
        public void OnLogicalLinkChanged(string logicalLinkShortName, string parameterizedServiceUniqueName)
        {
            // Only the link short name is forwarded; the parameterized service name is dropped.
            if (this.LogicalLinksStateChangedEvent != null)
            {
                using (new DiagDeviceExtensionInnerCall())
                {
                    this.LogicalLinksStateChangedEvent(logicalLinkShortName);
                }
            }
        }

        /// <summary>
        /// Dispatcher function for the OnLogicalLinkCyclicUpdateEnabledChanged event.
        /// </summary>
        /// <param name="logicalLinkShortName">Short name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique Name of the parameter service.</param>
        public void OnLogicalLinkCyclicUpdateEnabledChanged(string logicalLinkShortName, string parameterizedServiceUniqueName)
        {
        }

        /// <summary>
        /// Dispatcher function for the OnLogicalLinkDTCLockStateChanged event.
        /// </summary>
        /// <param name="logicalLinkShortName">Short name of the logical link.</param>
        /// <param name="parameterizedServiceUniqueName">Unique Name of the parameter service.</param>
        public void OnLogicalLinkDTCLockStateChanged(string logicalLinkShortName, string parameterizedServiceUniqueName)
        {
        }

        /// <summary>
        /// Dispatcher function for the OnLogicalLinksChanged event.
        /// </summary>
        public void OnLogicalLinksChanged()
        {
            if (this.LogicalLinksChangedEvent != null)
            {
                using (new DiagDeviceExtensionInnerCall())
                {
                    // A handler exception leaves this method and propagates back to the COM
                    // caller.
                    this.LogicalLinksChangedEvent();
                }
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c>
        /// to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Failures are logged instead of rethrown, so neither Dispose nor the finalizer throws
            // from here.
            try
            {
                // Remove event adapter from connection point
                if (this.dtcInstrumentEventsConnectionPointInterface != null)
                {
                    // Unadvise has to run while the connection point is still held, because
                    // releasing it first would lose the interface needed for the call.
                    this.dtcInstrumentEventsConnectionPointInterface.Unadvise(this.dtcInstrumentEventsConnectionPointCookie);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.dtcInstrumentEventsConnectionPointInterface);
                    // Clearing the field makes a second Dispose call skip this block.
                    this.dtcInstrumentEventsConnectionPointInterface = null;
                }
            }
            catch (Exception ex)
            {
                UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(ex);
            }
        }
    }
}
