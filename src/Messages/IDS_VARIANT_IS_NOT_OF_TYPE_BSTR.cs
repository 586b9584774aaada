/*
 * Builds error message 723 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_VARIANT_IS_NOT_OF_TYPE_BSTR : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Type</param>
        public IDS_VARIANT_IS_NOT_OF_TYPE_BSTR(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 723;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The value is handed to AddParameter without conversion, so null or any other object
            // is accepted here.
            base.AddParameter(param1);
        }
    }
}
