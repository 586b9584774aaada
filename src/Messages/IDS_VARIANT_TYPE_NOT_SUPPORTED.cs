/*
 * Builds error message 722 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_VARIANT_TYPE_NOT_SUPPORTED : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Type</param>
        public IDS_VARIANT_TYPE_NOT_SUPPORTED(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 722;
            base.DialogFormat = DialogFormat.ShowModeless;
            // param1 is forwarded as given; the constructor puts no limit on its type or value.
            base.AddParameter(param1);
        }
    }
}
