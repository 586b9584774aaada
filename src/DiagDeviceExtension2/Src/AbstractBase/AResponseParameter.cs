using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformManagement.Automation;
namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    public abstract partial class AResponseParameter : AParameter
    {
        /// <summary>
        /// Shared parameter data goes to AParameter; only the error information is kept here.
        /// </summary>
        public AResponseParameter(string shortName, string longName, string description,
            string displayName, string path, string shortPath, string semantic,
            ECUDiagnosticsParameterType parameterType,
            string deviceInternalDataType, string Unit,
            object value, PmECUDiagnostics2ErrorInformation errorInformation, int platformCookie)
            : base(shortName, longName, description, displayName, path, shortPath, semantic,
            parameterType, deviceInternalDataType, Unit, value, platformCookie)
        {
            this.errorInformation_ = errorInformation;
        }



        #region private system methods
        /// <summary>
        /// Updates the response parameter.
        /// </summary>
        /// <param name="shortName">The name of the value.</param>
        /// <param name="longName">The long name of the value.</param>
        /// <param name="description">Description of the value.</param>
        /// <param name="displayName">DisplayName of the value.</param>
        /// <param name="path">The path of the value.</param>
        /// <param name="shortPath">The short path of the value.</param>
        /// <param name="semantic">The semantic of the value.</param>
        /// <param name="type">The type of the value.</param>
        /// <param name="deviceInternalDataType">The device internal data ype of the value.</param>
        /// <param name="unit">The unit of the value.</param>
        /// <param name="value">The value variable of the value.</param>
        /// <param name="errorInformation">The error information.</param>
        public override void UpdateValues( string shortName, string longName, string description, string displayName, string path,
            string shortPath, string semantic, ECUDiagnosticsParameterType type, string deviceInternalDataType,
            string unit, object value, PmECUDiagnostics2ErrorInformation errorInformation)
        {
            // Base fields are updated first, then the error information is replaced. Passing null
            // clears it.
            base.UpdateValues( shortName, longName, description, displayName, path,
            shortPath, semantic, type, deviceInternalDataType, unit, value);
            this.errorInformation_ = errorInformation;

        }
        #endregion

    }
}
