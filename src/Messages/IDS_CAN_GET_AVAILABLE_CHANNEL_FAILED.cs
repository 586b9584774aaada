using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_CAN_GET_AVAILABLE_CHANNEL_FAILED message.
    /// </summary>
    public class IDS_CAN_GET_AVAILABLE_CHANNEL_FAILED : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_CAN_GET_AVAILABLE_CHANNEL_FAILED"/> class.
        /// </summary>
        public IDS_CAN_GET_AVAILABLE_CHANNEL_FAILED() : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            // Code 909 is used by no other message here with module 6 and sub-module 340, so a new
            // message needs a fresh code.
            this.MessageCode = 909;
            this.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
