using System.ComponentModel;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid
{
    /// <summary>
    /// The active diagnostics database as the platform's property grid shows it.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ActiveDiagnosticsDatabasePropertyGrid
    {
        private readonly PmECUDiagnostics2Database database;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveDiagnosticsDatabasePropertyGrid"/> class.
        /// </summary>
        /// <param name="database">The active database.</param>
        /// <param name="uiHelper">The UI helper.</param>
        /// <param name="deviceStateAccess">The access to the device state.</param>
        public ActiveDiagnosticsDatabasePropertyGrid(PmECUDiagnostics2Database database, IuiHelper uiHelper, IDeviceStateAccess deviceStateAccess)
        {
            this.database = database;
        }

        public override string ToString()
        {
            return database.ActiveName;
        }
    }
}
