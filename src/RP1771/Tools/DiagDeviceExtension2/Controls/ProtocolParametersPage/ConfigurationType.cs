namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage;

/// <summary>
/// What the protocol parameters page configures, depending on where it is opened.
/// </summary>
public enum ConfigurationType
{
    /// <summary>The comparams of the active logical links (comparams editor).</summary>
    Comparams,

    /// <summary>The connection checks of the active logical links (connection check editor).</summary>
    ConnectionCheck,

    /// <summary>The comparams of a logical link to flash (without active values).</summary>
    Flash,

    /// <summary>Comparams and connection checks, as a page of the configuration wizard.</summary>
    Wizard,
}
