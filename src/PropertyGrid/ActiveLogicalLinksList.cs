using System;
using System.ComponentModel;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.PlatformObjects.ECUDiagnostics2.PropertyGrid
{
    /// <summary>
    /// The active logical links, as the property grid lists them.
    /// </summary>
    [LocalizableDisplayName(@"PROPERTY_LOGICAL_LINK_SELECTION_SELECTED_LOGICAL_LINKS_DISPLAY_NAME", DiagDeviceExtension2Resources.ResourceManagerName, DiagDeviceExtension2Resources.CatalogResourceName)]
    public class ActiveLogicalLinksList : IPropertyGridBaseList
    {
        /// <summary>
        /// Count and Item read ActiveLogicalLinks on each call, so the list follows changes to the
        /// selection.
        /// </summary>
        private readonly PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveLogicalLinksList"/> class.
        /// </summary>
        /// <param name="logicalLinkSelection">The selection whose active logical links are listed.</param>
        public ActiveLogicalLinksList(PmECUDiagnostics2LogicalLinkSelection logicalLinkSelection)
        {
            this.logicalLinkSelection = logicalLinkSelection;
        }

        /// <summary>
        /// Gets the number of active logical links.
        /// </summary>
        [Browsable(false)]
        public int Count => this.logicalLinkSelection.ActiveLogicalLinks.Count;

        /// <summary>
        /// Gets the type of the listed items.
        /// </summary>
        [Browsable(false)]
        public Type ListItemType => typeof(ActiveLogicalLinkPropertyGrid);

        /// <summary>
        /// Gets an active logical link for the property grid.
        /// </summary>
        /// <param name="logicalLinkShortName">The short name of the logical link.</param>
        /// <returns>The logical link as the property grid shows it.</returns>
        public ActiveLogicalLinkPropertyGrid GetPropertyGridLogicalLink(string logicalLinkShortName)
        {
            // A new wrapper on each call. What an unknown short name gives is decided by
            // ActiveLogicalLinks.Item.
            return new ActiveLogicalLinkPropertyGrid(this.logicalLinkSelection.ActiveLogicalLinks.Item(logicalLinkShortName));
        }

        /// <summary>
        /// Gets the active logical link at an index for the property grid.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The logical link as the property grid shows it.</returns>
        public object Item(int index)
        {
            // Two reads of the same index give two distinct wrappers of the same link.
            return new ActiveLogicalLinkPropertyGrid(this.logicalLinkSelection.ActiveLogicalLinks.Item(index));
        }

        public override string ToString()
        {
            // With no active links the array is empty and the summary is an empty string. Links
            // shown as "A" and "B" give "A, B".
            var names = new string[this.Count];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = this.Item(i).ToString();
            }

            return string.Join(", ", names);
        }
    }
}
