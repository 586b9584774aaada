using System.IO;
using torneTec.Common.MessageHandler;
using System.Resources;
using System.Windows.Forms;


// Summary:
//     This Namespace contains classes that are needed for the message handling in PlatformBase.
namespace torneTec.PlatformObjects.ECUDiagnostics2.Messages
{
    #region CDialogMessageHandler messages

    // Summary:
    //     Contains information about the error that the parameter in the torneTec.PlatformObjects.ECUDiagnostics2.DataContainer.ParameterRequestData 
    //      or torneTec.PlatformObjects.ECUDiagnostics2.DataContainer.ParameterRequestDataCollection 
    //      can not be found in hierarchy of the torneTec.PlatformObjects.ECUDiagnostics2.VariantDescription.VariantDescription.
    public class IDS_VARDESC_NOT_EXSIST_BUT_FLAG_IS_TRUE : BaseMessage
    {
        /// <summary>
        /// This message takes no parameters, so its text is fixed. It is an Error, unlike the copy
        /// and delete messages further down, which are Warnings.
        /// </summary>
        public IDS_VARDESC_NOT_EXSIST_BUT_FLAG_IS_TRUE()
            : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            // Every message in this file uses the same module name, main module number and sub
            // module number. Only the message code tells them apart, and the codes run from 1144
            // to 1150 without gaps.
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1144;
            this.DialogFormat = DialogFormat.MessageBox;
        }
    }

    // Summary:
    //     Contains information about the error that there the parameter in the torneTec.PlatformObjects.ECUDiagnostics2.DataContainer.ParameterRequestData 
    //      or torneTec.PlatformObjects.ECUDiagnostics2.DataContainer.ParameterRequestDataCollection that is found in the torneTec.PlatformObjects.ECUDiagnostics2.VariantDescription.VariantDescription
    //      doesn't saved with an ProgID, which is needed for the materialization in the torneTec.PlatformObjects.ECUDiagnostics2.FaultMemory.FaultMemory.
    public class IDS_FOUND_NO_ENTRY : BaseMessage
    {
        public IDS_FOUND_NO_ENTRY(object param1 , object param2)
            : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1145;
            this.DialogFormat = DialogFormat.MessageBox;
            // Parameters are added in argument order, so the caller's first argument becomes the
            // first message parameter.
            this.AddParameter(param1);
            this.AddParameter(param2);
        }
    }

    // Summary:
    //     Contains information about the error that happens while deleting the generated binary project 
    //      within the torneTec.PlatformObjects.ECUDiagnostics2.FaultMemory.FaultMemory or the torneTec.PlatformObjects.ECUDiagnostics2.ODXDatabase.ODXParser.
    public class IDS_ERROR_BY_DELETING_THE_BIN_PROJECT : BaseMessage
    {
        /// <summary>
        /// The single parameter is the path or file extension that could not be deleted, as the
        /// trailing comment says.
        /// </summary>
        public IDS_ERROR_BY_DELETING_THE_BIN_PROJECT(object param1)
            : base(Severity.Error)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1146;
            this.DialogFormat = DialogFormat.MessageBox;
            this.AddParameter(param1);
            //	Path or file extension 
        }
    }

    // Summary:
    //     Contains information about the error that the required source files within the torneTec.PlatformObjects.ECUDiagnostics2.FaultMemory.FaultMemory or torneTec.PlatformObjects.ECUDiagnostics2.ODXDatabase.ODXParser 
    //      can't be copied to the fbinary folder of the torneTec.PlatformObjects.ECUDiagnostics2.FaultMemory.FaultMemory 
    //      for further processing.
    public class IDS_ERROR_BY_COPY_FILES_IN_BINARY_FOLDER : BaseMessage
    {
        /// <summary>
        /// This is a Warning rather than an Error, so a failed copy is reported without the Error
        /// severity used for deleting the project.
        /// </summary>
        public IDS_ERROR_BY_COPY_FILES_IN_BINARY_FOLDER(object param1,object param2)
            : base(Severity.Warning)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1147;
            this.DialogFormat = DialogFormat.MessageBox;
            this.AddParameter(param1);
            this.AddParameter(param2);
            //	Path or file extension 
        }
    }

    // Summary:
    //     Contains information about the error that happens while deleting files within the binary folder of the torneTec.PlatformObjects.ECUDiagnostics2.FaultMemory.FaultMemory or the torneTec.PlatformObjects.ECUDiagnostics2.ODXDatabase.ODXParser.
    public class IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER : BaseMessage
    {
        /// <summary>
        /// This is also a Warning; both parameters are passed on in argument order.
        /// </summary>
        public IDS_ERROR_BY_DELETE_FILES_IN_BINARY_FOLDER(object param1, object param2)
            : base(Severity.Warning)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1148;
            this.DialogFormat = DialogFormat.MessageBox;
            this.AddParameter(param1);
            this.AddParameter(param2);
            //	Path or file extension 
        }
    }

    // Summary:
    //     Contains information about the warning that there are more ODX-databases  
    //     within the torneTec.PlatformObjects.ECUDiagnostics2.ODXDatabase.ODXParser then supported by the implementation of the torneTec.PlatformObjects.ECUDiagnostics2.ODXDatabase.ODXParser.
    public class IDS_MAX_ODX_DATABASES : BaseMessage
    {
        /// <summary>
        /// This message takes no parameters, so the supported maximum number of databases does not
        /// appear in its text.
        /// </summary>
        public IDS_MAX_ODX_DATABASES()
            : base(Severity.Warning)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1149;
            this.DialogFormat = DialogFormat.MessageBox;
        }
    }

    // Summary:
    //     Contains information about missing ECU Diagnostics 2 in wizard.
    public class IDS_IN_WIZARD_PLATFORM_NOT_EXSITS : BaseMessage
    {
        /// <summary>
        /// This is a Warning without parameters, raised from the wizard.
        /// </summary>
        public IDS_IN_WIZARD_PLATFORM_NOT_EXSITS()
            : base(Severity.Warning)
        {
            this.ModuleName = "ECUDiagnostics2";
            this.MainModuleNumber = 6;
            this.SubModuleNumber = 340;
            this.MessageCode = 1150;
            this.DialogFormat = DialogFormat.MessageBox;
        }
    }
    #endregion

}
