using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Handler for changed comparams.
    /// </summary>
    public delegate void ComparamsChanged();

    /// <summary>
    /// Handler for a changed comparams handling.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="handling">The new comparams handling.</param>
    public delegate void ComparamsHandlingChanged(object sender, ProtocolParameterSetHandling handling);

    /// <summary>
    /// Handler for a changed diagnostic setting.
    /// </summary>
    public delegate void DiagnosticSettingChanged();

    /// <summary>
    /// Handler for a changed connection check setting.
    /// </summary>
    public delegate void OnConnectionCheckChanged();

    /// <summary>
    /// Handler for a changed database.
    /// </summary>
    public delegate void DatabaseChanged();

    /// <summary>
    /// Handler for a changed comparam value.
    /// </summary>
    public delegate void ValueChanged();
}
