/*
 * Defines this module's message catalogue as one small class per message, each deriving from
 * BaseMessage and filled in entirely by its constructor. Each constructor passes a severity to the
 * base constructor and then sets the same module name and module numbers 6 and 340. It also sets a
 * message code used by no other class in the file and a dialog format, and lastly appends its
 * constructor arguments through AddParameter in argument order. The classes share no state and
 * define no methods, so everything a message carries lives in the inherited BaseMessage members.
 * The 56 codes run from 912 to 914, 949 to 998 and 1000 to 1002.
 */
using System;
using torneTec.Common.MessageHandler;
namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Error message with code 912, the lowest code here; main module 6, sub-module 340 and this
    /// code together tell it apart from every other class in the file.
    /// </summary>
    public class IDS_LIST_NOT_EMPTY: BaseMessage
    {
        /// <summary>
        /// C# runs the base constructor before this body, so while BaseMessage's own constructor
        /// runs, only the severity has been supplied; ModuleName, the numbers, the code and the
        /// format are assigned afterwards.
        /// </summary>
        public IDS_LIST_NOT_EMPTY(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 912;
            // Most classes here use DialogFormat.System, and the trailing comment names the
            // matching dialog kind; only codes 997, 998, 1001 and 1002 pick SystemExtended
            // instead.
            this.DialogFormat = DialogFormat.System; // Text 
            // param1 is typed Object, so any value is accepted, with value types boxed; it becomes
            // this message's first and only stored parameter.
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 913 takes no arguments, so unlike its neighbours 912 and 914 it never calls
    /// AddParameter and the message carries no parameters.
    /// </summary>
    public class IDS_DETECT_FAILED_NO_CONFIGURATION: BaseMessage
    {
        public IDS_DETECT_FAILED_NO_CONFIGURATION()
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 913;
            this.DialogFormat = DialogFormat.System; // Text 

        }
    }

    /// <summary>
    /// Code 914 closes the first block of codes; the next class jumps to 949, and no class in this
    /// file uses the codes in between.
    /// </summary>
    public class IDS_DETECT_FAILED_HW_NOT_FOUND: BaseMessage
    {
        public IDS_DETECT_FAILED_HW_NOT_FOUND(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 914;
            this.DialogFormat = DialogFormat.System; // Text 
            // The single argument is stored as given; whatever the caller passes, including null,
            // is handed straight to AddParameter without checks here.
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 949 is one of only four messages in this file built with Severity.Information; the
    /// other three are the last classes, 1000 to 1002, and every other class passes Severity.Error.
    /// </summary>
    public class IDS_LL_WAS_RESET: BaseMessage
    {
        public IDS_LL_WAS_RESET(Object param1)
         : base(Severity.Information)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 949;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Codes 950 and 951 form a pair with identical bodies apart from the code; each stores exactly
    /// one argument and uses Severity.Error and the System format.
    /// </summary>
    public class IDS_LOG_LL_CREATED: BaseMessage
    {
        public IDS_LOG_LL_CREATED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 950;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Second half of the 950/951 pair; choosing between the two is done by constructing the other
    /// class, since neither takes a flag.
    /// </summary>
    public class IDS_LOG_LL_REMOVED: BaseMessage
    {
        public IDS_LOG_LL_REMOVED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 951;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Parameterless, code 952; it and 953 produce messages that differ only in their code, as both
    /// constructors set the same severity, module fields and format.
    /// </summary>
    public class IDS_LOG_SELECT_PROJECT_SUCCESSFULLY: BaseMessage
    {
        public IDS_LOG_SELECT_PROJECT_SUCCESSFULLY()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 952;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Counterpart of 952 with code 953; no arguments, so the finished message has an empty
    /// parameter list.
    /// </summary>
    public class IDS_LOG_DESELECT_PROJECT_SUCCESSFULLY: BaseMessage
    {
        public IDS_LOG_DESELECT_PROJECT_SUCCESSFULLY()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 953;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Codes 954 and 955 repeat the shape of 952 and 953 but each take one argument, which
    /// AddParameter stores as the sole parameter.
    /// </summary>
    public class IDS_LOG_SELECT_VI_SUCCESSFULLY: BaseMessage
    {
        public IDS_LOG_SELECT_VI_SUCCESSFULLY(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 954;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Counterpart of 954 with code 955, built the same way with one stored argument.
    /// </summary>
    public class IDS_LOG_DESELECT_VI_SUCCESSFULLY: BaseMessage
    {
        public IDS_LOG_DESELECT_VI_SUCCESSFULLY(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 955;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 956 is a parameterless Error message using the System format.
    /// </summary>
    public class IDS_QUERY_FLASHJOB_REGKEY_FAILED: BaseMessage
    {
        public IDS_QUERY_FLASHJOB_REGKEY_FAILED()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 956;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Codes 957 and 958 are a one-argument pair; later in the file 963 and 964 follow the same
    /// pattern, so four classes share this exact body shape apart from their codes.
    /// </summary>
    public class IDS_STOP_COMMUNICATION_BEFORE_FLASH_FAILED: BaseMessage
    {
        public IDS_STOP_COMMUNICATION_BEFORE_FLASH_FAILED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 957;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 958, one argument stored as the only parameter, severity Error.
    /// </summary>
    public class IDS_START_COMMUNICATION_BEFORE_FLASH_FAILED: BaseMessage
    {
        public IDS_START_COMMUNICATION_BEFORE_FLASH_FAILED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 958;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Codes 959 to 962 are four consecutive one-argument classes whose bodies differ only in the
    /// code; the class a caller constructs is the sole thing selecting among them.
    /// </summary>
    public class IDS_LOG_STOP_COMM_BEFORE_FLASHING: BaseMessage
    {
        public IDS_LOG_STOP_COMM_BEFORE_FLASHING(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 959;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 960, built exactly like 959 apart from the code.
    /// </summary>
    public class IDS_LOG_START_COMM_BEFORE_FLASHING: BaseMessage
    {
        public IDS_LOG_START_COMM_BEFORE_FLASHING(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 960;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 961, third of the 959 to 962 run, one stored argument.
    /// </summary>
    public class IDS_LOG_STOP_COMM_AFTER_FLASHING: BaseMessage
    {
        public IDS_LOG_STOP_COMM_AFTER_FLASHING(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 961;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 962, last of that run; the next code, 963, belongs to a differently named class of the
    /// same shape.
    /// </summary>
    public class IDS_LOG_START_COMM_AFTER_FLASHING: BaseMessage
    {
        public IDS_LOG_START_COMM_AFTER_FLASHING(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 962;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 963, one argument, severity Error; it pairs with 964 as 957 pairs with 958.
    /// </summary>
    public class IDS_STOP_COMMUNICATION_AFTER_FLASH_FAILED: BaseMessage
    {
        public IDS_STOP_COMMUNICATION_AFTER_FLASH_FAILED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 963;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 964, one argument, identical in structure to 963.
    /// </summary>
    public class IDS_START_COMMUNICATION_AFTER_FLASH_FAILED: BaseMessage
    {
        public IDS_START_COMMUNICATION_AFTER_FLASH_FAILED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 964;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 965 is the first of eight two-argument messages in the file.
    /// </summary>
    public class IDS_LOG_NEGATIVE_SERVICE_RESPONSE: BaseMessage
    {
        public IDS_LOG_NEGATIVE_SERVICE_RESPONSE(Object param1, Object param2)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 965;
            this.DialogFormat = DialogFormat.System; // Text 
            // AddParameter is called for param1 before param2, so the stored order follows the
            // argument order; a caller that swaps its arguments swaps the stored values as well.
            this.AddParameter(param1);
            this.AddParameter(param2);

        }
    }

    /// <summary>
    /// Code 966 takes two arguments and stores them in the order given, the same way as 965.
    /// </summary>
    public class IDS_BUFFER_OVERFLOW_DURING_REPETITION: BaseMessage
    {
        public IDS_BUFFER_OVERFLOW_DURING_REPETITION(Object param1, Object param2)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 966;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);
            this.AddParameter(param2);

        }
    }

    /// <summary>
    /// Codes 967 and 968 are a one-argument pair with identical bodies apart from the code.
    /// </summary>
    public class IDS_LOG_NO_START_COMM_TYPE_DEFINED: BaseMessage
    {
        public IDS_LOG_NO_START_COMM_TYPE_DEFINED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 967;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 968, counterpart of 967.
    /// </summary>
    public class IDS_LOG_NO_STOP_COMM_TYPE_DEFINED: BaseMessage
    {
        public IDS_LOG_NO_STOP_COMM_TYPE_DEFINED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 968;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 969, one argument, severity Error, System format.
    /// </summary>
    public class IDS_NO_TESTER_PRESENT: BaseMessage
    {
        public IDS_NO_TESTER_PRESENT(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 969;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 970, one argument stored as given.
    /// </summary>
    public class IDS_CHECK_COMM_TESTER_PRESENT_FAILED: BaseMessage
    {
        public IDS_CHECK_COMM_TESTER_PRESENT_FAILED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 970;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 971, one argument; it is the last one-argument class before a run of four parameterless
    /// ones.
    /// </summary>
    public class IDS_CHECK_ODX_DATABASE_FAILED: BaseMessage
    {
        public IDS_CHECK_ODX_DATABASE_FAILED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 971;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Codes 972 to 975 are four parameterless Error messages whose bodies differ only in the code,
    /// so each finished message has no stored parameters.
    /// </summary>
    public class IDS_ERROR_REGISTER_INTERFACE: BaseMessage
    {
        public IDS_ERROR_REGISTER_INTERFACE()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 972;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 973, parameterless, same body as 972 apart from the code.
    /// </summary>
    public class IDS_ERROR_INIT_INTERFACE: BaseMessage
    {
        public IDS_ERROR_INIT_INTERFACE()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 973;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 974, parameterless.
    /// </summary>
    public class IDS_SET_USER_STRING_FAILED: BaseMessage
    {
        public IDS_SET_USER_STRING_FAILED()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 974;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 975, the last of the 972 to 975 run.
    /// </summary>
    public class IDS_ERROR_UNREGISTER_INTERFACE: BaseMessage
    {
        public IDS_ERROR_UNREGISTER_INTERFACE()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 975;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Codes 976 to 979 are parameterless, 980 and 981 add one argument each, and 982 is
    /// parameterless again; all seven keep Severity.Error and the System format.
    /// </summary>
    public class IDS_LOG_VALID_DIAG_RUNTIME_LICENCE: BaseMessage
    {
        public IDS_LOG_VALID_DIAG_RUNTIME_LICENCE()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 976;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 977, parameterless.
    /// </summary>
    public class IDS_LOG_DIAG_RUNTIME_NO_LICENCE_FILE: BaseMessage
    {
        public IDS_LOG_DIAG_RUNTIME_NO_LICENCE_FILE()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 977;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 978, parameterless.
    /// </summary>
    public class IDS_LOG_DIAG_RUNTIME_INVALID_LICENCE: BaseMessage
    {
        public IDS_LOG_DIAG_RUNTIME_INVALID_LICENCE()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 978;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 979, parameterless; the next class, 980, is the first in this run to take an argument.
    /// </summary>
    public class IDS_LOG_DIAG_RUNTIME_LICENCE_EXPIRED: BaseMessage
    {
        public IDS_LOG_DIAG_RUNTIME_LICENCE_EXPIRED()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 979;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 980 stores one argument, unlike the parameterless classes just before it.
    /// </summary>
    public class IDS_LOG_DIAG_RUNTIME_DEMO_LICENCE: BaseMessage
    {
        public IDS_LOG_DIAG_RUNTIME_DEMO_LICENCE(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 980;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 981, one argument stored as given.
    /// </summary>
    public class IDS_LOG_DIAG_RUNTIME_LICENCE_FAILED: BaseMessage
    {
        public IDS_LOG_DIAG_RUNTIME_LICENCE_FAILED(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 981;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 982, parameterless, closing the 976 to 982 run.
    /// </summary>
    public class IDS_LOG_DIAG_RUNTIME_PRODUCT_LICENCE_FAILED: BaseMessage
    {
        public IDS_LOG_DIAG_RUNTIME_PRODUCT_LICENCE_FAILED()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 982;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 983 takes two arguments, added in argument order, so param1 is always stored before
    /// param2.
    /// </summary>
    public class IDS_LOG_LL_HW_SETTINGS: BaseMessage
    {
        public IDS_LOG_LL_HW_SETTINGS(Object param1, Object param2)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 983;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);
            this.AddParameter(param2);

        }
    }

    /// <summary>
    /// Code 984, one argument, severity Error.
    /// </summary>
    public class IDS_ERROR_DTC_NOT_IN_DATABASE: BaseMessage
    {
        public IDS_ERROR_DTC_NOT_IN_DATABASE(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 984;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Codes 985 and 986 share a two-argument shape, each storing param1 and then param2; their
    /// bodies differ only in the code.
    /// </summary>
    public class IDS_ON_PRIMITIVE_ERROR_SERVICE: BaseMessage
    {
        public IDS_ON_PRIMITIVE_ERROR_SERVICE(Object param1, Object param2)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 985;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);
            this.AddParameter(param2);

        }
    }

    /// <summary>
    /// Code 986, counterpart of 985 with the same argument handling.
    /// </summary>
    public class IDS_ON_PRIMITIVE_ERROR_JOB: BaseMessage
    {
        public IDS_ON_PRIMITIVE_ERROR_JOB(Object param1, Object param2)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 986;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);
            this.AddParameter(param2);

        }
    }

    /// <summary>
    /// Code 987 takes no arguments, so the message carries no parameters.
    /// </summary>
    public class IDS_ERROR_NO_DCI_KLINE1_CONNECTED: BaseMessage
    {
        public IDS_ERROR_NO_DCI_KLINE1_CONNECTED()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 987;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 988, one argument stored as the only parameter.
    /// </summary>
    public class IDS_ERROR_COMPORT_DOES_NOT_EXIST: BaseMessage
    {
        public IDS_ERROR_COMPORT_DOES_NOT_EXIST(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 988;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 989 takes two arguments, stored in the order given, and is built with Severity.Error
    /// and the System format like most classes here.
    /// </summary>
    public class IDS_WARNING_DISPLAY_TC_NOT_IN_DATABASE: BaseMessage
    {
        public IDS_WARNING_DISPLAY_TC_NOT_IN_DATABASE(Object param1, Object param2)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 989;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);
            this.AddParameter(param2);

        }
    }

    /// <summary>
    /// Code 990, one argument.
    /// </summary>
    public class IDS_ERROR_DCI_KLINE_DOES_NOT_EXIST: BaseMessage
    {
        public IDS_ERROR_DCI_KLINE_DOES_NOT_EXIST(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 990;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Codes 991 and 992 are the last parameterless classes in the file; each sets only the shared
    /// fields, its code and the format.
    /// </summary>
    public class IDS_QUERY_DCI_KLINE1_REGKEY_FAILED: BaseMessage
    {
        public IDS_QUERY_DCI_KLINE1_REGKEY_FAILED()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 991;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Code 992, parameterless.
    /// </summary>
    public class IDS_QUERY_CALDESK_OPTIONS_REGVALUE_FAILED: BaseMessage
    {
        public IDS_QUERY_CALDESK_OPTIONS_REGVALUE_FAILED()
         : base(Severity.Error)
        {

            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 992;
            this.DialogFormat = DialogFormat.System; // Text 
        }
    }

    /// <summary>
    /// Codes 993 and 994 are a one-argument pair with identical bodies apart from the code.
    /// </summary>
    public class IDS_LOG_REGKEY_TESTERPRESENT_RESULT: BaseMessage
    {
        public IDS_LOG_REGKEY_TESTERPRESENT_RESULT(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 993;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 994, counterpart of 993.
    /// </summary>
    public class IDS_LOG_REGKEY_TP20_RESULT: BaseMessage
    {
        public IDS_LOG_REGKEY_TP20_RESULT(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 994;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Codes 995 and 996 are another one-argument pair, both Error and System format.
    /// </summary>
    public class IDS_PARAMETER_WITH_SEMANTIC_NOT_FOUND: BaseMessage
    {
        public IDS_PARAMETER_WITH_SEMANTIC_NOT_FOUND(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 995;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 996, the last message before the two classes that switch to SystemExtended.
    /// </summary>
    public class IDS_PARAMETER_WITH_TYPE_NOT_FOUND: BaseMessage
    {
        public IDS_PARAMETER_WITH_TYPE_NOT_FOUND(Object param1)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 996;
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 997 is the first class in the file to use SystemExtended; together with 998 it is one
    /// of only two Error messages with that format, and both take two arguments.
    /// </summary>
    public class IDS_PARAMETER_WITH_IDENTIFICATION_NOT_FOUND: BaseMessage
    {
        public IDS_PARAMETER_WITH_IDENTIFICATION_NOT_FOUND(Object param1, Object param2)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 997;
            // Here the format is SystemExtended rather than System, with the trailing comment
            // naming the matching dialog kind.
            this.DialogFormat = DialogFormat.SystemExtended; // TextWithHelpTopic 
            this.AddParameter(param1);
            this.AddParameter(param2);

        }
    }

    /// <summary>
    /// Code 998, two arguments stored in order, SystemExtended format like 997.
    /// </summary>
    public class IDS_PARAMETER_DATATYPE_NOT_SUPPORTED: BaseMessage
    {
        public IDS_PARAMETER_DATATYPE_NOT_SUPPORTED(Object param1, Object param2)
         : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 998;
            this.DialogFormat = DialogFormat.SystemExtended; // TextWithHelpTopic 
            this.AddParameter(param1);
            this.AddParameter(param2);

        }
    }

    /// <summary>
    /// The last three classes, codes 1000 to 1002, all use Severity.Information and one argument;
    /// code 999 is not used by any class here.
    /// </summary>
    public class IDS_SEM_XML_FAILED: BaseMessage
    {
        public IDS_SEM_XML_FAILED(Object param1)
         : base(Severity.Information)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1000;
            // Code 1000 keeps DialogFormat.System, while 1001 and 1002 use SystemExtended.
            this.DialogFormat = DialogFormat.System; // Text 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 1001, one argument, Information severity.
    /// </summary>
    public class IDS_SEM_XML_SUCCESS: BaseMessage
    {
        public IDS_SEM_XML_SUCCESS(Object param1)
         : base(Severity.Information)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1001;
            // SystemExtended is chosen for this Information message, one of two such classes in
            // the file.
            this.DialogFormat = DialogFormat.SystemExtended; // TextWithHelpTopic 
            this.AddParameter(param1);

        }
    }

    /// <summary>
    /// Code 1002, the highest code here, built like 1001 apart from the code: one argument,
    /// Severity.Information and SystemExtended.
    /// </summary>
    public class IDS_SEM_XSD_FAILED: BaseMessage
    {
        public IDS_SEM_XSD_FAILED(Object param1)
         : base(Severity.Information)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1002;
            this.DialogFormat = DialogFormat.SystemExtended; // TextWithHelpTopic 
            this.AddParameter(param1);

        }
    }
}
