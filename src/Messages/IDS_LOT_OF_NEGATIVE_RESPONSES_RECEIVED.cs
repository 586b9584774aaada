using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_LOT_OF_NEGATIVE_RESPONSES_RECEIVED : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">message which shows how many negative responses the measurment has received</param>
        public IDS_LOT_OF_NEGATIVE_RESPONSES_RECEIVED(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 609;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The count of negative responses arrives already built into param1. This class does
            // no counting or formatting of its own.
            base.AddParameter(param1);
        }
    }
}
