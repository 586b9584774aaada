using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    public abstract partial class AParameter : AUniqueIdentifiableObject
    {
        #region consturctors
        /// <summary>
        /// Stores the parameter-specific values as given; shared naming fields go to the base
        /// constructor.
        /// </summary>
        public AParameter(string shortName, string longName, string description, 
            string displayName, string path, string shortPath, 
            string semantic, ECUDiagnosticsParameterType parameterType, 
            string deviceInternalDataType, string unit,
            object value, int platformCookie)
            : base(shortName, longName, description, displayName, path, shortPath, platformCookie)
        {
            this.semantic_ = semantic;
            this.parameterType_ = parameterType;
            this.unit_ = unit;
            // Only the reference is stored, so later changes to a mutable value object are visible
            // through this parameter.
            this.value_ = value;
            this.deviceInternalDataType_ = deviceInternalDataType;
        }
        #endregion

        #region private system methods
        /// <summary>
        /// Updates the parameter.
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
        public override void UpdateValues( string shortName, string longName, string description, string displayName, string path,
            string shortPath, string semantic, ECUDiagnosticsParameterType type, 
            string deviceInternalDataType, string unit, object value)
        {
            // Naming fields are updated through the base first, then the parameter-specific fields
            // are overwritten. Every field is replaced, including with null.
            base.UpdateValues(shortName, longName, description, displayName, path, shortPath);
            this.semantic_ = semantic;
            this.parameterType_ = type;
            this.unit_ = unit;
            this.value_ = value;
            this.deviceInternalDataType_ = deviceInternalDataType;
        }
        #endregion

	
    }
}
