using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_CREATE_MEASURE_DATA_MANAGEMENT_FAILED message.
    /// </summary>
    public class IDS_CREATE_MEASURE_DATA_MANAGEMENT_FAILED : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_CREATE_MEASURE_DATA_MANAGEMENT_FAILED"/> class.
        /// </summary>
        public IDS_CREATE_MEASURE_DATA_MANAGEMENT_FAILED() : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            // 906 is one of this module's 900-range codes. If it changes, it must not collide with
            // any sibling message in sub-module 340.
            this.MessageCode = 906;
            this.DialogFormat = DialogFormat.ShowModeless;
        }
    }
}
