/*
 * Builds error message 604 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_RESULT_HAS_ERROR : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Error Description</param>
        public IDS_RESULT_HAS_ERROR(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 604;
            base.DialogFormat = DialogFormat.ShowModeless;
            // Any object, null included, is passed on unchanged; this constructor neither formats
            // nor validates it.
            base.AddParameter(param1);
        }
    }
}
