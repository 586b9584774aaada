namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Connection information of a logical link.
    /// </summary>
    public struct LogicalLinkConnectionInfo
    {
        public int CanChannel;
        public string CanInterface;
        public int CanInterfaceType;
        /// <summary>
        /// A default struct leaves this null; InitData sets it to an empty string.
        /// </summary>
        public string ComPort;
        public string OfflineUserID;
        public bool Valid;

        /// <summary>
        /// Initializes the connection information with default values.
        /// </summary>
        /// <param name="info">The connection information to initialize.</param>
        public static void InitData(out LogicalLinkConnectionInfo info)
        {
            // An out parameter requires every field to be assigned before returning, so a new
            // field must also be set here.
            info.Valid = false;
            info.ComPort = string.Empty;
            info.CanChannel = 0;
            info.OfflineUserID = string.Empty;
            info.CanInterface = string.Empty;
            info.CanInterfaceType = 0;
        }
    }
}
