using System.ComponentModel;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.PropertyGrid
{
    /// <summary>
    /// An active logical link as the platform's property grid shows it: by its display name, with the image of its type.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ActiveLogicalLinkPropertyGrid
    {
        private readonly PmECUDiagnostics2ActiveLogicalLink logicalLink;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveLogicalLinkPropertyGrid"/> class.
        /// </summary>
        /// <param name="logicalLink">The active logical link.</param>
        public ActiveLogicalLinkPropertyGrid(PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            this.logicalLink = logicalLink;
        }

        /// <summary>
        /// Gets the type of the logical link.
        /// </summary>
        [Browsable(false)]
        public ECUDiagnosticsLogicalLinkType Type => logicalLink.Type;

        public override string ToString()
        {
            return logicalLink.DisplayName;
        }
    }
}
