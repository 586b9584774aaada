using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    /// <summary>
    /// <para xml:lang="en">Main module message.</para>
    /// </summary>
    public class IDS_MAIN_MOD : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_MAIN_MOD message.</para>
        /// </summary>
        public IDS_MAIN_MOD()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            // Every message in this file uses this module name with main module 6 and submodule
            // 340, so MessageCode is the only field that tells the classes apart. A new message
            // needs a code that no class here already uses.
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 1 opens the general range. In this file that range runs up to code 20, below
            // the markers at 50 and 99.
            MessageCode = 1;
            // All messages here share this dialog format and the Debug severity passed to the base
            // constructor, including the failure messages.
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">On-demand message ID with language extension.</para>
    /// </summary>
    public class IDS_LANGUAGE_EXTENSION : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_LANGUAGE_EXTENSION message.</para>
        /// </summary>
        public IDS_LANGUAGE_EXTENSION()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 2. Like code 1, it adds no parameter; the failure messages from code 11 on are
            // the ones that add parameters.
            MessageCode = 2;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Generic failure text.</para>
    /// </summary>
    public class IDS_FUNCTION_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_FUNCTION_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">Called function that have failed.</para>
        /// </param>
        public IDS_FUNCTION_FAILED(Object param1)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 11. Its single parameter names the function that failed.
            MessageCode = 11;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            // The argument is stored as Object and passed on without any check, so a null argument
            // reaches AddParameter unchanged.
            AddParameter(param1);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Generic failure text.</para>
    /// </summary>
    public class IDS_FUNCTION_FAILED2 : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_FUNCTION_FAILED2 message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">Called function that have failed.</para>
        /// </param>
        public IDS_FUNCTION_FAILED2(Object param1)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 12 has the same summary and parameter as code 11, so the two classes differ
            // only in this number. The caller picks the code by picking the class.
            MessageCode = 12;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Generic fail message for interface methode calls.</para>
    /// </summary>
    public class IDS_INTERFACE_METHOD_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_INTERFACE_METHOD_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">Called function that have failed.</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">Name of the interface that provides the function.</para>
        /// </param>
        public IDS_INTERFACE_METHOD_FAILED(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            MessageCode = 13;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            // The function name is added first and the interface name second. Parameters are kept
            // in the order AddParameter is called, so swapping these two calls swaps them in the
            // message.
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Generic fail message for COM-errors.</para>
    /// </summary>
    public class IDS_COM_EXCEPTION : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_COM_EXCEPTION message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">Description of the occured error.</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">Name of the interface that provides the function.</para>
        /// </param>
        public IDS_COM_EXCEPTION(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 14. Here param1 is an error description rather than a function name, while
            // param2 still names the interface, as in code 13.
            MessageCode = 14;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            // Keep the description first and the interface second, matching the constructor order.
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Method returns HRESULT_FROM_WIN32(ERROR_INVALID_PARAMETER)</para>
    /// </summary>
    public class IDS_INVALID_GIVEN_PARAMETER : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_INVALID_GIVEN_PARAMETER message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">Name of the parameter that caused the failure.</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">Name of the interface that provides the function.</para>
        /// </param>
        public IDS_INVALID_GIVEN_PARAMETER(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 15. param1 is the name of the rejected parameter, and param2 is the interface
            // that provides the method.
            MessageCode = 15;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Invalid pointer message.</para>
    /// </summary>
    public class IDS_INVALID_POINTER : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_INVALID_POINTER message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">Name of the pointer parameter that is not initialized.</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">Name of the interface that provides the function.</para>
        /// </param>
        public IDS_INVALID_POINTER(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 16. It has the same two-parameter shape as code 15, but param1 names a pointer
            // parameter.
            MessageCode = 16;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">COM failure text.</para>
    /// </summary>
    public class IDS_COM_ERROR : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_COM_ERROR message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">Error type.</para>
        /// </param>
        public IDS_COM_ERROR(Object param1)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 17. It takes a single parameter holding the error type, unlike the
            // two-parameter COM message at code 14.
            MessageCode = 17;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to create desired object.</para>
    /// </summary>
    public class IDS_CREATE_INSTANCE_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_CREATE_INSTANCE_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">The class that should have been created.</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">The interface the object uses to communicate with ECU-Diagnostics.</para>
        /// </param>
        public IDS_CREATE_INSTANCE_FAILED(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 18. param1 is the class that was to be created, and param2 is the interface it
            // should be used through.
            MessageCode = 18;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            // The class name must come first and the interface second; code 19 uses the same
            // order.
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Object does not support the interface.</para>
    /// </summary>
    public class IDS_E_NOINTERFACE : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_E_NOINTERFACE message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">The class that is used to create a object instance.</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">Name of the interface that should be supported by object instance.</para>
        /// </param>
        public IDS_E_NOINTERFACE(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 19. It has the same parameter order as code 18: the class first, then the
            // interface it lacks.
            MessageCode = 19;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">The method has failed due to lack of memory.</para>
    /// </summary>
    public class IDS_E_OUTOFMEMORY : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_E_OUTOFMEMORY message.</para>
        /// </summary>
        public IDS_E_OUTOFMEMORY()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 20 is the highest code in the general range and takes no parameters.
            MessageCode = 20;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Start of series of error messages</para>
    /// </summary>
    public class IDS_START_GLOBAL_ERRORS : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_START_GLOBAL_ERRORS message.</para>
        /// </summary>
        public IDS_START_GLOBAL_ERRORS()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 50 is the start marker for the global error series. No class in this file uses
            // a code between this marker and the end marker at 99.
            MessageCode = 50;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">End of series of error messages</para>
    /// </summary>
    public class IDS_END_GLOBAL_ERRORS : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_END_GLOBAL_ERRORS message.</para>
        /// </summary>
        public IDS_END_GLOBAL_ERRORS()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 99 is the end marker paired with code 50. It carries no parameters.
            MessageCode = 99;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Start error messages for D-System access</para>
    /// </summary>
    public class IDS_START_DSYSTEM_ERRORS : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_START_DSYSTEM_ERRORS message.</para>
        /// </summary>
        public IDS_START_DSYSTEM_ERRORS()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 100 starts the D-System range. The D-System messages in this file use codes 102
            // to 128.
            MessageCode = 100;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Exception error</para>
    /// </summary>
    public class IDS_DSYSTEM_EXCEPTION : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_EXCEPTION message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">The method with the error</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">Description of the error</para>
        /// </param>
        public IDS_DSYSTEM_EXCEPTION(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 102. param1 is the method, and param2 is the error description.
            MessageCode = 102;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            // The method name is added before the description. Code 106 uses the same order, so
            // both messages read alike.
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Method is called in wrong D-System state</para>
    /// </summary>
    public class IDS_DSYSTEM_IN_WRONG_STATE : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_IN_WRONG_STATE message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">The method used</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">The wrong state</para>
        /// </param>
        public IDS_DSYSTEM_IN_WRONG_STATE(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 103. param1 is the method that was called, and param2 is the state it was
            // called in.
            MessageCode = 103;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Method failed</para>
    /// </summary>
    public class IDS_DSYSTEM_METHOD_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_METHOD_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">The failing D-System method</para>
        /// </param>
        public IDS_DSYSTEM_METHOD_FAILED(Object param1)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 104. It takes only the name of the failing D-System method.
            MessageCode = 104;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// <para xml:lang="en">There are no logical links defined for this project</para>
    /// </summary>
    public class IDS_DSYSTEM_NO_LOGICAL_LINKS : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_NO_LOGICAL_LINKS message.</para>
        /// </summary>
        public IDS_DSYSTEM_NO_LOGICAL_LINKS()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 105. It takes no parameters, so the message cannot say which project has no
            // logical links.
            MessageCode = 105;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">COM-Exception</para>
    /// </summary>
    public class IDS_DSYSTEM_COM_EXCEPTION : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_COM_EXCEPTION message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">The method which failed</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">Description of the error</para>
        /// </param>
        public IDS_DSYSTEM_COM_EXCEPTION(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 106. It has the same parameters as code 102 (method, then description), so only
            // the code separates a COM exception from another exception.
            MessageCode = 106;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">D-System not created error</para>
    /// </summary>
    public class IDS_DSYSTEM_NOT_CREATED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_NOT_CREATED message.</para>
        /// </summary>
        public IDS_DSYSTEM_NOT_CREATED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 107. It takes no parameters.
            MessageCode = 107;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to deselect project error</para>
    /// </summary>
    public class IDS_DSYSTEM_DESELECT_PROJECT_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_DESELECT_PROJECT_FAILED message.</para>
        /// </summary>
        public IDS_DSYSTEM_DESELECT_PROJECT_FAILED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 108. It takes no parameters.
            MessageCode = 108;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to get D-System interface</para>
    /// </summary>
    public class IDS_DSYSTEM_GET_INTERFACE_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_GET_INTERFACE_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">The interface that was not available</para>
        /// </param>
        public IDS_DSYSTEM_GET_INTERFACE_FAILED(Object param1)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 109. Its single parameter names the interface that could not be obtained.
            MessageCode = 109;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to create D-System message</para>
    /// </summary>
    public class IDS_DSYSTEM_CREATE_DSYSTEM_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_CREATE_DSYSTEM_FAILED message.</para>
        /// </summary>
        public IDS_DSYSTEM_CREATE_DSYSTEM_FAILED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 110. It takes no parameters.
            MessageCode = 110;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">No ECU-Diagnostics project found in current D-System project</para>
    /// </summary>
    public class IDS_DSYSTEM_NO_DB_PROJECT : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_NO_DB_PROJECT message.</para>
        /// </summary>
        public IDS_DSYSTEM_NO_DB_PROJECT()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 111 covers the case of no ECU-Diagnostics project. Code 112 covers more than
            // one. Together they cover both counts other than exactly one.
            MessageCode = 111;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">More than one ECU-Diagnostics project in current D-System project</para>
    /// </summary>
    public class IDS_DSYSTEM_MORE_THAN_ONE_DB_PROJECT : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_MORE_THAN_ONE_DB_PROJECT message.</para>
        /// </summary>
        public IDS_DSYSTEM_MORE_THAN_ONE_DB_PROJECT()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 112 is the counterpart of code 111.
            MessageCode = 112;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to deselect VIT error</para>
    /// </summary>
    public class IDS_DSYSTEM_DESELECT_VIT_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_DESELECT_VIT_FAILED message.</para>
        /// </summary>
        public IDS_DSYSTEM_DESELECT_VIT_FAILED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 113 is the VIT counterpart of code 108 (deselect project failed).
            MessageCode = 113;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">No VIT in project error</para>
    /// </summary>
    public class IDS_DSYSTEM_NO_VIT : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_NO_VIT message.</para>
        /// </summary>
        public IDS_DSYSTEM_NO_VIT()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 114. It takes no parameters.
            MessageCode = 114;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">No VIT is selected error</para>
    /// </summary>
    public class IDS_DSYSTEM_NO_VIT_SELECTED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_NO_VIT_SELECTED message.</para>
        /// </summary>
        public IDS_DSYSTEM_NO_VIT_SELECTED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 115. It takes no parameters.
            MessageCode = 115;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">No ECU-Diagnostics project selected error</para>
    /// </summary>
    public class IDS_DSYSTEM_NO_PROJECT_SELECTED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_NO_PROJECT_SELECTED message.</para>
        /// </summary>
        public IDS_DSYSTEM_NO_PROJECT_SELECTED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 116 is the project counterpart of code 115.
            MessageCode = 116;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to select VIT error</para>
    /// </summary>
    public class IDS_DSYSTEM_SELECT_VIT_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_SELECT_VIT_FAILED message.</para>
        /// </summary>
        public IDS_DSYSTEM_SELECT_VIT_FAILED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 117 is the select counterpart of code 113.
            MessageCode = 117;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Run-Time server not created error</para>
    /// </summary>
    public class IDS_DSYSTEM_RTS_NOT_CREATED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_RTS_NOT_CREATED message.</para>
        /// </summary>
        public IDS_DSYSTEM_RTS_NOT_CREATED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 118. It takes no parameters.
            MessageCode = 118;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Project already selected error</para>
    /// </summary>
    public class IDS_DSYSTEM_PROJECT_ALREADY_SELECTED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_PROJECT_ALREADY_SELECTED message.</para>
        /// </summary>
        public IDS_DSYSTEM_PROJECT_ALREADY_SELECTED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 119. It takes no parameters.
            MessageCode = 119;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to create logical link collection error</para>
    /// </summary>
    public class IDS_DSYSTEM_CREATE_LOGICAL_LINK_COLLECTION_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_CREATE_LOGICAL_LINK_COLLECTION_FAILED message.</para>
        /// </summary>
        public IDS_DSYSTEM_CREATE_LOGICAL_LINK_COLLECTION_FAILED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 120. It takes no parameters.
            MessageCode = 120;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to remove all logical links error</para>
    /// </summary>
    public class IDS_DSYSTEM_REMOVE_LL_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_REMOVE_LL_FAILED message.</para>
        /// </summary>
        public IDS_DSYSTEM_REMOVE_LL_FAILED()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 121. It takes no parameters.
            MessageCode = 121;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">No logical link present error</para>
    /// </summary>
    public class IDS_DSYSTEM_NO_LL : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_NO_LL message.</para>
        /// </summary>
        public IDS_DSYSTEM_NO_LL()
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 122. It takes no parameters.
            MessageCode = 122;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to get LL info error</para>
    /// </summary>
    public class IDS_DSYSTEM_GET_LL_INFO_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_GET_LL_INFO_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">LL name</para>
        /// </param>
        public IDS_DSYSTEM_GET_LL_INFO_FAILED(Object param1)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 123. It is the first of four logical-link messages (codes 123 to 126) that each
            // take only the link name.
            MessageCode = 123;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to create logical link error</para>
    /// </summary>
    public class IDS_DSYSTEM_CREATE_LOGICAL_LINK_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_CREATE_LOGICAL_LINK_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">LL name</para>
        /// </param>
        public IDS_DSYSTEM_CREATE_LOGICAL_LINK_FAILED(Object param1)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 124. Its only parameter is the link name.
            MessageCode = 124;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to open LL error</para>
    /// </summary>
    public class IDS_DSYSTEM_LOGICAL_LINK_OPEN_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_LOGICAL_LINK_OPEN_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">LL name</para>
        /// </param>
        public IDS_DSYSTEM_LOGICAL_LINK_OPEN_FAILED(Object param1)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 125. Its only parameter is the link name.
            MessageCode = 125;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to close LL error</para>
    /// </summary>
    public class IDS_DSYSTEM_CLOSE_LL_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_CLOSE_LL_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">LL name</para>
        /// </param>
        public IDS_DSYSTEM_CLOSE_LL_FAILED(Object param1)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 126. Its only parameter is the link name.
            MessageCode = 126;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to start VCI communication error</para>
    /// </summary>
    public class IDS_DSYSTEM_SERVICE_START_COMMU_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_SERVICE_START_COMMU_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">INT return value</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">Error description</para>
        /// </param>
        public IDS_DSYSTEM_SERVICE_START_COMMU_FAILED(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 127. It takes the integer return value first and its description second.
            MessageCode = 127;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            // Keep the return value before the description; code 128 adds its parameters in the
            // same order.
            AddParameter(param1);
            AddParameter(param2);
        }
    }

    /// <summary>
    /// <para xml:lang="en">Failed to stop VCI communication error</para>
    /// </summary>
    public class IDS_DSYSTEM_SERVICE_STOP_COMMU_FAILED : torneTec.Common.MessageHandler.BaseMessage
    {
        /// <summary>
        /// <para xml:lang="en">Creates a IDS_DSYSTEM_SERVICE_STOP_COMMU_FAILED message.</para>
        /// </summary>
        /// <param name="param1">
        /// <para xml:lang="en">INT return value</para>
        /// </param>
        /// <param name="param2">
        /// <para xml:lang="en">Error description</para>
        /// </param>
        public IDS_DSYSTEM_SERVICE_STOP_COMMU_FAILED(Object param1, Object param2)
            : base(torneTec.Common.MessageHandler.Severity.Debug)
        {
            ModuleName = "ECUDiagnostics2";
            MainModuleNumber = 6;
            SubModuleNumber = 340;
            // Code 128 is the stop counterpart of code 127 and the highest code in this file.
            MessageCode = 128;
            DialogFormat = torneTec.Common.MessageHandler.DialogFormat.CarriageReturns;
            AddParameter(param1);
            AddParameter(param2);
        }
    }
}
