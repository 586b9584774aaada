namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage;

/// <summary>
/// Says for what the page of the active logical link settings is shown, and so which of its tabs and columns it offers.
/// </summary>
public enum ConfigurationType
{
    /// <summary>Only the comparams (property grid editor).</summary>
    Comparams,

    /// <summary>Only the connection checks (property grid editor).</summary>
    ConnectionCheck,

    /// <summary>The comparams for flashing, without the active values.</summary>
    Flash,

    /// <summary>All tabs, as a page of the configuration wizard.</summary>
    Wizard
}
