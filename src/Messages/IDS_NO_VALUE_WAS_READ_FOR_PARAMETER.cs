/*
 * Builds error message 717 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_NO_VALUE_WAS_READ_FOR_PARAMETER : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Parameter name</param>
        public IDS_NO_VALUE_WAS_READ_FOR_PARAMETER(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 717;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The argument is forwarded unchanged as an object, so null or any other value reaches
            // AddParameter.
            base.AddParameter(param1);
        }
    }
}
