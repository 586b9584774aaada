using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_EVALUATE_READ_DTC_DATA message.
    /// </summary>
    public class IDS_EVALUATE_READ_DTC_DATA : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_EVALUATE_READ_DTC_DATA"/> class.
        /// </summary>
        public IDS_EVALUATE_READ_DTC_DATA() : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            // 905 is one of this module's 900-range codes, 900 to 911, each used once. This
            // message adds no parameters.
            this.MessageCode = 905;
            this.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
