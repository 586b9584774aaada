using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Message to inform the user that something was wrong in the ParameterDBImport_Binary_XX() method
    /// </summary>
    public class IDS_SEM_VALIDATION_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SEM_VALIDATION_FAILED()
            : base(Severity.Error)
        {
            // ModuleName, MainModuleNumber and SubModuleNumber are the same in every message of
            // this file, so MessageCode is the only field that tells them apart; a new message
            // needs a code no other class here uses.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // 1003 is the lowest code in this file. Codes rise by one per class up to 1016, except
            // that 1009 is not assigned here.
            MessageCode = 1003;
            // This uses None, while codes 1004 to 1012 all use Suppress. The dialog mode is chosen
            // per message, not per code block.
            DialogFormat = DialogFormat.None;
        }   // IDS_SEM_VALIDATION_FAILED

    }   // class IDS_SEM_VALIDATION_FAILED

    /// <summary>
    /// Message to inform the user that the dialog request dataset is now valid
    /// </summary>
    public class IDS_SEM_VALIDATION_SUCCESS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SEM_VALIDATION_SUCCESS()
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1004;
            // The success notice uses Suppress, the same mode as the value failures 1005 and 1006,
            // but its severity is Info rather than Error.
            DialogFormat = DialogFormat.Suppress;
        }   // IDS_SEM_VALIDATION_SUCCESS

    }   // class IDS_SEM_VALIDATION_SUCCESS

    /// <summary>
    /// Message to inform the user that the value is not valid according to a limit check
    /// </summary>
    public class IDS_SEM_VALIDATION_VALUE_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SEM_VALIDATION_VALUE_FAILED()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1005;
            // No parameter is added, so the failing value and its limit are not carried in this
            // message's data.
            DialogFormat = DialogFormat.Suppress;
        }   // IDS_SEM_VALIDATION_VALUE_FAILED

    }   // class IDS_SEM_VALIDATION_VALUE_FAILED

    /// <summary>
    /// Message to inform the user about the valid value range for a dialog request
    /// </summary>
    public class IDS_SEM_VALIDATION_VALUE_RANGE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SEM_VALIDATION_VALUE_RANGE()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1006;
            // Although this reports a range, no parameter is added, so the range bounds are not
            // part of the message data.
            DialogFormat = DialogFormat.Suppress;
        }   // IDS_SEM_VALIDATION_VALUE_RANGE

    }   // class IDS_SEM_VALIDATION_VALUE_RANGE

    /// <summary>
    /// Message to inform the user that no xml file is associated to the current configured interface
    /// </summary>
    public class IDS_SEM_NO_XML : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SEM_NO_XML()
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1007;
            // Info severity: the missing XML is reported as a notice, not as an error.
            DialogFormat = DialogFormat.Suppress;
        }   // IDS_SEM_NO_XML

    }   // class IDS_SEM_NO_XML

    /// <summary>
    /// Message to inform the user that the required ident type is not supported
    /// </summary>
    public class IDS_SEM_NO_IDENT_TYPE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SEM_NO_IDENT_TYPE(object param1)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1008;
            DialogFormat = DialogFormat.Suppress;

            // The ident type is taken as object, so a value of any type can be passed. It is the
            // only parameter.
            AddParameter(param1);

        }   // IDS_SEM_NO_IDENT_TYPE

    }   // class IDS_SEM_NO_IDENT_TYPE

    /// <summary>
    /// Message to inform the user that the service instance could not be initialized correctly
    /// </summary>
    public class IDS_SERVICE_CREATION_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SERVICE_CREATION_FAILED(string param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // 1010 follows 1008 directly, and no class in this file takes 1009.
            MessageCode = 1010;
            DialogFormat = DialogFormat.Suppress;

            // Unlike its neighbours, this takes a string rather than an object. It is the only
            // parameter.
            AddParameter(param1);

        }   // IDS_SERVICE_CREATION_FAILED

    }   // class IDS_SERVICE_CREATION_FAILED

    /// <summary>
    /// Message to inform the user that the service parameter list might not be complete
    /// </summary>
    public class IDS_SERVICE_CREATION_INCOMPLETE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SERVICE_CREATION_INCOMPLETE(object param1, object param2)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1011;
            DialogFormat = DialogFormat.Suppress;

            // Parameters are added in argument order, param1 first, so the two arguments must not
            // be swapped at the call site.
            AddParameter(param1);
            AddParameter(param2);

        }   // IDS_SERVICE_CREATION_INCOMPLETE

    }   // class IDS_SERVICE_CREATION_INCOMPLETE

    /// <summary>
    /// Message to inform the user that the service parameter list might not be complete because a subservice is missing
    /// </summary>
    public class IDS_SERVICE_CREATION_SUBSERVICE_INCOMPLETE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SERVICE_CREATION_SUBSERVICE_INCOMPLETE(object param1, object param2)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Same signature, severity and dialog mode as 1011. Only the code separates the
            // subservice case from the plain incomplete case.
            MessageCode = 1012;
            DialogFormat = DialogFormat.Suppress;

            AddParameter(param1);
            AddParameter(param2);

        }   // IDS_SERVICE_CREATION_SUBSERVICE_INCOMPLETE

    }   // class IDS_SERVICE_CREATION_SUBSERVICE_INCOMPLETE

    /// <summary>
    /// Message to inform the user that the reconnect parameter check is disabled
    /// </summary>
    public class IDS_RECONNECT_CHECK_DISABLED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_RECONNECT_CHECK_DISABLED(object param1)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1013;
            // From 1013 on, every message in this file uses None, except 1130 and 1140, which use
            // OkCancel.
            DialogFormat = DialogFormat.None;

            AddParameter(param1);

        }   // IDS_RECONNECT_CHECK_DISABLED

    }   // class IDS_RECONNECT_CHECK_DISABLED

    /// <summary>
    /// Message to inform the user that the resulting data could not be stored in the dialog parameter
    /// </summary>
    public class IDS_SET_BOOKMARK_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_SET_BOOKMARK_FAILED(object param1)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1014;
            DialogFormat = DialogFormat.None;

            // A single object parameter, added as given.
            AddParameter(param1);

        }   // IDS_SET_BOOKMARK_FAILED

    }   // class IDS_SET_BOOKMARK_FAILED

	    /// <summary>
    /// Message to inform the user that parameter value exceeds ByteField range
    /// </summary>
    public class IDS_DTC_VALUE_EXCEEDS_BYTEFIELD_RANGE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DTC_VALUE_EXCEEDS_BYTEFIELD_RANGE(int param1, int param2)
            : base(Severity.Critical)
        {
            // Critical, while the other value checks, 1005 and 1006, are Error.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1015;
            DialogFormat = DialogFormat.None;

            // Both values are int. A caller holding a long must cast explicitly, and in an
            // unchecked context that cast can drop high bits before the value gets here.
            AddParameter(param1);
            AddParameter(param2);

        }   // IDS_DTC_VALUE_EXCEEDS_BYTEFIELD_RANGE

    }   // class IDS_DTC_VALUE_EXCEEDS_BYTEFIELD_RANGE

    /// <summary>
    /// Critical message with code 1016 and no parameters. It is the last code of the 1003 to 1016
    /// block.
    /// </summary>
    public class IDS_ERROR_WHILE_SET_SAFEARRAY_VALUE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_WHILE_SET_SAFEARRAY_VALUE()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1016;
            DialogFormat = DialogFormat.None;
        }   // IDS_ERROR_WHILE_SET_SAFEARRAY_VALUE

    }   // class IDS_ERROR_WHILE_SET_SAFEARRAY_VALUE

    /// <summary>
    /// Critical message with no parameters. Its code, 1100, opens the second block, which runs
    /// without gaps to 1143.
    /// </summary>
    public class IDS_END_DIAG_DEVICE_ERRORS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_END_DIAG_DEVICE_ERRORS()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1100;
            DialogFormat = DialogFormat.None;

        }   // IDS_END_DIAG_DEVICE_ERRORS

    }   // class IDS_END_DIAG_DEVICE_ERRORS

    /// <summary>
    /// Message to inform the user that the ODX file has been successfully loaded
    /// </summary>
    public class IDS_FILE_RELOAD_SUCCESSFUL : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FILE_RELOAD_SUCCESSFUL(string FileName)
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1101;
            DialogFormat = DialogFormat.None;

            // Only the file name is added here. The failure variant, 1102, also adds the path.
            AddParameter(FileName);

        }   // IDS_FILE_RELOAD_SUCCESSFUL

    }   // class IDS_FILE_RELOAD_SUCCESSFUL
    /// <summary>
    /// Message to inform the user that the ODX file could not be loaded
    /// </summary>
    public class IDS_FILE_RELOAD_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FILE_RELOAD_FAILED(string FileName, string FilePath)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1102;
            DialogFormat = DialogFormat.None;

            // FileName is added before FilePath. The same order is used by 1107 and 1109.
            AddParameter(FileName);
            AddParameter(FilePath);

        }   // IDS_FILE_RELOAD_FAILED

    }   // class IDS_FILE_RELOAD_FAILED

    /// <summary>
    /// Message to inform the user about number of successfully reloaded ODX files
    /// </summary>
    public class IDS_FILE_RELOAD_SUMMARY : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FILE_RELOAD_SUMMARY(int countSuccessfulReloads, int numberOfFiles)
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1103;
            DialogFormat = DialogFormat.None;

            // Count first, total second. For example, (3, 5) adds 3 and then 5.
            AddParameter(countSuccessfulReloads);
            AddParameter(numberOfFiles);

        }   // IDS_FILE_RELOAD_SUMMARY

    }   // class IDS_FILE_RELOAD_SUMMARY

    /// <summary>
    /// Message to inform the user about number of failed reloaded ODX files
    /// </summary>
    public class IDS_FILE_RELOAD_FAILED_SUMMARY : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FILE_RELOAD_FAILED_SUMMARY(int countSuccessfulReloads, int numberOfFiles)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1104;
            DialogFormat = DialogFormat.None;

            // Same argument pair as 1103, but with Error severity. The numbers alone do not pick
            // between the two classes; the caller does.
            AddParameter(countSuccessfulReloads);
            AddParameter(numberOfFiles);

        }   // IDS_FILE_RELOAD_FAILED_SUMMARY

    }   // class IDS_FILE_RELOAD_FAILED_SUMMARY

    /// <summary>
    /// Message to inform the user that an error occured while adding an ODX file
    /// </summary>
    public class IDS_ADD_FILE_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ADD_FILE_FAILED(string fileName, string errorText)
            : base(Severity.Critical)
        {
            // Same string pair as 1106, but Critical instead of Error, so a failed add is ranked
            // above a failed reload.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1105;
            DialogFormat = DialogFormat.None;

            AddParameter(fileName);
            AddParameter(errorText);

        }   // IDS_ADD_FILE_FAILED

    }   // class IDS_ADD_FILE_FAILED

    /// <summary>
    /// Message to inform the user that an error occured while reloading an ODX file
    /// </summary>
    public class IDS_FILE_RELOAD_FAILED_BECAUSE_OF_ERROR : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FILE_RELOAD_FAILED_BECAUSE_OF_ERROR(string fileName, string errorText)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1106;
            DialogFormat = DialogFormat.None;

            // fileName comes first and errorText second, the same order as in 1105.
            AddParameter(fileName);
            AddParameter(errorText);

        }   // IDS_FILE_RELOAD_FAILED_BECAUSE_OF_ERROR

    }   // class IDS_FILE_RELOAD_FAILED_BECAUSE_OF_ERROR

    /// <summary>
    /// Message to inform the user that the specified ODX file could not be found
    /// </summary>
    public class IDS_ADD_FILE_FILE_NOT_FOUND : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ADD_FILE_FILE_NOT_FOUND(string fileName, string filePath)
            : base(Severity.Critical)
        {
            // Critical, while the reload failure 1102 takes the same name and path pair at Error
            // severity.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1107;
            DialogFormat = DialogFormat.None;

            AddParameter(fileName);
            AddParameter(filePath);

        }   // IDS_ADD_FILE_FILE_NOT_FOUND

    }   // class IDS_ADD_FILE_FILE_NOT_FOUND

    /// <summary>
    /// Message to inform the user that an error occured while adding ODX file
    /// </summary>
    public class IDS_FILES_ADD_HAS_ERRORS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FILES_ADD_HAS_ERRORS()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1108;
            // No file name or error text is added. This message carries only its code.
            DialogFormat = DialogFormat.None;
        }   // IDS_FILES_ADD_HAS_ERRORS

    }   // class IDS_FILES_ADD_HAS_ERRORS

    /// <summary>
    /// Message to inform the user that the ODX file has been successfully loaded
    /// </summary>
    public class IDS_FILE_ADD_SUCCESSFUL : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FILE_ADD_SUCCESSFUL(string FileName, string FilePath)
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1109;
            DialogFormat = DialogFormat.None;

            AddParameter(FileName);
            // Name and path, in the same order as 1107.
            AddParameter(FilePath);

        }   // IDS_FILE_ADD_SUCCESSFUL

    }   // class IDS_FILE_ADD_SUCCESSFUL

    /// <summary>
    /// Message to inform the user that the structure check for the diagnostic device is disabled
    /// </summary>
    public class IDS_EXECUTE_STARTCOMM_DISABLED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_EXECUTE_STARTCOMM_DISABLED()
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1110;
            // Info notice with no parameters. 1111 and 1112 follow the same pattern.
            DialogFormat = DialogFormat.None;
        }   // IDS_EXECUTE_STARTCOMM_DISABLED

    }   // class IDS_EXECUTE_STARTCOMM_DISABLED

    /// <summary>
    /// Message to inform the user that the tester presend is disabled during executiontime.
    /// </summary>
    public class IDS_EXECUTE_TESTERPRESENT_DISABLED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_EXECUTE_TESTERPRESENT_DISABLED()
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1111;
            DialogFormat = DialogFormat.None;
        }   // IDS_EXECUTE_TESTERPRESENT_DISABLED

    }   // class IDS_EXECUTE_TESTERPRESENT_DISABLED

    /// <summary>
    /// Message to inform the user that the cyclic status detection is disabled during executiontime.
    /// </summary>
    public class IDS_CYCLIC_STATUS_DETECTION_DISABLED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_CYCLIC_STATUS_DETECTION_DISABLED()
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1112;
            DialogFormat = DialogFormat.None;
        }   // IDS_CYCLIC_STATUS_DETECTION_DISABLED

    }   // class IDS_CYCLIC_STATUS_DETECTION_DISABLED

    /// <summary>
    /// Message to inform the user that the diagnostic runtime licence expires today
    /// </summary>
    public class IDS_LOG_VALID_DIAG_RUNTIME_LICENCE_EXPIRES_TODAY : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_LOG_VALID_DIAG_RUNTIME_LICENCE_EXPIRES_TODAY()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1113;
            // Critical even though it only announces an expiry. Changing the severity changes how
            // every caller's report is ranked.
            DialogFormat = DialogFormat.None;

        }   // IDS_LOG_VALID_DIAG_RUNTIME_LICENCE_EXPIRES_TODAY

    }   // class IDS_LOG_VALID_DIAG_RUNTIME_LICENCE_EXPIRES_TODAY

    /// <summary>
    /// Message to inform the user that the diagnostic runtime licence expires in a number of days
    /// </summary>
    public class IDS_LOG_VALID_DIAG_RUNTIME_LICENCE_EXPIRES_IN_DAYS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_LOG_VALID_DIAG_RUNTIME_LICENCE_EXPIRES_IN_DAYS(string param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1114;
            DialogFormat = DialogFormat.None;

            // The number of days arrives as a string, not an int, so no numeric check happens
            // here.
            AddParameter(param1);

        }   // IDS_LOG_VALID_DIAG_RUNTIME_LICENCE_EXPIRES_IN_DAYS

    }   // class IDS_LOG_VALID_DIAG_RUNTIME_LICENCE_EXPIRES_IN_DAYS

    /// <summary>
    /// Message to inform the user that the exception occures while calling a method from DiagDeviceContainer
    /// </summary>
    public class IDS_EXCEPTION_IN_FUNCTION : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_EXCEPTION_IN_FUNCTION(string functionName, string additionalInfo)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1115;
            DialogFormat = DialogFormat.None;

            // The function name is added before the additional info.
            AddParameter(functionName);
            AddParameter(additionalInfo);

        }   // IDS_EXCEPTION_IN_FUNCTION

    }   // class IDS_EXCEPTION_IN_FUNCTION

    /// <summary>
    /// Critical message, code 1116, that carries one string. 1117 to 1119 have the same shape.
    /// </summary>
    public class IDS_FLASH_DIALOG_GET_LL : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DIALOG_GET_LL(string ErrorMessage)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1116;
            DialogFormat = DialogFormat.None;

            AddParameter(ErrorMessage);

        }   // IDS_FLASH_DIALOG_GET_LL
    }

    /// <summary>
    /// Critical message, code 1117, with one string parameter.
    /// </summary>
    public class IDS_FLASH_DIALOG_GET_FS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DIALOG_GET_FS(string Message)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1117;
            DialogFormat = DialogFormat.None;


            AddParameter(Message);
        }
    }

    /// <summary>
    /// Critical message, code 1118, with one string parameter.
    /// </summary>
    public class IDS_FLASH_DIALOG_GET_DATABLOCKS : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DIALOG_GET_DATABLOCKS(string param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1118;
            DialogFormat = DialogFormat.None;

            AddParameter(param1);
        }

    }
    /// <summary>
    /// Critical message, code 1119, with one string parameter.
    /// </summary>
    public class IDS_FLASH_DIALOG_GET_PARAMETER : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FLASH_DIALOG_GET_PARAMETER(string param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1119;
            DialogFormat = DialogFormat.None;

            AddParameter(param1);
        }
    }

    /// <summary>
    /// Critical message, code 1120, with no parameters.
    /// </summary>
    public class IDS_DSYSTEM_BINARY_DB_LOAD_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DSYSTEM_BINARY_DB_LOAD_FAILED()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1120;
            DialogFormat = DialogFormat.None;
    }
    }

    /// <summary>
    /// Critical message, code 1121, that carries the folder as its only parameter.
    /// </summary>
    public class IDS_DELETE_FOLDER_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DELETE_FOLDER_FAILED(string folder)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1121;
            DialogFormat = DialogFormat.None;

            AddParameter(folder);
    }
    }

    /// <summary>
    /// Critical message, code 1122, with no parameters.
    /// </summary>
    public class IDS_EXECUTE_TRANSFORMATOR_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_EXECUTE_TRANSFORMATOR_FAILED()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1122;
            DialogFormat = DialogFormat.None;
    }
    }
    /// <summary>
    /// Error rather than Critical, unlike the neighbouring transformator messages 1122, 1128 and
    /// 1129.
    /// </summary>
    public class IDS_TIMOUT_BY_ODX_TRANSFORMATOR : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_TIMOUT_BY_ODX_TRANSFORMATOR()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1123;
            DialogFormat = DialogFormat.None;
        }
    }
    /// <summary>
    /// Error message, code 1124, with no parameters.
    /// </summary>
    public class IDS_REMOVE_OLD_BIN_AND_GENERATE_NEW : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_REMOVE_OLD_BIN_AND_GENERATE_NEW()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1124;
            DialogFormat = DialogFormat.None;

        }
    }

    /// <summary>
    /// Info message, code 1125, with no parameters.
    /// </summary>
    public class IDS_BIN_DB_WAS_USED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_BIN_DB_WAS_USED()
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1125;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Info message, code 1126, with no parameters.
    /// </summary>
    public class IDS_BIN_PROJECT_WAS_CREATED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_BIN_PROJECT_WAS_CREATED()
            : base(Severity.Info)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1126;
            DialogFormat = DialogFormat.None;

        }
    }

    /// <summary>
    /// Critical message, code 1127, with one string parameter.
    /// </summary>
    public class IDS_ERROR_BY_DELETING_BIN_FOLDER : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_BY_DELETING_BIN_FOLDER(string param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1127;
            DialogFormat = DialogFormat.None;

            AddParameter(param1);
        }
    }

    /// <summary>
    /// Critical message, code 1128, with one string parameter.
    /// </summary>
    public class IDS_TRANSFORMATION_NOT_SUCCESSFUL : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_TRANSFORMATION_NOT_SUCCESSFUL(string param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1128;
            DialogFormat = DialogFormat.None;

            AddParameter(param1);
        }
    }

    /// <summary>
    /// Critical message, code 1129, with one string parameter.
    /// </summary>
    public class IDS_TRANSFORMATOR_CAN_NOT_BE_STARTED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_TRANSFORMATOR_CAN_NOT_BE_STARTED(string param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1129;
            DialogFormat = DialogFormat.None;

            AddParameter(param1);
        }
    }


    /// <summary>
    /// Error message, code 1130, with no parameters. It is one of only two messages in this file
    /// that use an OK/Cancel dialog.
    /// </summary>
    public class IDS_WARN_DISABLE_I2S : BaseMessage
    {
        /// <summary>
        /// Standart constructor
        /// </summary>
        public IDS_WARN_DISABLE_I2S()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1130;
            // OkCancel presents a choice, so a caller of this message can receive an OK or a
            // Cancel answer rather than a plain notice.
            DialogFormat = DialogFormat.OkCancel;
  }
    }

    /// <summary>
    /// Error message, code 1131, with no parameters.
    /// </summary>
    public class IDS_DB_FOLDER_NOT_FOUND : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DB_FOLDER_NOT_FOUND()
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1131;
            DialogFormat = DialogFormat.None;
  }
}

    /// <summary>
    /// Critical message, code 1132, with no parameters.
    /// </summary>
    public class IDS_NO_BINARY_FOLDER_OR_FILE_EXSIST : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_NO_BINARY_FOLDER_OR_FILE_EXSIST()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1132;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Critical message, code 1133, with no parameters.
    /// </summary>
    public class IDS_DATABSE_CAN_NOT_RENAMED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_DATABSE_CAN_NOT_RENAMED() : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1133;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Critical message, code 1134, that carries one string.
    /// </summary>
    public class IDS_ERROR_BY_SETTING_THE_DATABASE_NAME : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_ERROR_BY_SETTING_THE_DATABASE_NAME(string message) : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1134;
            DialogFormat = DialogFormat.None;

            AddParameter(message);
        }
    }

    /// <summary>
    /// Critical message, code 1135, with no parameters.
    /// </summary>
    public class IDS_REMOVE_ACTIVE_DATABSE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_REMOVE_ACTIVE_DATABSE() : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1135;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Critical message, code 1136, with no parameters.
    /// </summary>
    public class IDS_REMOVE_DATABASE_FAILED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_REMOVE_DATABASE_FAILED()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1136;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Critical message, code 1137, with no parameters.
    /// </summary>
    public class IDS_CALIBRATION_STARTED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_CALIBRATION_STARTED()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1137;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Critical message, code 1138, with one string parameter.
    /// </summary>
    public class IDS_FILE_OPERATION : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_FILE_OPERATION(string param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1138;
            DialogFormat = DialogFormat.None;

            AddParameter(param1);
        }
    }

    /// <summary>
    /// Message to inform the user that disabling of the i2s-Interface 
    /// could not be executed because option useI2SInterface is selected
    /// </summary>
    public class IDS_OPTIMIZE_NOT_POSSIBLE_IF_USE_I2S : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_OPTIMIZE_NOT_POSSIBLE_IF_USE_I2S()
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1139;
            DialogFormat = DialogFormat.None;
        }
    }

    /// <summary>
    /// Error message, code 1140, with one string parameter. It is shown with OK/Cancel, like 1130.
    /// </summary>
    public class IDS_WARN_REMOVE_ODX_DATABASE : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_WARN_REMOVE_ODX_DATABASE(string param1)
            : base(Severity.Error)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1140;
            DialogFormat = DialogFormat.OkCancel;

            // The single string parameter is passed to the OK/Cancel dialog together with the
            // code.
            AddParameter(param1);

        }
    }
    /// <summary>
    /// Message to restore the backup
    /// </summary>
    public class IDS_RESTORE_BACKUP : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_RESTORE_BACKUP()
            : base(Severity.Error)
        {
            // Error message, code 1141, with no parameters.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1141;
            DialogFormat = DialogFormat.None;

        }
    }
    /// <summary>
    /// Critical message, code 1142. Its one parameter is taken as object.
    /// </summary>
    public class IDS_PLATFORM_NOT_CONNECTED : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_PLATFORM_NOT_CONNECTED(object param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1142;
            DialogFormat = DialogFormat.None;

            AddParameter(param1);
        }
    }

    /// <summary>
    /// Critical message, code 1143, the highest in this file. Its one parameter is taken as object.
    /// </summary>
    public class IDS_POINTER_IS_NULL : BaseMessage
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public IDS_POINTER_IS_NULL(object param1)
            : base(Severity.Critical)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 1143;
            DialogFormat = DialogFormat.None;

            AddParameter(param1);
        }
    }
}
