using System;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.Diagnostics;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    [ComImport]
    [Guid("199EB46A-D22F-49e1-B061-0551D7066D4F"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDSParameterizedService : IDSNamedObject
    {
        //
        // Summary:
        //     Gets the Short Name of the element.
        [DispId(100)]
        string ShortName { get; }

        //
        // Summary:
        //     Gets the Long Name of the element.
        [DispId(101)]
        string LongName { get; }

        //
        // Summary:
        //     Gets the Display Name of the element.
        [DispId(102)]
        string DisplayName { get; }

        //
        // Summary:
        //     Gets the Description of the element.
        [DispId(103)]
        string Description { get; }

        //
        // Summary:
        //     Returns the parent object
        //
        // Remarks:
        //     Returns the parent object.
        //
        // Returns:
        //     The object returned.
        [DispId(1)]
        object Parent { get; }

        //
        // Summary:
        //     Provides access to the DTC's (Diagnostic Trouble Code) of the service
        //
        // Remarks:
        //     Returns A IDSDiagnosticTroubleCodes object
        //
        // Returns:
        //     returns dTC's
        [DispId(2)]
        IDSDiagnosticTroubleCodes DiagnosticTroubleCodes { get; }

        //
        // Summary:
        //     Returns the unique name of the parameterized service
        //
        // Remarks:
        //     Returns the unique name of the ParameterizedService
        //
        // Returns:
        //     Name of the ParameterizedService
        [DispId(3)]
        string ParameterizedServiceUniqueName { get; }

        //
        // Summary:
        //     Configures the service instance with a certain service sepecification.
        //
        // Remarks:
        //     The ReadService parameter defines the service specification that should be
        //     used (if more than one exist).
        //
        // Parameters:
        //   bstrSelectedReadService:
        //     the name of the Readservice to use for DTC Determination
        [DispId(4)]
        void Configure(string bstrSelectedReadService);

        //
        // Summary:
        //     Provides a list of ENV_READ Parameterized Services
        //
        // Remarks:
        //     Returns A IDSParameterizedEnvreads object
        //
        // Returns:
        //     A list of ENV_READ Parameterized Services
        [DispId(5)]
        IDSParameterizedEnvreads ParameterizedEnvreads { get; }

        //
        // Summary:
        //     Provides a list of FAULTCLEAR_SINGLE Parameterized Services
        //
        // Remarks:
        //     Returns A IDSParameterizedFaultclearSingles object
        //
        // Returns:
        //     A list of FAULTCLEAR_SINGLE Parameterized Services
        [DispId(6)]
        IDSParameterizedFaultclearSingles ParameterizedFaultclearSingles { get; }

        //
        // Summary:
        //     Provides a list of FAULTCLEAR_ALL Parameterized Services
        //
        // Remarks:
        //     Returns A IDSParameterizedFaultclearAll object
        //
        // Returns:
        //     A list of FAULTCLEAR_ALL Parameterized Services
        [DispId(7)]
        IDSParameterizedFaultclearAlls ParameterizedFaultclearAlls { get; }

        //
        // Summary:
        //     Shows whether the object is selected or not
        //
        // Remarks:
        //     Shows whether the object is selected (1) or not selected (0). This can be used
        //     to better structure parametrized services groups. Selections are stored in the
        //     VEOS configuration that is part of an experiment.
        [DispId(8)]
        int Selected { get; }

        //
        // Summary:
        //     Selects this object.
        //
        // Remarks:
        //     Selects this object.    Selections are stored in the VEOS configuration that
        //     is part of an experiment.
        [DispId(9)]
        void Select();

        //
        // Summary:
        //     Executes the Readservice to retrieve all DTC's from the ECU.
        //
        // Remarks:
        //     This executes the Readservice to retrieve all DTC's from the ECU.
        //
        // Parameters:
        //   piResult:
        //     The object that should receive the response
        //
        //   ppiExecuteAccessor:
        //     The object that controls execution, e.g. canceling the execution. It is deleted
        //     automatically if the respective service has got a response.
        //
        //   ExternalParameters:
        //     This depends on the value of ppiRequestParameters. That's either 0 or the parameters
        //     required for the request that's done internally.
        //
        //   ppiRequestParameters:
        //     This can be null (Nothing in Visual Basic). The optional request parameters.
        //
        //   varPdu:
        //     This can be dsuNull. The Protocol Data Unit if the service should be executed
        //     with one literal instead of parameters. Parameters can be 0 in such a case.
        [DispId(10)]
        void ExecuteReadDTC([In][MarshalAs(UnmanagedType.Interface)] IDSDiagnosticResult piResult, [MarshalAs(UnmanagedType.Interface)] out IDSDiagnosticExecuteAccessor ppiExecuteAccessor, out string[] ExternalParameters, [MarshalAs(UnmanagedType.Interface)] out IDSRequestParameters ppiRequestParameters, out object varPdu);

        //
        // Summary:
        //     Executes the Faultclear Service to clear all DTC's in the ECU.
        //
        // Remarks:
        //     This executes the Faultclear Service to clear all DTC's in the ECU.
        //
        // Parameters:
        //   piResult:
        //     The object that should receive the response
        //
        //   ppiExecuteAccessor:
        //     The object that controls execution, e.g. canceling the execution. It is deleted
        //     automatically if the respective service has got a response.
        //
        //   ppiRequestParameters:
        //     This can be null (Nothing in Visual Basic). The optional request parameters.
        //
        //   varPdu:
        //     This can be dsuNull. The Protocol Data Unit if the service should be executed
        //     with one literal instead of parameters. Parameters can be 0 in such a case.
        [DispId(11)]
        void ExecuteClearAllDTCs([In][MarshalAs(UnmanagedType.Interface)] IDSDiagnosticResult piResult, [MarshalAs(UnmanagedType.Interface)] out IDSDiagnosticExecuteAccessor ppiExecuteAccessor, [MarshalAs(UnmanagedType.Interface)] out IDSRequestParameters ppiRequestParameters, out object varPdu);

        //
        // Summary:
        //     Executes the Faultclear Service to clear a Single DTC in the ECU.
        //
        // Remarks:
        //     This executes the Faultclear Service to clear a Single DTC in the ECU.
        //
        // Parameters:
        //   DTCNumber:
        //     Identifies which DTC should be cleared from the ECU.
        //
        //   piResult:
        //     The object that should receive the response
        //
        //   ppiExecuteAccessor:
        //     The object that controls execution, e.g. canceling the execution. It is deleted
        //     automatically if the respective service has got a response.
        //
        //   ppiRequestParameters:
        //     This can be null (Nothing in Visual Basic). The optional request parameters.
        //
        //   varPdu:
        //     This can be dsuNull. The Protocol Data Unit if the service should be executed
        //     with one literal instead of parameters. Parameters can be 0 in such a case.
        [DispId(12)]
        void ExecuteClearSingleDTC(ref object DTCNumber, [In][MarshalAs(UnmanagedType.Interface)] IDSDiagnosticResult piResult, [MarshalAs(UnmanagedType.Interface)] out IDSDiagnosticExecuteAccessor ppiExecuteAccessor, [MarshalAs(UnmanagedType.Interface)] out IDSRequestParameters ppiRequestParameters, out object varPdu);

        //
        // Summary:
        //     Executes the EnvRead Service to read the Environment Data of the provided DTC
        //     from the ECU.
        //
        // Remarks:
        //     This executes the EnvRead Service to read the Environment Data of the provided
        //     DTC from the ECU.
        //
        // Parameters:
        //   DTCNumber:
        //     Identifies which DTC's Environment Data should be read from the ECU.
        //
        //   piResult:
        //     The object that should receive the response
        //
        //   ExternalParameters:
        //     This depends on the value of ppiRequestParameters. That's either 0 or the parameters
        //     required for the request that's done internally.
        //
        //   ExternalParameterValues:
        //     values for service parameters
        //
        //   ppiExecuteAccessor:
        //     The object that controls execution, e.g. canceling the execution. It is deleted
        //     automatically if the respective service has got a response
        //
        //   ppiRequestParameters:
        //     This can be null (Nothing in Visual Basic). The optional request parameters.
        //
        //   varPdu:
        //     This can be dsuNull. The Protocol Data Unit if the service should be executed
        //     with one literal instead of parameters. Parameters can be 0 in such a case.
        [DispId(13)]
        void ExecuteReadEnvironmentData(ref object DTCNumber, [In][MarshalAs(UnmanagedType.Interface)] IDSDiagnosticResult piResult, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_BSTR)] string[] ExternalParameters, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_VARIANT)] object[] ExternalParameterValues, [MarshalAs(UnmanagedType.Interface)] out IDSDiagnosticExecuteAccessor ppiExecuteAccessor, [MarshalAs(UnmanagedType.Interface)] out IDSRequestParameters ppiRequestParameters, out object varPdu);
    }
}
