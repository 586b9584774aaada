/*
 * Exposes a configured fault-read (DTC) service to COM clients by pairing a fault-read service
 * configuration with an active logical link. Each explicit interface member first checks whether
 * the call must be marshalled through the STA invoker; if so, it re-issues itself through the
 * invoker, otherwise it sets an automation flag and forwards to the matching public member. The
 * public members check validity, open an inner-call scope, and either read names from the stored
 * service or send a request through the injected diagnostic access object. Those requests are
 * addressed by the logical link's ShortName and the service's UniqueName. LogicalLink starts as
 * null and must be assigned before any read or clear operation.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// COM clients see only the default interface because no class interface is generated; the type
    /// converter lets property grids expand the object's properties.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2ConfiguredFaultreadService))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B4A59BA2-5960-4F4B-9417-64208EAFC42D")]
    public class PmECUDiagnostics2ConfiguredFaultreadService : ANamedObject, IPmECUDiagnostics2ConfiguredFaultreadService
    {
        /// <summary>
        /// Shared by every explicit interface member below. When InvokeRequired is true, the member
        /// wraps a call to itself and passes it to Call, and the invoker runs that call and returns
        /// its result.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Base names come from the service, or are empty strings when the service is null, so the
        /// base object is never built with null names.
        /// </summary>
        public PmECUDiagnostics2ConfiguredFaultreadService(
            PmECUDiagnostics2FaultreadService parameterizedService,
            IDiagComsAccess diagComsAccess
            )
            : base(parameterizedService != null ? parameterizedService.ShortName : string.Empty,
            parameterizedService != null ? parameterizedService.LongName : string.Empty,
            parameterizedService != null ? parameterizedService.Description : string.Empty)
        {
            this.parameterizedService = parameterizedService;
            DiagComsAccess = diagComsAccess;
            // No link is known at construction; it is assigned later through the LogicalLink
            // setter, and every DTC operation dereferences it.
            logicalLink = null;
        }

        /// <summary>
        /// Every interface member follows this pattern: marshal through the invoker when required,
        /// otherwise set the automation flag for the duration of the call and return the public
        /// member's result.
        /// </summary>
        string IPmECUDiagnostics2ConfiguredFaultreadService.Description
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var del = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2ConfiguredFaultreadService)this).Description);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    return Description;
                }
            }
        }

        string IPmECUDiagnostics2ConfiguredFaultreadService.DisplayName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var del = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2ConfiguredFaultreadService)this).DisplayName);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    return DisplayName;
                }
            }
        }

        /// <summary>
        /// Returns the concrete service held by this object, typed as its interface.
        /// </summary>
        IPmECUDiagnostics2FaultreadService IPmECUDiagnostics2ConfiguredFaultreadService.FaultreadServiceConfiguration
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var del = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadService>(() => ((IPmECUDiagnostics2ConfiguredFaultreadService)this).FaultreadServiceConfiguration);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    return FaultreadServiceConfiguration;
                }
            }
        }

        /// <summary>
        /// Forwards to the public LogicalLink getter, so it yields null until a link has been
        /// assigned.
        /// </summary>
        IPmECUDiagnostics2ActiveLogicalLink IPmECUDiagnostics2ConfiguredFaultreadService.LogicalLink
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var del = new STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLink>(() => ((IPmECUDiagnostics2ConfiguredFaultreadService)this).LogicalLink);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    return LogicalLink;
                }
            }
        }

        string IPmECUDiagnostics2ConfiguredFaultreadService.LongName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var del = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2ConfiguredFaultreadService)this).LongName);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    return LongName;
                }
            }
        }

        string IPmECUDiagnostics2ConfiguredFaultreadService.ShortName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var del = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2ConfiguredFaultreadService)this).ShortName);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    return ShortName;
                }
            }
        }

        string IPmECUDiagnostics2ConfiguredFaultreadService.UniqueName
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    var del = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2ConfiguredFaultreadService)this).UniqueName);
                    return m_STAInvoker.Call(del);
                }
                using (new AutomationFlag(true))
                {
                    return UniqueName;
                }
            }
        }


        /// <summary>
        /// Method members use the same marshalling pattern as the properties, with the delegate
        /// bound directly to the interface method instead of a lambda.
        /// </summary>
        IPmECUDiagnostics2FaultclearAllResponses IPmECUDiagnostics2ConfiguredFaultreadService.ClearAllDTCs()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var del = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearAllResponses>(((IPmECUDiagnostics2ConfiguredFaultreadService)this).ClearAllDTCs);
                return m_STAInvoker.Call(del);
            }
            using (new AutomationFlag(true))
            {
                return ClearAllDTCs();
            }
        }

        /// <summary>
        /// The two-type wrapper carries the DTC argument, so Call hands it on to the re-issued
        /// ClearDTC.
        /// </summary>
        IPmECUDiagnostics2FaultclearSingleResponses IPmECUDiagnostics2ConfiguredFaultreadService.ClearDTC(object DTC)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var del = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearSingleResponses, object>(((IPmECUDiagnostics2ConfiguredFaultreadService)this).ClearDTC);
                return m_STAInvoker.Call(del, DTC);
            }
            using (new AutomationFlag(true))
            {
                return ClearDTC(DTC);
            }
        }

        IPmECUDiagnostics2FaultreadResponses IPmECUDiagnostics2ConfiguredFaultreadService.ReadDTCs()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var del = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadResponses>(((IPmECUDiagnostics2ConfiguredFaultreadService)this).ReadDTCs);
                return m_STAInvoker.Call(del);
            }
            using (new AutomationFlag(true))
            {
                return ReadDTCs();
            }
        }

        IPmECUDiagnostics2EnvreadResponses IPmECUDiagnostics2ConfiguredFaultreadService.ReadDTCsWithEnvironmentData()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var del = new STAInvoker.STACallWrapper<IPmECUDiagnostics2EnvreadResponses>(((IPmECUDiagnostics2ConfiguredFaultreadService)this).ReadDTCsWithEnvironmentData);
                return m_STAInvoker.Call(del);
            }
            using (new AutomationFlag(true))
            {
                return ReadDTCsWithEnvironmentData();
            }
        }

        /// <summary>
        /// Marshals the same way as ClearDTC, with the DTC argument passed through Call.
        /// </summary>
        IPmECUDiagnostics2EnvreadResponses IPmECUDiagnostics2ConfiguredFaultreadService.ReadEnvironmentData(object DTC)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                var del = new STAInvoker.STACallWrapper<IPmECUDiagnostics2EnvreadResponses, object>(((IPmECUDiagnostics2ConfiguredFaultreadService)this).ReadEnvironmentData);
                return m_STAInvoker.Call(del, DTC);
            }
            using (new AutomationFlag(true))
            {
                return ReadEnvironmentData(DTC);
            }
        }


        /// <summary>
        /// read-only 
        /// </summary>
        public string Description
        {
            get
            {
                // Validity is checked before the name is read.
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // A null service yields an empty string, matching the names the constructor
                    // passed to the base class.
                    return null != this.parameterizedService ? this.parameterizedService.Description : string.Empty;
                }
            }
        }


        /// <summary>
        /// read-only 
        /// </summary>
        public string DisplayName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return null != this.parameterizedService ? this.parameterizedService.DisplayName : string.Empty;
                }
            }
        }


        /// <summary>
        /// read-only 
        /// </summary>
        public PmECUDiagnostics2FaultreadService FaultreadServiceConfiguration
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // May return null if the object was built or updated with a null service.
                    return this.parameterizedService;
                }
            }
        }


        /// <summary>
        /// read-write 
        /// </summary>
        public PmECUDiagnostics2ActiveLogicalLink LogicalLink
        {
            get
            {
                IsValid();

                using (new DiagDeviceExtensionInnerCall())
                {
                    return logicalLink;
                }
            }
            // The interface exposes only a getter, so the link is assigned here. Unlike the
            // getter, the setter does no validity check, opens no inner-call scope and does no STA
            // marshalling.
            set
            {
                logicalLink = value;
            }
        }


        /// <summary>
        /// read-only 
        /// </summary>
        public string LongName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return null != this.parameterizedService ? this.parameterizedService.LongName : string.Empty;
                }
            }
        }


        /// <summary>
        /// read-only 
        /// </summary>
        public string ShortName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return null != this.parameterizedService ? this.parameterizedService.ShortName : string.Empty;
                }
            }
        }


        /// <summary>
        /// read-only 
        /// </summary>
        public override string UniqueIdentifier
        {
            // Identity is taken from the service's UniqueName, so it goes through the same
            // validity check and becomes an empty string when no service is set.
            get
            {
                return UniqueName;
            }
        }


        /// <summary>
        /// read-only 
        /// </summary>
        public string UniqueName
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return null != this.parameterizedService ? this.parameterizedService.UniqueName : string.Empty;
                }
            }
        }

        /// <summary>
        /// Set once in the constructor. Every ECU request (clear, read, environment read) is sent
        /// through this object.
        /// </summary>
        private IDiagComsAccess DiagComsAccess
        {
            get;
            set;
        }

        /// <summary>
        /// Clears all error entries on the ECU by sending a clear request.
        /// </summary>
        /// <returns>Result values of the clear request.</returns>
        public PmECUDiagnostics2FaultclearAllResponses ClearAllDTCs()
        {
            // Shared prologue for the DTC operations: validity check, then an inner-call scope
            // around the link check and the request.
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The link must be in an executable state before the request is sent; the request
                // then targets the link by ShortName and the service by UniqueName.
                this.logicalLink.CheckInExecutableState();
                return DiagComsAccess.ClearDTCs(this.logicalLink.ShortName, this.parameterizedService.UniqueName);
            }
        }


        /// <summary>
        /// Clears an error which is represented by an error identifier.
        /// </summary>
        /// <returns>Result values of the clear request.</returns>
        public PmECUDiagnostics2FaultclearSingleResponses ClearDTC(object dtc)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                object convertedDTC;
                // A DTC object contributes its stored DTCValue directly. Any other value is
                // converted as a DTC parameter of unsigned type.
                if (dtc is IPmECUDiagnostics2DTC)
                {
                    convertedDTC = (dtc as PmECUDiagnostics2DTC).DTCValue;
                }
                else
                {
                    try
                    {
                        convertedDTC = DiagDeviceExtension2Constants.ConvertParameterValue(dtc, ECUDiagnosticsParameterType.edpt_DTC, DataTypes.DataType_Unsigned);
                    }
                    catch (Exception)
                    {
                        // Any exception from the conversion is replaced by a plain
                        // ArgumentException, without the original exception attached.
                        throw new ArgumentException();
                    }
                }
                // The link state is checked only after the DTC value has been resolved, so an
                // unconvertible argument fails with ArgumentException before the link is checked.
                this.logicalLink.CheckInExecutableState();
                // The resolved DTC value is formatted as an unsigned value before it is passed to
                // the clear request.
                return DiagComsAccess.ClearDTC(this.logicalLink.ShortName, this.parameterizedService.UniqueName, torneTec.Common.ECUDiagnostics.Base.ValuesFormater.ValuesFromType(DataTypes.DataType_Unsigned, convertedDTC));
            }
        }

        /// <summary>
        /// Reads all error entries from the ECU.
        /// </summary>
        /// <returns>A list of all returned error identifiers.</returns>
        public PmECUDiagnostics2FaultreadResponses ReadDTCs()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                this.logicalLink.CheckInExecutableState();
                // Returns the responses from the diagnostic access object unchanged.
                return DiagComsAccess.ReadDTCs(this.logicalLink.ShortName, this.parameterizedService.UniqueName);
            }
        }

        /// <summary>
        /// Reads all error entries including their environment data from the ECU.
        /// </summary>
        /// <returns>A response object which contains a list of all returned error identifiers and their environment data.</returns>
        public PmECUDiagnostics2EnvreadResponses ReadDTCsWithEnvironmentData()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                this.logicalLink.CheckInExecutableState();
                // Same addressing as ReadDTCs; only the request type differs.
                return DiagComsAccess.ReadDTCsWithEnvironmentData(this.logicalLink.ShortName, this.parameterizedService.UniqueName);
            }
        }


        /// <summary>
        /// Reads the environment data of an error.
        /// </summary>
        /// <param name="dtc">Error identifier for which the environment data shall be read.</param>
        /// <returns>Result values of the read environment data request.</returns>
        public PmECUDiagnostics2EnvreadResponses ReadEnvironmentData(object dtc)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                string[] extParameterNames;
                object[] extParameterValues;
                object convertedDTC;
                // For a DTC object, its extended parameters are collected into two index-aligned
                // arrays. For example, names ["A", "B"] give a values array of length 2, where
                // values[0] is the value for "A" and values[1] is the value for "B".
                if (dtc is IPmECUDiagnostics2DTC)
                {
                    var dtcObject = dtc as PmECUDiagnostics2DTC;
                    extParameterNames = dtcObject.ExtendedParameterNames;
                    // Sized from the names array so that each name has exactly one value slot at
                    // the same index.
                    extParameterValues = new object[extParameterNames.Length];
                    for (int i = 0; i < extParameterNames.Length; ++i)
                    {
                        extParameterValues[i] = dtcObject.GetExtendedParameterValue(extParameterNames[i]);
                    }
                    // The DTC value is taken from the same object that supplied the extended
                    // parameters.
                    convertedDTC = dtcObject.DTCValue;
                }
                else
                {
                    try
                    {
                        convertedDTC = DiagDeviceExtension2Constants.ConvertParameterValue(dtc, ECUDiagnosticsParameterType.edpt_DTC, DataTypes.DataType_Unsigned);
                        // A raw DTC value has no extended parameters; empty arrays, not null, are
                        // sent with the request.
                        extParameterNames = new string[0];
                        extParameterValues = new object[0];
                    }
                    catch (Exception)
                    {
                        // As in ClearDTC, a conversion failure surfaces only as an
                        // ArgumentException.
                        throw new ArgumentException();
                    }
                }
                // The link is checked after the arguments are prepared and just before the request
                // is sent.
                this.logicalLink.CheckInExecutableState();
                // The request carries the link ShortName, the parallel name and value arrays, the
                // service UniqueName and the DTC formatted as unsigned.
                return DiagComsAccess.ReadEnvironmentData(this.logicalLink.ShortName, extParameterNames, extParameterValues, this.parameterizedService.UniqueName, torneTec.Common.ECUDiagnostics.Base.ValuesFormater.ValuesFromType(DataTypes.DataType_Unsigned, convertedDTC));
            }
        }

        /// <summary>
        /// Replaces the service configuration and refreshes the base names through the base class's
        /// three-string UpdateValues overload.
        /// </summary>
        public void UpdateValues(PmECUDiagnostics2FaultreadService faultreadService)
        {
            if (null != faultreadService)
            {
                UpdateValues(faultreadService.ShortName, faultreadService.LongName, faultreadService.Description);
            }
            else
            {
                // A null service clears the base names to empty strings, in the same way the
                // constructor does.
                UpdateValues(string.Empty, string.Empty, string.Empty);
            }
            // Assigned after the base names are updated. From then on, every name getter and DTC
            // request uses the new service.
            this.parameterizedService = faultreadService;
        }

        /// <summary>
        /// Holds the active link that all DTC requests are addressed to; it is null until assigned
        /// through the LogicalLink setter.
        /// </summary>
        private PmECUDiagnostics2ActiveLogicalLink logicalLink;
        /// <summary>
        /// Source of the names and of the UniqueName used to address requests. It may be null, in
        /// which case the name getters return empty strings.
        /// </summary>
        private PmECUDiagnostics2FaultreadService parameterizedService;

    }
}
