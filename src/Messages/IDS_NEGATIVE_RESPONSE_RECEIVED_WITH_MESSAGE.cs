/*
 * Builds error message 730 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_NEGATIVE_RESPONSE_RECEIVED_WITH_MESSAGE : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">message text</param>
        public IDS_NEGATIVE_RESPONSE_RECEIVED_WITH_MESSAGE(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            // Settings and the single parameter match the class using code 608; this code is what
            // distinguishes the two.
            base.MessageCode = 730;
            base.DialogFormat = DialogFormat.ShowModeless;
            base.AddParameter(param1);
        }
    }
}
