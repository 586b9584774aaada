/*
 * Builds error message 726 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_STRING_TO_VALUEPTR : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Details</param>
        public IDS_STRING_TO_VALUEPTR(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 726;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The argument is typed as object and passed on unchanged after the fixed settings.
            base.AddParameter(param1);
        }
    }
}
