/*
 * Builds error message 728 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_ERROR_WHILE_CONVERTING_VALUE_TO_STRING : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Error description</param>
        public IDS_ERROR_WHILE_CONVERTING_VALUE_TO_STRING(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 728;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The value is added last, after every fixed property is set, and is passed as object
            // without conversion or check.
            base.AddParameter(param1);
        }
    }
}
