/*
 * Builds error message 704 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_READ_OPERATION_FAILED : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Details</param>
        public IDS_READ_OPERATION_FAILED(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 704;
            base.DialogFormat = DialogFormat.ShowModeless;
            // Unlike the class using code 708, this message carries a caller-supplied value,
            // passed on as given.
            base.AddParameter(param1);
        }
    }
}
