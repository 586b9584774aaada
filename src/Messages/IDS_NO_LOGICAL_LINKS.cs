using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_NO_LOGICAL_LINKS message.
    /// </summary>
    public class IDS_NO_LOGICAL_LINKS : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_NO_LOGICAL_LINKS"/> class.
        /// </summary>
        public IDS_NO_LOGICAL_LINKS() : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            // 901 covers the case of no links at all. 904 is the separate one-argument code for a
            // single link that was not found.
            this.MessageCode = 901;
            this.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
