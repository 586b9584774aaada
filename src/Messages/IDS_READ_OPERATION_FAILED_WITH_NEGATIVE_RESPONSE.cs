/*
 * Builds error message 719 for the ECUDiagnostics2 module, shown modelessly, with two
 * caller-supplied values attached as parameters.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_READ_OPERATION_FAILED_WITH_NEGATIVE_RESPONSE : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Parameter name</param>
        /// <param name="param2">Details</param>
        public IDS_READ_OPERATION_FAILED_WITH_NEGATIVE_RESPONSE(object param1, object param2) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 719;
            base.DialogFormat = DialogFormat.ShowModeless;
            // param1 is always added before param2; changing the call order would change the order
            // in which the message holds the two values.
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
}
