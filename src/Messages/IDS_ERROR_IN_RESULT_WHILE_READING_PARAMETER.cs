/*
 * Builds error message 715 for the ECUDiagnostics2 module, shown modelessly, with two
 * caller-supplied values attached as parameters.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_ERROR_IN_RESULT_WHILE_READING_PARAMETER : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Property name</param>
        /// <param name="param2">Property value</param>
        public IDS_ERROR_IN_RESULT_WHILE_READING_PARAMETER(object param1, object param2) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 715;
            base.DialogFormat = DialogFormat.ShowModeless;
            // param1 is always added before param2, so swapping these two calls changes the order
            // in which the message holds its values.
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
}
