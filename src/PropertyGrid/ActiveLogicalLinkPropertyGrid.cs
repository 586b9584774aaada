/*
 * Presents an active logical link to the platform's property grid as a read-only expandable
 * object. Every property forwards to the wrapped link on each read, with no caching, so the grid
 * always shows the link's current values. There are no setters, so nothing is written back through
 * this class. ExpandableObjectConverter lets the grid unfold the properties under one row, and the
 * Editor attribute names ActiveLogicalLinkEditor as the UITypeEditor for the whole object. The
 * SortOrder values rise from ShortName (10) through LongName, Type and Protocol to
 * PhysicalConnection (50).
 */
using System.ComponentModel;
using System.Drawing.Design;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.Controls.PropertyGrid;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid
{
    /// <summary>
    /// An active logical link as the platform's property grid shows it, with the icon of its type.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Editor(typeof(ActiveLogicalLinkEditor), typeof(UITypeEditor))]
    public class ActiveLogicalLinkPropertyGrid
    {
        /// <summary>
        /// The only state; set once by the constructor and read by every property and by ToString.
        /// </summary>
        private readonly PmECUDiagnostics2ActiveLogicalLink logicalLink;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveLogicalLinkPropertyGrid"/> class.
        /// </summary>
        /// <param name="logicalLink">The active logical link.</param>
        public ActiveLogicalLinkPropertyGrid(PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            // Not checked for null; with a null link each property read and ToString would throw.
            this.logicalLink = logicalLink;
        }

        /// <summary>
        /// Gets the long name.
        /// </summary>
        [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_LONG_NAME_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_LOGICAL_LINK_SELECTION_LONG_NAME_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(20)]
        public string LongName => this.logicalLink.LongName;

        /// <summary>
        /// Gets the physical connection.
        /// </summary>
        [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_PHYSICAL_CONNECTION_DISPLAY_NAME_READ_ONLY", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_LOGICAL_LINK_SELECTION_PHYSICAL_CONNECTION_DESCRIPTION_READ_ONLY", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(50)]
        public ECUDiagnosticsPhysicalConnection PhysicalConnection => this.logicalLink.PhysicalConnection;

        /// <summary>
        /// Gets the protocol.
        /// </summary>
        [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_PROTOCOL_DISPLAY_NAME_READ_ONLY", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_LOGICAL_LINK_SELECTION_PROTOCOL_DESCRIPTION_READ_ONLY", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(40)]
        public ECUDiagnosticsProtocol Protocol => this.logicalLink.Protocol;

        /// <summary>
        /// Gets the short name.
        /// </summary>
        [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_SHORT_NAME_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_LOGICAL_LINK_SELECTION_SHORT_NAME_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(10)]
        public string ShortName => this.logicalLink.ShortName;

        /// <summary>
        /// Gets the type of the logical link.
        /// </summary>
        [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_TYPE_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [LocalizableDescription(@"PROPERTY_LOGICAL_LINK_SELECTION_TYPE_DESCRIPTION", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
        [SortOrder(30)]
        public ECUDiagnosticsLogicalLinkType Type => this.logicalLink.Type;

        /// <summary>
        /// Uses the link's DisplayName, a separate member from ShortName and LongName, as the
        /// object's text in the grid.
        /// </summary>
        public override string ToString()
        {
            return this.logicalLink.DisplayName;
        }
    }
}
