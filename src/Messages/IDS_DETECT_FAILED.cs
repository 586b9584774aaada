using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_DETECT_FAILED message.
    /// </summary>
    public class IDS_DETECT_FAILED : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_DETECT_FAILED"/> class.
        /// </summary>
        public IDS_DETECT_FAILED() : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            // Code 908 appears once among these messages. Reusing it would leave two messages with
            // the same module, sub-module and code.
            this.MessageCode = 908;
            this.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
