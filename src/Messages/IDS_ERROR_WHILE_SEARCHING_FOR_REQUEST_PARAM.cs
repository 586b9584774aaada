/*
 * Builds error message 729 for the ECUDiagnostics2 module, shown modelessly, with two
 * caller-supplied values attached as parameters.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_ERROR_WHILE_SEARCHING_FOR_REQUEST_PARAM : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Paraeter name</param>
        /// <param name="param2">Dummy value/details</param>
        public IDS_ERROR_WHILE_SEARCHING_FOR_REQUEST_PARAM(object param1, object param2) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 729;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The values are added in argument order, param1 first; both are plain objects, so
            // nothing here checks their types or nulls.
            base.AddParameter(param1);
            base.AddParameter(param2);        }
    }
}
