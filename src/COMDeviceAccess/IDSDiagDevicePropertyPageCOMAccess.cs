/*
 * Declares the managed view of a COM interface, identified by its GUID and derived directly from
 * IUnknown, for reading and writing diagnostic device configuration: vehicle selection,
 * logical-link database settings, COM port and CAN interface lookup, and the list of databases.
 * The interface is IUnknown-based and imported, so the runtime calls each method by its vtable
 * slot, and the member order must match the native interface exactly; adding, removing or
 * reordering a method shifts every later slot. Strings cross as BSTRs. Except for the one
 * PreserveSig method, a failing HRESULT reaches the caller as a COMException.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Managed interface definition for interface IDSDiagDevicePropertyPageCOMAccess.
    /// </summary>
    [ComImport]
    [Guid("8B69BE17-B310-454d-86C1-848154143FC1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDSDiagDevicePropertyPageCOMAccess
    {
        /// <summary>
        /// The vehicle array's length is read from plNumberOfVehicleInformations, which is
        /// parameter index 1, so the native side must report the element count it returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
        void GetVehicleInformations([Out, MarshalAs(UnmanagedType.BStr)] out string pbstrSelectedVehicleShortName, out Int32 plNumberOfVehicleInformations, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] out tagDSTStructVehicleInfo[] ptvehinVehicleInformations);

        void SetSelectedVehicle([In, MarshalAs(UnmanagedType.BStr)] string bstrVehicleShortName);

        void GetSelectedVehicle([Out, MarshalAs(UnmanagedType.BStr)] out string bstrVehicleShortName);

        /// <summary>
        /// SizeParamIndex 2 points at plNumberOfLogicalLinks, so the returned array is sized by
        /// that count; both flags arrive as Int32 values, not bool.
        /// </summary>
        void GetLogicalLinksDataBaseInfo(out Int32 plHideProtocolFunctionalGroupFlag,
            out Int32 plCreateVariableDescriptionFlag,
            out Int32 plNumberOfLogicalLinks,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] out tagDSTStructLogicalLinks[] ptstrLogicalLinks);

        /// <summary>
        /// Mirrors GetLogicalLinksDataBaseInfo, sending the same two flags together with the link
        /// array and its count.
        /// </summary>
        void SetLogicalLinksDataBaseInfo(
            [In] Int32 plHideProtocolFunctionalGroupFlag,
            [In] Int32 plCreateVariableDescriptionFlag,
            [In] Int32 plNumberOfLogicalLinks,
            [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] tagDSTStructLogicalLinks[] ptstrLogicalLinks);

        [return: MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)]
        void GetPurposeId([MarshalAs(UnmanagedType.BStr)] string bstrPurpose, out Int32 plPurposeId);

        /// <summary>
        /// The returned port strings are sized by lNumberOfInterfaces, which is parameter index 1.
        /// </summary>
        void GetAvailableComPorts([In] Int32 lKlineInterfaceType, out Int32 lNumberOfInterfaces, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] out string[] ptBstrInterfaceString);

        /// <summary>
        /// Unlike GetAvailableComPorts, the interface strings come back as a raw pointer, so the
        /// caller must marshal the native data itself, using plNumberOfInterfaces as the element
        /// count.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
        void GetAvailableCANInterface(Int32 lCanInterfaceType, out Int32 plNumberOfInterfaces, out System.IntPtr ptBstrInterfaceString);

       void SetCANInterfaceId([MarshalAs(UnmanagedType.BStr)] string bstrUserString, Int32 lInterfaceType, Int32 lSerialNumber);

        void GetDiagDeviceName([Out, MarshalAs(UnmanagedType.BStr)] out string bstrDeviceName);

       void ExistVariableDescription(out Int32 lVariableDescriptionFlag);

       void GetVendorNameFromCANAPI([In] UInt32 ulCanInterfaceType, [Out, MarshalAs(UnmanagedType.BStr)] out string bstrVendorName);

       void GetInterfaceNameFromCANAPI([In] UInt32 ulCanInterfaceType, [Out, MarshalAs(UnmanagedType.BStr)] out string bstrInterfaceName);

       void GetSupportsUserIdFromCANAPI([In] UInt32 ulCanInterfaceType, out Int32 bUserIdSupported);

      void GetIntefaceTypeFromCANAPI([In, MarshalAs(UnmanagedType.BStr)] string bstrVendorName, [In, MarshalAs(UnmanagedType.BStr)] string bstrInterfaceName, out UInt32 pulInterfaceType);

      /// <summary>
      /// PreserveSig keeps the native HRESULT as the Int32 return value instead of turning a
      /// failure into an exception, so callers must check it themselves.
      /// </summary>
      [PreserveSig]
      Int32 GetConnectedInterfaceInfos(
          [In, MarshalAs(UnmanagedType.BStr)] string bstrLogicalLinkName,
          [Out, MarshalAs(UnmanagedType.BStr)] out string pbstrCOMPort,
          out Int32 plSelectedComPort, 
          out Int32 plCanChannel,
          [Out, MarshalAs(UnmanagedType.BStr)] out string pbstrOfflineUserID,
          [Out, MarshalAs(UnmanagedType.BStr)] out string pbstrCanInterface,
          out Int32 plCanIfType,
          out Int32 plCanCardIndex);

      void GetOptimizeDatabase(
          [MarshalAs(UnmanagedType.BStr)] string databaseName, 
          out Int32 optimizeDatabase);

      void SetOptimizeDatabase(
          [MarshalAs(UnmanagedType.BStr)] string databaseName, 
          Int32 optimizeDatabase);

      void GetTransformatorVersion(
          [MarshalAs(UnmanagedType.BStr)] string databaseName, 
          [Out, MarshalAs(UnmanagedType.BStr)] out string transformatorVersion);

      void SetTransformatorVersion(
          [MarshalAs(UnmanagedType.BStr)] string databaseName,
          [MarshalAs(UnmanagedType.BStr)] string transformatorVersion);

      void RenameDatabase(
          [MarshalAs(UnmanagedType.BStr)] string oldDbName,
          [MarshalAs(UnmanagedType.BStr)] string newDbName);

      void RemoveDatabase(
          [MarshalAs(UnmanagedType.BStr)] string databaseName);

      /// <summary>
      /// The name array is sized by numberOfDatabase, which is parameter index 0.
      /// </summary>
      void GetDatabases(
          out int numberOfDatabase,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out string[] databaseNames);

      void AddDatabase(
         [MarshalAs(UnmanagedType.BStr)] string databaseName);
    }
}
