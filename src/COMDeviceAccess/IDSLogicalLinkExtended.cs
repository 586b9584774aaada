using System;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// The IDSNamedObject members are repeated before the own members because COM interop does not
    /// merge inherited members into the vtable. Member order defines the vtable slots and must
    /// match the native interface, so new members can only be appended at the end. DispIds fix
    /// late-bound IDispatch calls and must stay unchanged. Selected is an int holding 1 or 0, not
    /// bool. In ExecuteHexService, piResult and the accessor are marshalled as COM interfaces, and
    /// the data bytes travel as an object, such as the string "00 11 22". GetDTCInformation passes
    /// the DTC numbers as a SAFEARRAY of VT_I4, so each number must fit a 32-bit int. The result is
    /// a SAFEARRAY of VT_RECORD whose element type is DSTStructDTCInformation, and that struct
    /// layout must match the native record or the fields are misread. Parent may be null for
    /// top-level elements, so callers must check it before use.
    /// </summary>
    [ComImport]
    [Guid("B4EDC24B-5B5B-40F7-B306-036326D8039E"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDSLogicalLinkExtended : IDSLogicalLink, IDSNamedObject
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
        //     Returns the parent object. There is no IDL-based definition of the parent object.
        //     The parent object should at least support IDispatch and get the information
        //     contained in the parent object using IDispatch. It is for instance possible
        //     that the objects in the ProjectTree's item data have no parents if they are
        //     top level platform elements. In this case null is returned.
        //
        // Returns:
        //     The object returned.
        [DispId(1)]
        object Parent { get; }

        //
        // Summary:
        //     Provides access to the parameterized services
        //
        // Remarks:
        //     Provides access to the parameterized services functionality instance, which is the entry point for
        //     all functionality that depend on selected parameterized services functionality
        //     (e.g. diagnostic trouble code services or standard services, already configured
        //     with a certain specification).
        //
        // Returns:
        //     A IDSParameterizedServices object
        [DispId(2)]
        IDSParameterizedServices ParameterizedServices { get; }

        //
        // Summary:
        //     Shows whether the object is selected or not
        //
        // Remarks:
        //     Shows whether the object is selected (1) or not selected (0). This can be used
        //     to better structure parametrized services groups. Selections are stored in the
        //     VEOS configuration that is part of an experiment.
        [DispId(3)]
        int Selected { get; }

        //
        // Summary:
        //     Returns the connection state
        //
        // Remarks:
        //     Returns the connection state of the LogicalLink object.
        //
        // Returns:
        //     The connection state of the LogicalLink.
        [DispId(4)]
        LogicalLinkConnectionState ConnectionState { get; }

        //
        // Summary:
        //     Provides access to the Diagnostic Services.
        //
        // Returns:
        //     A IDSDiagnosticsServices object.
        [DispId(5)]
        IDSDiagnosticsServices DiagnosticsServices { get; }

        //
        // Summary:
        //     Provides access to the Control Primitives.
        //
        // Returns:
        //     A IDSControlPrimitives object.
        [DispId(6)]
        IDSControlPrimitives ControlPrimitives { get; }

        //
        // Summary:
        //     Provides access to Diagnostic Jobs
        //
        // Returns:
        //     A IDSDiagnosticJobs object
        [DispId(7)]
        IDSDiagnosticJobs DiagnosticJobs { get; }

        //
        // Summary:
        //     Returns the ShortName of the parent
        //
        // Returns:
        //     A string containing the parent's short name.
        [DispId(8)]
        string ParentShortName { get; }

        //
        // Summary:
        //     Returns the type of the parent object
        //
        // Returns:
        //     The type of the parent
        [DispId(9)]
        tagLocationTypes LocationType { get; }

        //
        // Summary:
        //     Provides a diagnostic item for the protocol parameter set.
        //
        // Returns:
        //     A IDSDiagnosticItem object
        [DispId(301)]
        IDSDiagnosticItem ProtocolParameterSet { get; }

        //
        // Summary:
        //     Executes a service with direct input of a hex value.
        //
        // Parameters:
        //   dCyclicTime:
        //     The cyclic update time in seconds. If dCyclicTime is 0 the execution will be
        //     done one time.
        //
        //   pvarValues:
        //     The data bytes, e.g. "00 11 22".
        //
        //   piResult:
        //     The object that should receive the response.
        //
        //   ppiExecuteAccessor:
        //     The object that controls execution, e.g. it can be used to cancel execution.
        [DispId(302)]
        void ExecuteHexService([In] double dCyclicTime, [In] object pvarValues, [In] [MarshalAs(UnmanagedType.Interface)] IDSDiagnosticResult piResult, [MarshalAs(UnmanagedType.Interface)] out IDSDiagnosticExecuteAccessor ppiExecuteAccessor);

        //
        // Summary:
        //     Provides a diagnostic item for hex service support.
        //
        // Returns:
        //     A IDSDiagnosticItem object
        [DispId(303)]
        IDSDiagnosticItem HexService { get; }

        //
        // Summary:
        //     Gets Information about the specified Diagnostic Trouble Codes.
        //
        // Parameters:
        //   dtcNumbers:
        //     A list of Numbers of Diagnostic Trouble Codes
        //
        // Returns:
        //     Information about the specified Diagnostic Trouble Codes
        [DispId(304)]
        [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD, SafeArrayUserDefinedSubType = typeof(DSTStructDTCInformation))]
        DSTStructDTCInformation[] GetDTCInformation([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = System.Runtime.InteropServices.VarEnum.VT_I4)] int[] dtcNumbers);
    }
}
