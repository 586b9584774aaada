using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_MULITPLE_USERSTRING_DETECTION_DCI_CAN1 message.
    /// </summary>
    public class IDS_MULITPLE_USERSTRING_DETECTION_DCI_CAN1 : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_MULITPLE_USERSTRING_DETECTION_DCI_CAN1"/> class.
        /// </summary>
        public IDS_MULITPLE_USERSTRING_DETECTION_DCI_CAN1(object param1) : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 910;
            this.DialogFormat = DialogFormat.ShowModeless;
            // Code 910 pairs with 911, which is used for the CAL_HUB case. The single argument is
            // added exactly as the caller supplies it.
            base.AddParameter(param1);
        }
    }
}
