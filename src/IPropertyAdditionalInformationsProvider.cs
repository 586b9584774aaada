using System.Collections.Generic;
using System.Drawing;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Interface to provide additional information, like errors, warning oder informations,
    /// shown besides the representation of its value within a property grid.
    /// </summary>
    public interface IPropertyAdditionalInformationsProvider
    {
        /// <summary>
        /// Gets a list of additional custom informations (a set of image and text), specified by <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property the informations will be requested from (displayed within the property grid).</param>
        /// <returns>A list of custom informations (a set of image and text), specified by <paramref name="propertyName"/>.</returns>
        IEnumerable<System.Tuple<Image, string>> GetCustomInformations(string propertyName);

        /// <summary>
        /// Gets a list of additional custom errors, specified by <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property the errors will be requested from (displayed within the property grid).</param>
        /// <returns>A list of additional custom errors, specified by <paramref name="propertyName"/>.</returns>
        IEnumerable<string> GetErrors(string propertyName);

        /// <summary>
        /// Gets a list of additional custom informations, specified by <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property the informations will be requested from (displayed within the property grid).</param>
        /// <returns>A list of custom informations, specified by <paramref name="propertyName"/>.</returns>
        IEnumerable<string> GetInformations(string propertyName);

        /// <summary>
        /// Gets a list of additional custom warnings, specified by <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property the warnings will be requested from (displayed within the property grid).</param>
        /// <returns>A list of additional custom warnings, specified by <paramref name="propertyName"/>.</returns>
        IEnumerable<string> GetWarnings(string propertyName);
    }
}
