using System;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.Diagnostics;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// The client implements this interface and passes it as piResult. Responses then arrive
    /// through these methods. Because it derives from IUnknown, callers bind by vtable slot. The
    /// method order must therefore stay as declared, and the Guid must match the native interface.
    /// In NewResults, SizeParamIndex = 0 makes lParamCount the marshalled length of
    /// ppiDiagParameters, so the count and the array must agree.
    /// </summary>
    [ComImport]
    [Guid("A6CE0191-4075-4C7B-B8DA-022BA2D5A2BD"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDSDiagnosticResult
    {
        //
        // Summary:
        //     Notifies the client that the response is finished.
        void RequestFinished();

        //
        // Summary:
        //     Notifies the client that the request has failed.
        //
        // Parameters:
        //   bstrErrorInfo:
        //     Error information.
        void RequestFailed([In] string bstrErrorInfo);

        //
        // Summary:
        //     Notifies the client of new execution results.
        //
        // Parameters:
        //   lParamCount:
        //     Number of results provided.
        //
        //   ppiDiagParameters:
        //     Collection of new results.
        //
        //   resstflResponseState:
        //     Response state flag.
        //
        //   daTime:
        //     Time of this result.
        //
        //   bstrPDU:
        //     Response Protocol Data Unit.
        void NewResults([In] int lParamCount, [In][MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] IDSDiagnosticParameter[] ppiDiagParameters, [In] ResponseStateFlag resstflResponseState, [In] DateTime daTime, [In] string bstrPDU);

        //
        // Summary:
        //     Notifies the client of new PDU.
        //
        // Parameters:
        //   bstrPDU:
        //     The new PDU.
        //
        //   daTime:
        //     Time of the result.
        void RequestPDUChanged([In] string bstrPDU, [In] DateTime daTime);

        //
        // Summary:
        //     Notifies the client that the request has been canceled.
        void RequestCanceled();
    }
}
