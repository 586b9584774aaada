/*
 * Defines the error messages of the ECUDiagnostics2 module, one small class per message, each a
 * BaseMessage subclass whose constructor alone fixes the message's identity and collects its
 * arguments. Every constructor passes Severity.Error to the base constructor, then sets the module
 * name, main module number 6, sub module number 340, its own message code and the
 * ResourceLookupMessage dialog format, and finally hands its zero, one or two object arguments to
 * AddParameter in declaration order. The classes share no state and need no call order beyond
 * construction. Each class here uses a different message code, from 505 to 556 and then 600 to
 * 603.
 */
using torneTec.Common.MessageHandler;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// Code 505, one argument. The constructor body runs only after base(Severity.Error) has
    /// returned, so the identity fields below are assigned to an object whose severity is already
    /// set.
    /// </summary>
    public class IDS_EXCEPTION_WHILE_GETTING_COMPLEX_DATA_TYPE_INFO_FROM_DBPARAMETERS :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_EXCEPTION_WHILE_GETTING_COMPLEX_DATA_TYPE_INFO_FROM_DBPARAMETERS(object param1) :
            base(Severity.Error)
        {
            // The module name and the numbers 6 and 340 are the same in every class in this file,
            // so only MessageCode tells these messages apart; a new message given a code already
            // used here could not be told apart by its numbers.
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 505;
            // The property and its enum type share the name DialogFormat; C# resolves the
            // right-hand side to the enum member, so no qualification is needed.
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            // The single argument is passed on unchecked, so a null argument reaches AddParameter
            // as null and the base class decides what happens to it.
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 506, one argument; apart from MessageCode its body is identical to the response variant
    /// that follows at 507.
    /// </summary>
    public class IDS_LOG_REQUEST_HAS_MORE_THEN_ONE_KEY :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_LOG_REQUEST_HAS_MORE_THEN_ONE_KEY(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 506;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 507, one argument; it differs from the request message above only in class name and
    /// code, so anything that reads the code is what separates the two.
    /// </summary>
    public class IDS_LOG_RESPONSE_HAS_MORE_THEN_ONE_KEY :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_LOG_RESPONSE_HAS_MORE_THEN_ONE_KEY(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 507;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 508, the first message in this file that takes two arguments.
    /// </summary>
    public class IDS_COULD_NOT_CREATE_VARDESC_OBJECT_IN_FUNCTION :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_COULD_NOT_CREATE_VARDESC_OBJECT_IN_FUNCTION(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 508;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            // Arguments are added in parameter order, so param1 is added before param2; swapping
            // them at a call site swaps their order in the base message.
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 509, one argument, held by the base class through AddParameter.
    /// </summary>
    public class IDS_COULD_NOT_CREATE_DEFAULT_TYPEDEFS :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_COULD_NOT_CREATE_DEFAULT_TYPEDEFS(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 509;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 510, one argument.
    /// </summary>
    public class IDS_COULD_NOT_CREATE_NEW_RASTER :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_COULD_NOT_CREATE_NEW_RASTER(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 510;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 511, one argument; like every object parameter here it accepts a value of any type, and
    /// a value type is boxed on the way in.
    /// </summary>
    public class IDS_COULD_NOT_CREATE_SCALING :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_COULD_NOT_CREATE_SCALING(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 511;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 512, one argument; the constructor does no conversion, so whatever value the caller
    /// passes is what AddParameter receives.
    /// </summary>
    public class IDS_HRESULT_ERROR :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_HRESULT_ERROR(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 512;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 513 with two arguments, added first param1 then param2.
    /// </summary>
    public class IDS_EXCEPTION_OCCURED :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_EXCEPTION_OCCURED(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 513;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 514, one argument; the messages at 546 and 552 have similar names but are separate
    /// classes with their own codes, so the caller's choice of class decides which code is raised.
    /// </summary>
    public class IDS_COULD_NOT_CREATE_NEW_BLOCKGROUP :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_COULD_NOT_CREATE_NEW_BLOCKGROUP(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 514;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 515, one argument.
    /// </summary>
    public class IDS_TYPEDEF_NOT_FOUND :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_TYPEDEF_NOT_FOUND(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 515;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 516, one argument.
    /// </summary>
    public class IDS_LOG_NOT_SUPPORTED_DATA_TYPE :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_LOG_NOT_SUPPORTED_DATA_TYPE(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 516;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 517, one argument.
    /// </summary>
    public class IDS_COULD_NOT_CREATE_USER_PROPERTY :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_COULD_NOT_CREATE_USER_PROPERTY(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 517;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 518, one argument; the name reads as a warning, but the constructor passes
    /// Severity.Error like every other class in this file.
    /// </summary>
    public class IDS_WARNING_LOG_ENTRIES :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_WARNING_LOG_ENTRIES(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 518;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 519, one argument.
    /// </summary>
    public class IDS_PARAMETER_HAS_NO_LIMITS :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_PARAMETER_HAS_NO_LIMITS(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 519;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 520, one argument; its maximum-length counterpart follows directly at 521 with an
    /// identical body apart from the code.
    /// </summary>
    public class IDS_NO_MIN_LENGTH_ATTRIBUTE :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_NO_MIN_LENGTH_ATTRIBUTE(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 520;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 521, one argument.
    /// </summary>
    public class IDS_NO_MAX_LENGTH_ATTRIBUTE :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_NO_MAX_LENGTH_ATTRIBUTE(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 521;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 522, one argument; paired with the upper-limit message at 523.
    /// </summary>
    public class IDS_NO_LOWER_LIMIT_ATTRIBUTE :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_NO_LOWER_LIMIT_ATTRIBUTE(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 522;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 523, one argument.
    /// </summary>
    public class IDS_NO_UPPER_LIMIT_ATTRIBUTE :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_NO_UPPER_LIMIT_ATTRIBUTE(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 523;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 524, one argument.
    /// </summary>
    public class IDS_TO_MUCH_SECURITY_ACCESS_JOBS :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_TO_MUCH_SECURITY_ACCESS_JOBS(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 524;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 525 and the first parameterless message here; AddParameter is never called, so the
    /// message carries no arguments.
    /// </summary>
    public class IDS_NO_SECURITY_ACCESS_JOB_FOUND :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_NO_SECURITY_ACCESS_JOB_FOUND() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 525;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 526, no arguments, so the instance carries nothing beyond its fixed identity and
    /// severity.
    /// </summary>
    public class IDS_EXCECUTING_SECURITY_ACCESS_JOB_FAILED :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_EXCECUTING_SECURITY_ACCESS_JOB_FAILED() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 526;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 527, no arguments.
    /// </summary>
    public class IDS_EXCEPTION_OCCURED_WHILE_CHECKING_DIAGCOMPRIMITIVE :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_EXCEPTION_OCCURED_WHILE_CHECKING_DIAGCOMPRIMITIVE() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 527;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 528, two arguments added in order param1 then param2.
    /// </summary>
    public class IDS_PRIMITIVE_CANCELD_DURING_EXCECUTION :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_PRIMITIVE_CANCELD_DURING_EXCECUTION(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 528;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 529, two arguments; its body matches the cancel message at 528 except for the code.
    /// </summary>
    public class IDS_PRIMITIVE_TERMINATED :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_PRIMITIVE_TERMINATED(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 529;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 530, no arguments, unlike the two neighbouring primitive messages at 528 and 529, which
    /// take two each.
    /// </summary>
    public class IDS_PRIMITIVE_CANCELED_FROM_QUEUE :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_PRIMITIVE_CANCELED_FROM_QUEUE() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 530;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 531, one argument.
    /// </summary>
    public class IDS_NO_READ_PARAMETER_FOUND :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_NO_READ_PARAMETER_FOUND(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 531;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 532, one argument.
    /// </summary>
    public class IDS_ERROR_WHILE_SETTING_CUSTOM_PROPERTY :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_ERROR_WHILE_SETTING_CUSTOM_PROPERTY(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 532;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 533, no arguments.
    /// </summary>
    public class IDS_ERROR_WHILE_SAVING_RESULTS :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_ERROR_WHILE_SAVING_RESULTS() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 533;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 534, two arguments added in declaration order.
    /// </summary>
    public class IDS_COULD_NOT_GET_OBJECT :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_COULD_NOT_GET_OBJECT(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 534;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 535, two arguments; a caller that passes the same value twice still gets two separate
    /// AddParameter calls, since the constructor does no comparison.
    /// </summary>
    public class IDS_EXCEPTION_OCCURED_WHILE_PARSING_RESPONSE_PARAMETERS :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_EXCEPTION_OCCURED_WHILE_PARSING_RESPONSE_PARAMETERS(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 535;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 536, no arguments.
    /// </summary>
    public class IDS_NO_PERFORMANCE_COUNTER_AVAILABLE :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_NO_PERFORMANCE_COUNTER_AVAILABLE() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 536;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 537, no arguments.
    /// </summary>
    public class IDS_RECORD_ARRAY_HAS_TO_BE_INCREASED :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_RECORD_ARRAY_HAS_TO_BE_INCREASED() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 537;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 538, one argument.
    /// </summary>
    public class IDS_COULD_NOT_GET_ACTIVE_RECORD_ARRAY :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_COULD_NOT_GET_ACTIVE_RECORD_ARRAY(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 538;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 539, no arguments.
    /// </summary>
    public class IDS_ERROR_OCCURED_WHILE_ADDING_DATA_TO_RECORD_ARRAY :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_ERROR_OCCURED_WHILE_ADDING_DATA_TO_RECORD_ARRAY() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 539;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 540, two arguments; this and the next three messages, codes 540 to 543, all take two
    /// arguments and differ only in code.
    /// </summary>
    public class IDS_KEY_REQUEST_PARAM_NOT_FOUND :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_KEY_REQUEST_PARAM_NOT_FOUND(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 540;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 541, two arguments.
    /// </summary>
    public class IDS_TABLE_RESPONSE_PARAMETER :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_TABLE_RESPONSE_PARAMETER(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 541;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 542, two arguments.
    /// </summary>
    public class IDS_TABLE_REQUEST_PARAM_NOT_FOUND :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_TABLE_REQUEST_PARAM_NOT_FOUND(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 542;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 543, two arguments, the last of the four two-argument parameter messages.
    /// </summary>
    public class IDS_KEY_RESPONSE_PARAM_NOT_FOUND :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_KEY_RESPONSE_PARAM_NOT_FOUND(object param1, object param2) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 543;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
            base.AddParameter(param2);
        }
    }
    /// <summary>
    /// Code 545, one argument.
    /// </summary>
    public class IDS_LOG_MIN_BIGGER_THEN_MAX :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_LOG_MIN_BIGGER_THEN_MAX(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 545;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 546, one argument.
    /// </summary>
    public class IDS_EXCEPTION_OCCURED_WHILE_CREATING_NEW_BLOCK_GROUP :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_EXCEPTION_OCCURED_WHILE_CREATING_NEW_BLOCK_GROUP(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 546;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 547, no arguments.
    /// </summary>
    public class IDS_EMPTY_STRUCTURE_FOUND :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_EMPTY_STRUCTURE_FOUND() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 547;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 548, no arguments.
    /// </summary>
    public class IDS_ERROR_OCCURED_WHILE_CHECKING_FOR_VARIABLES :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_ERROR_OCCURED_WHILE_CHECKING_FOR_VARIABLES() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 548;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 549, one argument; despite the warning name its severity is Error, as the base call
    /// shows.
    /// </summary>
    public class IDS_WARNING_MORE_THEN_ONE_KEY :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_WARNING_MORE_THEN_ONE_KEY(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 549;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 550, one argument, built the same way as the key message at 549.
    /// </summary>
    public class IDS_WARNING_MORE_THEN_ONE_TABLE :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_WARNING_MORE_THEN_ONE_TABLE(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 550;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 551, one argument; the similarly named message at 553 is a separate class with its own
    /// code.
    /// </summary>
    public class IDS_VARIBLE_WOULD_NOT_BE_ADDED :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_VARIBLE_WOULD_NOT_BE_ADDED(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 551;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 552, one argument.
    /// </summary>
    public class IDS_BLOCK_GROUP_COULD_NOT_BE_CREATED :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_BLOCK_GROUP_COULD_NOT_BE_CREATED(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 552;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 553, one argument.
    /// </summary>
    public class IDS_VARIABLE_COULD_NOT_BE_ADDED :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_VARIABLE_COULD_NOT_BE_ADDED(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 553;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 554, one argument.
    /// </summary>
    public class IDS_HW_RASTER_SAMPLERATE_TO_SMALL :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_HW_RASTER_SAMPLERATE_TO_SMALL(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 554;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 555, no arguments.
    /// </summary>
    public class IDS_ON_CHANGE_RASTER_NOT_ALLOWED :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_ON_CHANGE_RASTER_NOT_ALLOWED() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 555;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 556, no arguments; the warning name does not change the Error severity passed to the
    /// base constructor.
    /// </summary>
    public class IDS_WARNING_NO_VARIABLES_EXIST :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_WARNING_NO_VARIABLES_EXIST() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 556;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 600; the codes jump here from 556, and this class and the three after it use 600 to
    /// 603.
    /// </summary>
    public class IDS_END_VARDESC :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_END_VARDESC() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 600;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 601, no arguments.
    /// </summary>
    public class IDS_BEGIN_OF_MEASUREMENT_ERRORS :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_BEGIN_OF_MEASUREMENT_ERRORS() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 601;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
    /// <summary>
    /// Code 602, one argument.
    /// </summary>
    public class IDS_TO_MUCH_SIGNALS_FOR_RECORD_ARRAY :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_TO_MUCH_SIGNALS_FOR_RECORD_ARRAY(object param1) :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 602;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
            base.AddParameter(param1);
        }
    }
    /// <summary>
    /// Code 603, no arguments; this is the highest message code in the file.
    /// </summary>
    public class IDS_LOG_RECORD_ARRAY_OVERFLOW :
        torneTec.Common.MessageHandler.BaseMessage
    {
        public IDS_LOG_RECORD_ARRAY_OVERFLOW() :
            base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 603;
            this.DialogFormat = DialogFormat.ResourceLookupMessage;
        }
    }
}
