using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_START_CYCLIC_TIMER_FAILED message.
    /// </summary>
    public class IDS_START_CYCLIC_TIMER_FAILED : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_START_CYCLIC_TIMER_FAILED"/> class.
        /// </summary>
        public IDS_START_CYCLIC_TIMER_FAILED(object param1) : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 902;
            this.DialogFormat = DialogFormat.ShowModeless;
            // One argument is added, as given and unchecked. 902 sits next to 900, the
            // parameter-less start-device error, in the 900 range.
            base.AddParameter(param1);
        }
    }
}
