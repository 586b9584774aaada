using System;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// COM interop does not put the members of a base interface into the vtable of a derived
    /// managed interface. The IDSNamedObject members are therefore repeated first to fill their
    /// slots, and they must stay ahead of the own members in this order. The DispIds fix late-bound
    /// IDispatch calls and must not change. In Execute the three arrays are sized by lParamCount
    /// (SizeParamIndex = 1), and in RequestParametersChanged by lCount (index 0). Names, paths and
    /// values at the same index describe one parameter, so with a count of 3 each array must supply
    /// three elements. GetDisplayFunctionalClasses and GetShortNameFunctionalClasses return a raw
    /// pointer that is not marshalled, and plCount gives the number of entries to read from it.
    /// Executable and CyclicUpdatePossible are ints holding 1 or 0, not bool, so compare against
    /// the number. Execute and ExecutePdu hand back the accessor through an out parameter.
    /// </summary>
    [ComImport]
    [Guid("A81A8676-2AC6-494B-AF20-D6D6835323FE"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDSDiagnosticItemCOMAccess : IDSNamedObject
    {
        //
        // Summary:
        //     Gets the Short Name of an element.
        [DispId(100)]
        string ShortName { get; }

        //
        // Summary:
        //     Gets the Long Name of an element.
        [DispId(101)]
        string LongName { get; }

        //
        // Summary:
        //     Gets the Display Name of an element.
        [DispId(102)]
        string DisplayName { get; }

        //
        // Summary:
        //     Gets the Description of an element.
        [DispId(103)]
        string Description { get; }

        //
        // Summary:
        //     Gets the current request parameters used as a basis for service execution.
        [DispId(1)]
        IDSRequestParameters RequestParameters { get; }

        //
        // Summary:
        //     Gets a value that indicates whether the service can be executed.
        //
        // Returns:
        //     1 if the service can be executed, otherwise 0.
        [DispId(2)]
        int Executable { get; }

        //
        // Summary:
        //     Gets a value whether the service can be executed cyclically.
        //
        // Returns:
        //     1 if the service can be executed cyclically, otherwise 0.
        [DispId(4)]
        int CyclicUpdatePossible { get; }

        //
        // Summary:
        //     Starts execution for this service and provides parameter values to prepare it.
        //
        // Parameters:
        //   dCyclicTime:
        //     Cycle time for cyclic execution. 0.0 for one shot.
        //
        //   lParamCount:
        //     Number of parameters provided.
        //
        //   pbstrShortNames:
        //     Short names of the parameters that should be set prior to the execution of the
        //     service.
        //
        //   pbstrShortPaths:
        //     Short paths of the parameters that should be set prior to the execution of the
        //     service.
        //
        //   pvarParams:
        //     Values of the parameters that should be set prior to the execution of the service.
        //
        //   piResult:
        //     The result interface the service should use to notify the client of the service
        //     execution.
        //
        //   ppiExecuteAccessor:
        //     Allows further external control of the service execution.
        [DispId(5)]
        void Execute([In] double dCyclicTime, [In] int lParamCount, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] pbstrShortNames, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] pbstrShortPaths, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] object[] pvarParams, [In] IDSDiagnosticResult piResult, [Out] out IDSDiagnosticExecuteAccessor ppiExecuteAccessor);

        //
        // Summary:
        //     Notification of request parameters change since last execution for this service.
        //
        // Parameters:
        //   lCount:
        //     Number of parameters that have changed.
        //
        //   pbstrShortNames:
        //     Short names of the parameters that have changed.
        //
        //   pbstrShortPaths:
        //     Short paths of the parameters that have changed.
        //
        //   pvarValues:
        //     New values of the parameters.
        //
        //   pResult:
        //     The result interface the service should use to notify the client reponses are
        //     available. Can be null.
        [DispId(6)]
        void RequestParametersChanged([In] int lCount, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] string[] pbstrShortNames, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] string[] pbstrShortPaths, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] object[] pvarValues, [In] IDSRequestParameterChangedResult pResult);

        //
        // Summary:
        //     Gets the functional classes of the service in a user-interface-friendly form.
        //
        // Parameters:
        //   plCount:
        //     Number of functional classes.
        //
        // Returns:
        //     Functional classes.
        [DispId(7)]
        IntPtr GetDisplayFunctionalClasses(out int plCount);

        //
        // Summary:
        //     Gets the functional classes of the service as they are specified in the underlying
        //     diagnostic database.
        //
        // Parameters:
        //   plCount:
        //     Number of functional classes.
        //
        // Returns:
        //     Functional classes.
        [DispId(8)]
        IntPtr GetShortNameFunctionalClasses(out int plCount);

        //
        // Summary:
        //     Starts the execution of the service with the PDU provided instead of the service's
        //     parameter values.
        //
        // Parameters:
        //   dCyclicTime:
        //     Cycle time for cyclic execution. 0.0 for one shot.
        //
        //   pvarValues:
        //     The Protocol Data Unit the service should be executed with.
        //
        //   piResult:
        //     The result interface the service should use to notify the client of the service
        //     execution.
        //
        //   ppiExecuteAccessor:
        //     Allows external control of the execution.
        [DispId(9)]
        void ExecutePdu([In] double dCyclicTime, [In] object pvarValues, [In] IDSDiagnosticResult piResult, [Out] out IDSDiagnosticExecuteAccessor ppiExecuteAccessor);

        //
        // Summary:
        //     Gets the service identifier.
        //
        // Returns:
        //     The service identifier.
        [DispId(10)]
        int ServiceID { get; }
    }
}
