using System.ComponentModel;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid
{
    /// <summary>
    /// The logical link selection as the platform's property grid shows it, with its active logical links.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LogicalLinkSelectionPropertyGrid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalLinkSelectionPropertyGrid"/> class.
        /// </summary>
        /// <param name="logicalLinkSelection">The logical link selection of the selected vehicle.</param>
        /// <param name="uiHelper">The UI helper.</param>
        /// <param name="deviceStateAccess">The access to the device state.</param>
        /// <param name="displayDefaultsChanged">The source of the display defaults changed event.</param>
        public LogicalLinkSelectionPropertyGrid(PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection, IuiHelper uiHelper,
            IDeviceStateAccess deviceStateAccess, IDisplayDefaultsChanged displayDefaultsChanged)
        {
            ActiveLogicalLinksList = new ActiveLogicalLinksPropertyGrid(logicalLinkSelection);
        }

        /// <summary>
        /// Gets the active logical links.
        /// </summary>
        public ActiveLogicalLinksPropertyGrid ActiveLogicalLinksList { get; }

        public override string ToString()
        {
            return ActiveLogicalLinksList.ToString();
        }
    }

    /// <summary>
    /// The active logical links of a logical link selection as the platform's property grid shows them.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ActiveLogicalLinksPropertyGrid
    {
        private readonly PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveLogicalLinksPropertyGrid"/> class.
        /// </summary>
        /// <param name="logicalLinkSelection">The logical link selection.</param>
        public ActiveLogicalLinksPropertyGrid(PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection)
        {
            this.logicalLinkSelection = logicalLinkSelection;
        }

        /// <summary>
        /// Gets the property grid object of an active logical link.
        /// </summary>
        /// <param name="logicalLinkName">The short name of the logical link.</param>
        /// <returns>The property grid object of the logical link, or null if it is not active.</returns>
        public ActiveLogicalLinkPropertyGrid GetPropertyGridLogicalLink(string logicalLinkName)
        {
            PmECUDiagnostics2ActiveLogicalLinks activeLogicalLinks = logicalLinkSelection.ActiveLogicalLinks;
            return activeLogicalLinks.Contains(logicalLinkName) ? new ActiveLogicalLinkPropertyGrid(activeLogicalLinks.Item(logicalLinkName)) : null;
        }

        public override string ToString()
        {
            return logicalLinkSelection.ActiveLogicalLinks.Count.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
