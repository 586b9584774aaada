/*
 * Builds error message 712 for the ECUDiagnostics2 module, shown modelessly, with one
 * caller-supplied value attached as its parameter.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    public class IDS_MEMORY_ALLOCATION_FAILED : BaseMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="param1">Property name</param>
        public IDS_MEMORY_ALLOCATION_FAILED(object param1) : base(Severity.Error)
        {
            base.ModuleName = "ECUDiagnostics2";
            base.MainModuleNumber = 6;
            base.SubModuleNumber = 340;
            base.MessageCode = 712;
            base.DialogFormat = DialogFormat.ShowModeless;
            // The value is forwarded as given, so any object, null included, reaches AddParameter.
            base.AddParameter(param1);
        }
    }
}
