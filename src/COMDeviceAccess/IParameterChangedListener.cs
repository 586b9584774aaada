namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Handler for a changed request parameter.
    /// </summary>
    /// <param name="parameterPath">The path of the changed parameter.</param>
    public delegate void ParameterChanged(string parameterPath);

    /// <summary>
    /// A request parameter that tells when it changed.
    /// </summary>
    public interface IParameterChanged
    {
        /// <summary>Occurs when the parameter changed.</summary>
        event ParameterChanged ParameterChangedEvent;
    }

    /// <summary>
    /// Listens to changed request parameters.
    /// </summary>
    public interface IParameterChangedListener
    {
        /// <summary>Called when a request parameter changed.</summary>
        /// <param name="parameterPath">The path of the changed parameter.</param>
        void OnParameterChanged(string parameterPath);
    }
}
