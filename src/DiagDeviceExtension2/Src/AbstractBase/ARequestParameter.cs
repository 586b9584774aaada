/*
 * Adds the request-side data to the base parameter: physical and internal default values,
 * encoding, enumeration and fixed values, and the key, read-only and constant flags. The
 * constructor hands the descriptive fields and the current value to the base constructor and keeps
 * only these extra values itself.
 */
using torneTec.PlatformInterfaces.ECUDiagnostics2;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    public abstract partial class ARequestParameter : AParameter
    {
        public ARequestParameter(string shortName, string longName, string description,
            string displayName, string path, string shortPath, string semantic,
            ECUDiagnosticsParameterType parameterType,
            string deviceInternalDataType, string unit, object value,
            string physicalDefaultValue, string internalDefaultValue,
            object encodingValue, object enumValue,
            object fixedValue, bool isKEYParameter, bool isReadOnly, bool isConstant,
            int platformCookie)
            : base(shortName, longName, description, displayName, path, shortPath, semantic,
            parameterType, deviceInternalDataType, unit, value, platformCookie)
        {
            // Both default values are stored as strings, while the encoding, enumeration and fixed
            // values stay untyped objects exactly as supplied.
            this.physicalDefaultValue_ = physicalDefaultValue;
            this.internalDefaultValue_ = internalDefaultValue;
            this.encodingValue_ = encodingValue;
            this.enumValue_ = enumValue;
            this.fixedValue_ = fixedValue;
            this.isKEYParameter_ = isKEYParameter;
            this.isReadOnly_ = isReadOnly;
            this.isConstant_ = isConstant;
        }
    }

}
