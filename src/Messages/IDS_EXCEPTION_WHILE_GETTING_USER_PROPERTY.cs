/*
 * Builds error message 716 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_EXCEPTION_WHILE_GETTING_USER_PROPERTY : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Property name</param>
        public IDS_EXCEPTION_WHILE_GETTING_USER_PROPERTY(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 716;
            base.DialogFormat = DialogFormat.ShowModeless;
            // Whatever object the caller passes, null included, is handed to AddParameter
            // unchanged.
            base.AddParameter(param1);
        }
    }
}
