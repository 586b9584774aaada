using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Access to the state of the diagnostics device.
    /// </summary>
    public interface IDeviceStateAccess : IDeviceConfigurable
    {
        /// <summary>Gets a value indicating whether the platform exists.</summary>
        bool ExsitsPlatform { get; }

        /// <summary>Gets a value indicating whether the platform is disconnected and no primitive runs.</summary>
        bool IsDisconnectedAndPrimitivesIdle { get; }

        /// <summary>Gets the plug state of the platform.</summary>
        PlugState PlatformPlugState { get; }

        /// <summary>Throws if the platform is connected or a primitive runs.</summary>
        void CheckDisconnectedAndPrimitivesIdle();

        /// <summary>Gets the connection state of the platform.</summary>
        /// <returns>The connection state.</returns>
        ConnectionState GetConnectionState();
    }
}
