using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.ObjectCreation
{
    /// <summary>
    /// Creates the active logical link objects of the selected logical links.
    /// </summary>
    public interface IActiveLogicalLinksFactory
    {
        /// <summary>
        /// Creates the active logical link of a selected logical link.
        /// </summary>
        /// <param name="logicalLink">The selected logical link.</param>
        /// <returns>The active logical link.</returns>
        PmECUDiagnostics2ActiveLogicalLink CreateActiveLogicalLink(PmECUDiagnostics2LogicalLink logicalLink);
    }

    /// <summary>
    /// Creates the active logical links with the device access of the platform.
    /// </summary>
    public class ActiveLogicalLinksFactory : IActiveLogicalLinksFactory
    {
        /// <summary>
        /// The adapter itself is kept rather than its accessors, so each link gets the accessors
        /// the adapter returns at the time the link is created.
        /// </summary>
        private readonly ICOMDeviceAdapter deviceAdapter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveLogicalLinksFactory"/> class.
        /// </summary>
        /// <param name="deviceAdapter">The device adapter of the platform.</param>
        public ActiveLogicalLinksFactory(ICOMDeviceAdapter deviceAdapter)
        {
            this.deviceAdapter = deviceAdapter;
        }

        /// <inheritdoc/>
        public PmECUDiagnostics2ActiveLogicalLink CreateActiveLogicalLink(PmECUDiagnostics2LogicalLink logicalLink)
        {
            // Each call creates a new object and nothing is cached, so two calls for the same
            // logical link give two separate active links.
            return new PmECUDiagnostics2ActiveLogicalLink(logicalLink, deviceAdapter.DeviceStateAccess, deviceAdapter.DeviceConfigurationAccess,
                deviceAdapter.DiagComsAccess, deviceAdapter.MessagesHandlerWrapper);
        }
    }
}
