/*
 * Builds error message 608 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_NEGATIVE_RESPONSE_RECEIVED : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Message text</param>
        public IDS_NEGATIVE_RESPONSE_RECEIVED(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 608;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The single argument is added last, after the fixed identifying values, with no type
            // or null check.
            base.AddParameter(param1);
        }
    }
}
