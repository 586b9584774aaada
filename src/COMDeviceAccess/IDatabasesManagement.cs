namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Management of the diagnostics databases of the device.
    /// </summary>
    public interface IDatabasesManagement
    {
        /// <summary>Gets or sets the name of the active database.</summary>
        string ActiveDatabaseName { get; set; }

        /// <summary>Gets the active diagnostics database.</summary>
        PmECUDiagnostics2Database ActiveDiagnosticsDatabase { get; }

        /// <summary>Gets the database configurations.</summary>
        PmECUDiagnostics2DatabaseConfigurations DiagnosticsDatabases { get; }

        /// <summary>Deselects the project running on the device.</summary>
        void DeselectRunningProject();
    }
}
