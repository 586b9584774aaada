using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Message: Ambiguous comparams were detected for a logical link.
    /// </summary>
    public class IDS_AMBIGOUS_COMPARAMS_DETECTED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_AMBIGOUS_COMPARAMS_DETECTED(object logicalLinkName, object comparams)
            : base(Severity.Warning)
        {
            // Every message in this file has this module name, main module 6 and submodule 340, so
            // only MessageCode tells the messages apart.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Codes run consecutively from 1151 to 1209 in this file, one per class and none
            // shared; the next unused code in the run is 1210.
            MessageCode = 1151;
            DialogFormat = DialogFormat.MessageBox;

            // Parameters are appended in call order, so moving a call changes the position each
            // value is stored at; here the link name comes first and the comparams second.
            AddParameter(logicalLinkName);
            AddParameter(comparams);
        }
    }

    /// <summary>
    /// Message: Ambiguous comparams were detected for a logical link of an ODX 2.2.0 database.
    /// </summary>
    public class IDS_AMBIGOUS_COMPARAMS_DETECTED_ODX_2_2_0 : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_AMBIGOUS_COMPARAMS_DETECTED_ODX_2_2_0(object logicalLinkName, object comparams)
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Same severity, dialog and parameters as 1151; only the code separates the ODX 2.2.0
            // case.
            MessageCode = 1152;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(logicalLinkName);
            AddParameter(comparams);
        }
    }

    /// <summary>
    /// Message: The flash session was canceled.
    /// </summary>
    public class IDS_CANCEL_FLASH_SESSION : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_CANCEL_FLASH_SESSION(object text)
            : base(Severity.Info)
        {
            // One of three Info messages in this file, along with 1158 and 1189.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1153;
            // Uses DialogFormat.None, as does the other parameterised Info message, 1158; 1189 is
            // the only Info message with a MessageBox.
            DialogFormat = DialogFormat.None;

            AddParameter(text);
        }
    }

    /// <summary>
    /// Message: Asks whether the ODX version shall be changed.
    /// </summary>
    public class IDS_CHANGE_ODX_VERSION : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_CHANGE_ODX_VERSION()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1154;
            // One of three OkCancel messages, with 1180 and 1181; all three are Warnings and take
            // no parameters.
            DialogFormat = DialogFormat.OkCancel;
        }
    }

    /// <summary>
    /// Message: Collects the results of the comparam correctness check.
    /// </summary>
    public class IDS_CHECK_COMPARAM_CORRECTNESS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_CHECK_COMPARAM_CORRECTNESS()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Takes no parameters even though it is meant to collect results, so nothing beyond
            // the code is attached at construction.
            MessageCode = 1155;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Message: A comparam has an error.
    /// </summary>
    public class IDS_COMPARAM_ERROR : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_COMPARAM_ERROR(object comparamShortName, object errorText)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Error severity with a MessageBox; the comparam short name always comes before the
            // error text.
            MessageCode = 1156;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(comparamShortName);
            AddParameter(errorText);
        }
    }

    /// <summary>
    /// Message: The comparam specification of a logical link contains errors.
    /// </summary>
    public class IDS_COMPARAM_SPECIFICATION_CONTAINS_ERROR : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_COMPARAM_SPECIFICATION_CONTAINS_ERROR(object logicalLinkName)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1157;
            // Takes only the logical link name, with no error text, unlike 1156.
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(logicalLinkName);
        }
    }

    /// <summary>
    /// Message: Informs about the comparams of a comparam specification file.
    /// </summary>
    public class IDS_COMPARAM_SPEC_INFOS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_COMPARAM_SPEC_INFOS(object fileName, object comparams, object comparamsWithPduApiNames, object comparamsWithIsoNames)
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1158;
            DialogFormat = DialogFormat.None;

            // Four parameters in fixed order: the file name first, then the general comparams,
            // then those with PDU API names, then those with ISO names.
            AddParameter(fileName);
            AddParameter(comparams);
            AddParameter(comparamsWithPduApiNames);
            AddParameter(comparamsWithIsoNames);
        }
    }

    /// <summary>
    /// Message: A comparam value cannot be set.
    /// </summary>
    public class IDS_COMPARAM_VALUE_CANNOT_BE_SET : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_COMPARAM_VALUE_CANNOT_BE_SET(object errorText)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1159;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(errorText);
        }
    }

    /// <summary>
    /// Message: The conversion from the entered string is not supported.
    /// </summary>
    public class IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED(object value, object typeName, object targetTypeName, object parameterName)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1160;
            // A MessageBox Error whose four parameters are the entered value, its type name, the
            // target type name and the parameter name, in that order.
            DialogFormat = DialogFormat.MessageBox;

            // The entered value goes first and the parameter name last, the reverse of 1184, where
            // the parameter name is second.
            AddParameter(value);
            AddParameter(typeName);
            AddParameter(targetTypeName);
            AddParameter(parameterName);
        }
    }

    /// <summary>
    /// Message: The service for DTC handling could not be created.
    /// </summary>
    public class IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_CREATE_SERVICE_FOR_DTC_HANDLING_FAILED(object serviceKind, object logicalLinkName)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1161;
            // An Error that still uses DialogFormat.None, as do 1166, 1169, 1170, 1174, 1195 and
            // 1204.
            DialogFormat = DialogFormat.None;

            // The service kind precedes the logical link name.
            AddParameter(serviceKind);
            AddParameter(logicalLinkName);
        }
    }

    /// <summary>
    /// Message: The database was rolled back after an error.
    /// </summary>
    public class IDS_DATABASE_ROLLBACK : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DATABASE_ROLLBACK(object databaseName, object errorText)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1162;
            DialogFormat = DialogFormat.MessageBox;

            // The database name comes before the error text, the same order as 1172.
            AddParameter(databaseName);
            AddParameter(errorText);
        }
    }

    /// <summary>
    /// Message: The device is not configured.
    /// </summary>
    public class IDS_DEVICE_NOT_CONFIGURED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DEVICE_NOT_CONFIGURED()
            : base(Severity.Error)
        {
            // No parameters, so the message carries no device identification.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1163;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The database files have different ODX versions.
    /// </summary>
    public class IDS_DIFFERENT_ODX_VERSION : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DIFFERENT_ODX_VERSION()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // No parameters, so the conflicting files or versions are not attached.
            MessageCode = 1164;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The display mode is not supported for the parameter.
    /// </summary>
    public class IDS_DISPLAY_MODE_NOT_SUPPORTED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DISPLAY_MODE_NOT_SUPPORTED(object displayMode, object typeName, object parameterName)
            : base(Severity.Error)
        {
            // Takes the type name between display mode and parameter name; 1198 has no type name
            // and only two parameters.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1165;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(displayMode);
            AddParameter(typeName);
            AddParameter(parameterName);
        }
    }

    /// <summary>
    /// Message: The result of the diagnostic system has an error.
    /// </summary>
    public class IDS_DSYSTEM_RESULT_HAS_ERROR : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DSYSTEM_RESULT_HAS_ERROR(object serviceName, object errorDetails)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1166;
            // DialogFormat.None although the severity is Error.
            DialogFormat = DialogFormat.None;

            AddParameter(serviceName);
            AddParameter(errorDetails);
        }
    }

    /// <summary>
    /// Message: Shows the given text.
    /// </summary>
    public class IDS_EMPTY_STRING : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_EMPTY_STRING(object text)
            : base(Severity.Error)
        {
            // Its single parameter is the caller's text, and it is raised at Error severity with a
            // MessageBox.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1167;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(text);
        }
    }

    /// <summary>
    /// Message: An error occurred during the update.
    /// </summary>
    public class IDS_ERROR_BY_UPDATE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_BY_UPDATE()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1168;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The comparam specification information could not be read.
    /// </summary>
    public class IDS_ERROR_COMPARAM_SEC_INFO : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_COMPARAM_SEC_INFO()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // No parameters and DialogFormat.None, the same combination as 1155, 1187 and 1206.
            MessageCode = 1169;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Message: The active comparam values could not be read.
    /// </summary>
    public class IDS_ERROR_COM_PARAM_ACTIVE_VALUES : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_COM_PARAM_ACTIVE_VALUES(object logicalLinkName, object errorText)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // DialogFormat.None; the logical link name precedes the error text.
            MessageCode = 1170;
            DialogFormat = DialogFormat.None;

            AddParameter(logicalLinkName);
            AddParameter(errorText);
        }
    }

    /// <summary>
    /// Message: The ODX database contains no vehicle information.
    /// </summary>
    public class IDS_ERROR_NO_VI_FOR_ODX : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_NO_VI_FOR_ODX()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // No parameters, so the affected database is not named.
            MessageCode = 1171;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The database name is invalid.
    /// </summary>
    public class IDS_ERROR_ODX_DATABASE_NAME_INVALID : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_ODX_DATABASE_NAME_INVALID(object databaseName, object errorText)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1172;
            // The database name precedes the error text.
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(databaseName);
            AddParameter(errorText);
        }
    }

    /// <summary>
    /// Message: The ODX template could not be selected.
    /// </summary>
    public class IDS_ERROR_ON_SELECT_ODX_TEMPLATE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_ON_SELECT_ODX_TEMPLATE()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1173;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: A response parameter could not be created.
    /// </summary>
    public class IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_WHILE_CREATE_RESPONSE_PARAMETER(object parameterPath, object errorText)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // DialogFormat.None; the parameter path precedes the error text.
            MessageCode = 1174;
            DialogFormat = DialogFormat.None;

            AddParameter(parameterPath);
            AddParameter(errorText);
        }
    }

    /// <summary>
    /// Message: The flash session could not be executed.
    /// </summary>
    public class IDS_EXECUTE_FLASH_SESSION : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_EXECUTE_FLASH_SESSION(object text)
            : base(Severity.Error)
        {
            // Error with a MessageBox, while 1153 for a cancelled session is Info with
            // DialogFormat.None; both take one text parameter.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1175;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(text);
        }
    }

    /// <summary>
    /// Message: The input parameters of the flash job could not be read.
    /// </summary>
    public class IDS_FLASH_DIALOG_GET_INPUT_PARAMETER : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DIALOG_GET_INPUT_PARAMETER()
            : base(Severity.Critical)
        {
            // The only Critical severity in this file.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1176;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: There is no flash data for the flash session.
    /// </summary>
    public class IDS_FLASH_DLG_NO_FLASHDATA_FOR_SESSION : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DLG_NO_FLASHDATA_FOR_SESSION()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // 1177, 1178 and 1179 are parameterless Warnings shown in a MessageBox, so none of
            // them names the session or logical link involved.
            MessageCode = 1177;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: No logical link is selected.
    /// </summary>
    public class IDS_FLASH_DLG_NO_LL_SELECTED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DLG_NO_LL_SELECTED()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1178;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: There is no flash session for the logical link.
    /// </summary>
    public class IDS_FLASH_DLG_NO_SESSION_FOR_LL : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DLG_NO_SESSION_FOR_LL()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1179;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: Asks whether the flash process shall be canceled.
    /// </summary>
    public class IDS_FLASH_DLG_WARNING_CANCEL_FLASH_PROCESS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DLG_WARNING_CANCEL_FLASH_PROCESS()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Like 1154 and 1181, a Warning with OkCancel; the user's answer decides how the
            // caller continues.
            MessageCode = 1180;
            DialogFormat = DialogFormat.OkCancel;
        }
    }

    /// <summary>
    /// Message: Asks whether the flash programming shall be executed.
    /// </summary>
    public class IDS_FLASH_DLG_WARNING_EXECUTE_FLASH_PRG : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DLG_WARNING_EXECUTE_FLASH_PRG()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1181;
            DialogFormat = DialogFormat.OkCancel;
        }
    }

    /// <summary>
    /// Message: Duplicate DoIP entities were found.
    /// </summary>
    public class IDS_FOUND_DUPLICATE_DOIP_ENTITIES : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FOUND_DUPLICATE_DOIP_ENTITIES(object entities)
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // A Warning with a MessageBox and a single parameter holding all the duplicate
            // entities.
            MessageCode = 1182;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(entities);
        }
    }

    /// <summary>
    /// Message: The ECU variant could not be identified.
    /// </summary>
    public class IDS_IDENTIFIED_ECU_VARIANT_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_IDENTIFIED_ECU_VARIANT_FAILED(object logicalLinkName)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1183;
            DialogFormat = DialogFormat.MessageBox;

            // The logical link name is the only detail attached.
            AddParameter(logicalLinkName);
        }
    }

    /// <summary>
    /// Message: The entered value is invalid.
    /// </summary>
    public class IDS_INVALID_ENTERED_VALUE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_INVALID_ENTERED_VALUE(object value, object parameterName, object dataType, object range)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Value, parameter name, data type and range are appended in that order.
            MessageCode = 1184;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(value);
            AddParameter(parameterName);
            AddParameter(dataType);
            AddParameter(range);
        }
    }

    /// <summary>
    /// Message: The entered value is invalid for the display mode.
    /// </summary>
    public class IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE(object value, object parameterName, object displayMode, object dataType, object range)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Same as 1184 plus the display mode, which sits third, between parameter name and
            // data type, so the last two positions shift by one compared with 1184.
            MessageCode = 1185;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(value);
            AddParameter(parameterName);
            AddParameter(displayMode);
            AddParameter(dataType);
            AddParameter(range);
        }
    }

    /// <summary>
    /// Message: Most comparams of the files have no ISO names.
    /// </summary>
    public class IDS_MAJORITY_COMPARAMS_HAVE_NO_ISO_NAMES : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_MAJORITY_COMPARAMS_HAVE_NO_ISO_NAMES(object fileNames)
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1186;
            // A Warning without a dialog; its only parameter holds all affected file names.
            DialogFormat = DialogFormat.None;

            AddParameter(fileNames);
        }
    }

    /// <summary>
    /// Message: No comparams were found.
    /// </summary>
    public class IDS_NO_COMPARAMS_FOUND : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_NO_COMPARAMS_FOUND()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1187;
            // A Warning without a dialog and without parameters.
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Message: The diagnostics server is not started.
    /// </summary>
    public class IDS_NO_D3_SERVER_STARTED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_NO_D3_SERVER_STARTED()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1188;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The ODX template was reloaded.
    /// </summary>
    public class IDS_ODX_TEMPLATED_RELOADED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ODX_TEMPLATED_RELOADED(object templateName, object templateVersion)
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // The only Info message in this file shown in a MessageBox.
            MessageCode = 1189;
            DialogFormat = DialogFormat.MessageBox;

            // The template name comes before its version.
            AddParameter(templateName);
            AddParameter(templateVersion);
        }
    }

    /// <summary>
    /// Message: The ODX version cannot be changed while it is detected automatically.
    /// </summary>
    public class IDS_ODX_VERSION_COULD_NOT_CHANGE_ON_AUTOMATIC_DETECTION : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ODX_VERSION_COULD_NOT_CHANGE_ON_AUTOMATIC_DETECTION()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // A parameterless Error with a MessageBox, like 1191 to 1194.
            MessageCode = 1190;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The ODX version is undefined.
    /// </summary>
    public class IDS_ODX_VERSION_IS_UNDEFINED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ODX_VERSION_IS_UNDEFINED()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // 1191 and 1192 have the same severity, dialog and lack of parameters, and only their
            // codes differ.
            MessageCode = 1191;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The ODX version is undefined.
    /// </summary>
    public class IDS_ODX_VERSION_IS_UNDEFINED_2 : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ODX_VERSION_IS_UNDEFINED_2()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1192;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The ODX version of the I2S database is undefined.
    /// </summary>
    public class IDS_ODX_VERSION_IS_UNDEFINED_I2S : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ODX_VERSION_IS_UNDEFINED_I2S()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // 1193 belongs to the I2S database; it differs from 1191 and 1192 only by code.
            MessageCode = 1193;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The ODX version undefined cannot be set.
    /// </summary>
    public class IDS_ODX_VERSION_UNDEFINED_NOT_ALLOWED_TO_SET : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ODX_VERSION_UNDEFINED_NOT_ALLOWED_TO_SET()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1194;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The protocol parameter set of a logical link could not be obtained.
    /// </summary>
    public class IDS_PROTOCOL_PARAMETER_SET_COULD_NOT_BE_OBTAINED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_PROTOCOL_PARAMETER_SET_COULD_NOT_BE_OBTAINED(object logicalLinkName)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1195;
            // DialogFormat.None; the logical link name is its only parameter.
            DialogFormat = DialogFormat.None;

            AddParameter(logicalLinkName);
        }
    }

    /// <summary>
    /// Message: The comparam could not be reset to its default value.
    /// </summary>
    public class IDS_RESET_COMPARAM_TO_DEFAULT_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_RESET_COMPARAM_TO_DEFAULT_FAILED()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1196;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The transformator version of the ODX template is not correct.
    /// </summary>
    public class IDS_TRANSFORMATOR_VERSION_NOT_CORRECT : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_TRANSFORMATOR_VERSION_NOT_CORRECT(object templateName)
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // A Warning rather than an Error; the template name is its only parameter.
            MessageCode = 1197;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(templateName);
        }
    }

    /// <summary>
    /// Message: The display mode is unknown.
    /// </summary>
    public class IDS_UNKNOWN_DISPLAY_MODE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_UNKNOWN_DISPLAY_MODE(object displayMode, object parameterName)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Takes only display mode and parameter name, unlike 1165, which also takes a type
            // name.
            MessageCode = 1198;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(displayMode);
            AddParameter(parameterName);
        }
    }

    /// <summary>
    /// Message: The ODX template could not be updated.
    /// </summary>
    public class IDS_UPDATE_ODX_TEMPLATE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_UPDATE_ODX_TEMPLATE(object errorText)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1199;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(errorText);
        }
    }

    /// <summary>
    /// Message: The value is too large.
    /// </summary>
    public class IDS_VALUE_IS_TOO_LARGE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_VALUE_IS_TOO_LARGE(object value, object parameterName, object maxValue)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // 1200 and 1201 take the same three parameters in the same order, value, parameter
            // name, maximum, and differ only in code.
            MessageCode = 1200;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(value);
            AddParameter(parameterName);
            AddParameter(maxValue);
        }
    }

    /// <summary>
    /// Message: The value is too large.
    /// </summary>
    public class IDS_VALUE_IS_TOO_LARGE_STRING : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_VALUE_IS_TOO_LARGE_STRING(object value, object parameterName, object maxValue)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // The string variant of 1200.
            MessageCode = 1201;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(value);
            AddParameter(parameterName);
            AddParameter(maxValue);
        }
    }

    /// <summary>
    /// Message: The value is too small.
    /// </summary>
    public class IDS_VALUE_IS_TOO_SMALL : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_VALUE_IS_TOO_SMALL(object value, object parameterName, object minValue)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // 1202 and 1203 mirror 1200 and 1201, with the minimum as third parameter.
            MessageCode = 1202;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(value);
            AddParameter(parameterName);
            AddParameter(minValue);
        }
    }

    /// <summary>
    /// Message: The value is too small.
    /// </summary>
    public class IDS_VALUE_IS_TOO_SMALL_STRING : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_VALUE_IS_TOO_SMALL_STRING(object value, object parameterName, object minValue)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1203;
            DialogFormat = DialogFormat.MessageBox;

            AddParameter(value);
            AddParameter(parameterName);
            AddParameter(minValue);
        }
    }

    /// <summary>
    /// Message: The variant identification failed.
    /// </summary>
    public class IDS_VARIANT_IDENTIFICATION_FAILED_2 : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_VARIANT_IDENTIFICATION_FAILED_2(object errorText)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // DialogFormat.None; its only parameter is the error text.
            MessageCode = 1204;
            DialogFormat = DialogFormat.None;

            AddParameter(errorText);
        }
    }

    /// <summary>
    /// Message: The comparam configuration of P2max and the tester present time is dangerous.
    /// </summary>
    public class IDS_WARNING_COMPARAM_CONFIGURATION_P2MAX_TPTIME : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_WARNING_COMPARAM_CONFIGURATION_P2MAX_TPTIME()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // A Warning with a MessageBox and no parameters, so the P2max and tester present
            // values are not attached.
            MessageCode = 1205;
            DialogFormat = DialogFormat.MessageBox;
        }
    }

    /// <summary>
    /// Message: The comparams have no ISO names.
    /// </summary>
    public class IDS_WARNING_NO_ISO_COMPARAMS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_WARNING_NO_ISO_COMPARAMS()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // A Warning with DialogFormat.None and no parameters, unlike 1186, which names the
            // affected files.
            MessageCode = 1206;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Message: Asks whether the variable description may be deleted on finish.
    /// </summary>
    public class IDS_WARN_VAR_DESCR_WILL_BE_DELETED_ON_FINISH2 : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_WARN_VAR_DESCR_WILL_BE_DELETED_ON_FINISH2()
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // The only YesNo dialog in this file; the other questions use OkCancel.
            MessageCode = 1207;
            DialogFormat = DialogFormat.YesNo;
        }
    }

    /// <summary>
    /// Message: A file has a wrong ODX version.
    /// </summary>
    public class IDS_WRONG_ODX_VERSION_FOUND : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_WRONG_ODX_VERSION_FOUND(object odxVersion)
            : base(Severity.Warning)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // A Warning with DialogFormat.None whose only parameter is the ODX version found.
            MessageCode = 1208;
            DialogFormat = DialogFormat.None;

            AddParameter(odxVersion);
        }
    }

    /// <summary>
    /// Message: The action is not allowed while a flash session is running.
    /// </summary>
    public class IDS_WRONG_STATE_FLASH_SESSION_RUNNING : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_WRONG_STATE_FLASH_SESSION_RUNNING()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // A parameterless Error with a MessageBox; the blocked action is not named.
            MessageCode = 1209;
            DialogFormat = DialogFormat.MessageBox;
        }
    }
}
