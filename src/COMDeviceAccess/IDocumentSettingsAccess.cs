using System.Linq;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Document interface
    /// </summary>
    public interface IDocumentSettingsAccess
    {
        /// <summary>
        /// Reads integer value from the configuration.
        /// </summary>
        /// <param name="name">Name of the parameter.</param>
        /// <param name="defaultValue">Default value, if the value is missing.</param>
        /// <returns>Read value.</returns>
        int ReadIntConfigurationValue(string name, int defaultValue);

        /// <summary>
        /// Writes the value into configuration
        /// </summary>
        /// <param name="name">Name of the parameter.</param>
        /// <param name="value">Value to store.</param>
        void WriteIntConfigurationValue(string name, int value);
    }
}
