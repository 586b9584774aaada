using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_MULITPLE_USERSTRING_DETECTION_CAL_HUB message.
    /// </summary>
    public class IDS_MULITPLE_USERSTRING_DETECTION_CAL_HUB : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_MULITPLE_USERSTRING_DETECTION_CAL_HUB"/> class.
        /// </summary>
        public IDS_MULITPLE_USERSTRING_DETECTION_CAL_HUB(object param1) : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 911;
            this.DialogFormat = DialogFormat.ShowModeless;
            // This is the sibling of code 910, used for the DCI_CAN1 case. Both take one argument,
            // added unchecked, and must keep distinct codes.
            base.AddParameter(param1);
        }
    }
}
