namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Handler for the creation of the parametrized services of the device.
    /// </summary>
    public delegate void NotifyParametrizedServicesCreated();

    /// <summary>
    /// Source of the event that the device created its parametrized services.
    /// </summary>
    public interface IParametrizedServicesCreated
    {
        /// <summary>Occurs when the device created its parametrized services.</summary>
        event NotifyParametrizedServicesCreated ParametrizedServicesCreated;
    }
}
