using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_START_DIAG_DEVICE_ERRORS message.
    /// </summary>
    public class IDS_START_DIAG_DEVICE_ERRORS : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_START_DIAG_DEVICE_ERRORS"/> class.
        /// </summary>
        public IDS_START_DIAG_DEVICE_ERRORS() : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            // 900 is the first 900-range code. This message takes no parameters, unlike 902, 904,
            // 907, 910 and 911 nearby.
            this.MessageCode = 900;
            this.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
