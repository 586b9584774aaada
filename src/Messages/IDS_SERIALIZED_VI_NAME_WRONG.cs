using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_SERIALIZED_VI_NAME_WRONG message.
    /// </summary>
    public class IDS_SERIALIZED_VI_NAME_WRONG : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_SERIALIZED_VI_NAME_WRONG"/> class.
        /// </summary>
        public IDS_SERIALIZED_VI_NAME_WRONG() : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            // No parameters are taken, so the wrong name itself is not attached. 903 must stay
            // unique among the 900-range codes.
            this.MessageCode = 903;
            this.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
