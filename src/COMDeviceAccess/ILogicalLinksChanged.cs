namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Handler for changed logical links.
    /// </summary>
    public delegate void LogicalLinksChanged();

    /// <summary>
    /// Handler for a changed state of a logical link.
    /// </summary>
    /// <param name="logicalLinkShortName">The short name of the logical link.</param>
    public delegate void LogicalLinksStateChanged(string logicalLinkShortName);

    /// <summary>
    /// Source of the events that the logical links of the device or their states changed.
    /// </summary>
    public interface ILogicalLinksChanged
    {
        /// <summary>Occurs when the logical links changed.</summary>
        event LogicalLinksChanged LogicalLinksChangedEvent;

        /// <summary>Occurs when the state of a logical link changed.</summary>
        event LogicalLinksStateChanged LogicalLinksStateChangedEvent;
    }
}
