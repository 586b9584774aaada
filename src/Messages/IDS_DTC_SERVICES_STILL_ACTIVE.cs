using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Represents the IDS_DTC_SERVICES_STILL_ACTIVE message.
    /// </summary>
    public class IDS_DTC_SERVICES_STILL_ACTIVE : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="torneTec.PlatformObjects.ECUDiagnostics2.Messages.IDS_DTC_SERVICES_STILL_ACTIVE"/> class.
        /// </summary>
        public IDS_DTC_SERVICES_STILL_ACTIVE(object param1, object param2) : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 907;
            this.DialogFormat = DialogFormat.ShowModeless;
            // Both parameters are added in argument order, param1 then param2. Swapping these two
            // calls swaps which value is added first.
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
}
