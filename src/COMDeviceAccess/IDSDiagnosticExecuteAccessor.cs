using System;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// This is a dual interface, so the vtable order and signatures must match the native
    /// definition. In UpdateParameters all three arrays are sized by lParamCount, and entry i of
    /// the names, paths and values belongs together. With lParamCount 2, each array supplies two
    /// elements.
    /// </summary>
    [ComImport]
    [Guid("A6CE0191-4075-4C7B-B8DA-022BA2D5A2BD"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDSDiagnosticExecuteAccessor
    {
        //
        // Summary:
        //     Cancels the execution.
        void Cancel();

        //
        // Summary:
        //     Sets the new cycle time.
        //
        // Parameters:
        //   dCycleTime:
        //     New cycle time in seconds.
        void SetCycleTime([In] double dCycleTime);

        //
        // Summary:
        //     Updates the parameters.
        //
        // Parameters:
        //   lParamCount:
        //     Number of parameters to be added.
        //
        //   pbstrShortNames:
        //     Short names of the parameters that should be added or updated.
        //
        //   pbstrShortPaths:
        //     Short paths of the parameters that should be added or updated.
        //
        //   pvarParams:
        //     Parameter values.
        void UpdateParameters([In] int lParamCount, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] string[] pbstrShortNames, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] string[] pbstrShortPaths, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] object[] pvarParams);

        //
        // Summary:
        //     Updates the Protocol Data Unit (PDU).
        //
        // Parameters:
        //   varPdu:
        //     New PDU.
        void UpdatePdu([In] object varPdu);
    }
}
