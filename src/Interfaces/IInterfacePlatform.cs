namespace torneTec.PlatformObjects.ECUDiagnostics2.Interfaces
{
    /// <summary>
    /// The hardware interface platform of a logical link.
    /// </summary>
    public interface IInterfacePlatform
    {
        /// <summary>Writes the interface values of the logical link into its flag tracker.</summary>
        void UpdateLogicalLinkFlagTracker();
    }
}
