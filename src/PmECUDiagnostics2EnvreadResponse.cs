/*
 * Wraps a service response from an envread together with its DTC collection and exposes both to
 * COM automation. The constructor copies the timestamp, response type and error information from
 * the wrapped response into the AResponse base. When no response is given, it falls back to the
 * current time, the "missing" response type and no error information. The PDU, parameter and
 * identifier members read through to the wrapped response on each call and yield null when there
 * is none. Explicit interface members marshal onto the STA invoker's thread before calling these
 * public members inside an AutomationFlag scope.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2;

[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(IPmECUDiagnostics2EnvreadResponse)), Guid("21E9770A-019E-48E0-884D-94DD23559DAE"),
	TypeConverter(typeof(ExpandableObjectConverter))]
public class PmECUDiagnostics2EnvreadResponse : AResponse, IPmECUDiagnostics2EnvreadResponse
{
	/// <summary>
	/// Stored exactly as passed to the constructor and returned unchanged by DTCs; it may be null.
	/// </summary>
	private readonly PmECUDiagnostics2DTCs dtcs;
	/// <summary>
	/// Kept so that later reads and Extension Toolkit writes reach the same response object. The
	/// base-class timestamp, type and error information are only snapshots taken in the
	/// constructor.
	/// </summary>
	private readonly PmECUDiagnostics2ServiceResponse serviceResponse;
	private torneTec.Common.Automation.STAInvoker m_STAInvoker = new torneTec.Common.Automation.STAInvoker();

	/// <summary>Initializes a new instance of the <see cref="PmECUDiagnostics2EnvreadResponse" /> class.</summary>
	public PmECUDiagnostics2EnvreadResponse(PmECUDiagnostics2DTCs dtcs, PmECUDiagnostics2ServiceResponse serviceResponse) : base(
		serviceResponse != null ? serviceResponse.ResponseTimeStamp : DateTime.Now,
		serviceResponse?.ResponseType ?? ECUDiagnosticsResponseType.ecuDiagnosticsResponseTypeMissing,
		serviceResponse?.ErrorInformation)
	{
		// For example, given a null response, ResponseType becomes
		// ecuDiagnosticsResponseTypeMissing and RequestPDU, ResponsePDU and UniqueIdentifier all
		// return null.
		this.dtcs = dtcs;
		this.serviceResponse = serviceResponse;
	}

	/// <summary>Automation accessor for <see cref="DTCs" />.</summary>
	IPmECUDiagnostics2DTCs IPmECUDiagnostics2EnvreadResponse.DTCs
	{
		get
		{
			// A call arriving on a thread other than the invoker's is wrapped in a delegate that
			// re-enters this getter. The second pass then takes the direct path under
			// AutomationFlag.
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2DTCs> d = delegate { return ((IPmECUDiagnostics2EnvreadResponse)this).DTCs; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return DTCs;
		}
	}

	/// <summary>Automation accessor for <see cref="ErrorInformation" />.</summary>
	IPmECUDiagnostics2ErrorInformation IPmECUDiagnostics2EnvreadResponse.ErrorInformation
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ErrorInformation> d = delegate { return ((IPmECUDiagnostics2EnvreadResponse)this).ErrorInformation; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return ErrorInformation;
		}
	}

	/// <summary>Automation accessor for <see cref="RequestPDU" />.</summary>
	int[] IPmECUDiagnostics2EnvreadResponse.RequestPDU
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<int[]> d = () => ((IPmECUDiagnostics2EnvreadResponse)this).RequestPDU;
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return RequestPDU;
		}
	}

	/// <summary>Automation accessor for <see cref="RequestParameters" />.</summary>
	IPmECUDiagnostics2ServiceResponseRequestParameters IPmECUDiagnostics2EnvreadResponse.RequestParameters
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseRequestParameters> d = delegate { return ((IPmECUDiagnostics2EnvreadResponse)this).RequestParameters; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return RequestParameters;
		}
	}

	/// <summary>Automation accessor for <see cref="ResponsePDU" />.</summary>
	int[] IPmECUDiagnostics2EnvreadResponse.ResponsePDU
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<int[]> d = delegate { return ((IPmECUDiagnostics2EnvreadResponse)this).ResponsePDU; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return ResponsePDU;
		}
	}

	/// <summary>Automation accessor for <see cref="ResponseParameters" />.</summary>
	IPmECUDiagnostics2ServiceResponseParameters IPmECUDiagnostics2EnvreadResponse.ResponseParameters
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponseParameters> d = delegate { return ((IPmECUDiagnostics2EnvreadResponse)this).ResponseParameters; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return ResponseParameters;
		}
	}

	/// <summary>Automation accessor for <see cref="ResponseTimeStamp" />.</summary>
	DateTime IPmECUDiagnostics2EnvreadResponse.ResponseTimeStamp
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<DateTime> d = delegate { return ((IPmECUDiagnostics2EnvreadResponse)this).ResponseTimeStamp; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return ResponseTimeStamp;
		}
	}

	/// <summary>Automation accessor for <see cref="ResponseType" />.</summary>
	ECUDiagnosticsResponseType IPmECUDiagnostics2EnvreadResponse.ResponseType
	{
		get
		{
			if (m_STAInvoker.InvokeRequired)
			{
				torneTec.Common.Automation.STAInvoker.STACallWrapper<ECUDiagnosticsResponseType> d = delegate { return ((IPmECUDiagnostics2EnvreadResponse)this).ResponseType; };
				return m_STAInvoker.Call(d);
			}
			using (new torneTec.Common.Automation.AutomationFlag(true)) return ResponseType;
		}
	}

	/// <summary>See <see cref="IPmECUDiagnostics2EnvreadResponse.DTCs" />.</summary>
	public IPmECUDiagnostics2DTCs DTCs => dtcs;

	/// <summary>
	/// <para>Returns the service request PDU.</para>
	/// <para>Extension Toolkit: The service response can also be changed by setting this property.</para></summary>
	public int[] RequestPDU
	{
		// The null-conditional read returns null when no wrapped response was given.
		get => serviceResponse?.RequestPDU;
		// The setter writes into the wrapped response itself, so later reads through this object
		// or through that response see the new PDU. It needs a wrapped response, because without
		// one the assignment throws a NullReferenceException.
		set => serviceResponse.RequestPDU = value;
	}

	/// <summary>
	/// <para>Returns the request parameters.</para>
	/// <para>Extension Toolkit: The service response can also be changed by setting this property.</para></summary>
	public PmECUDiagnostics2ServiceResponseRequestParameters RequestParameters
	{
		// The getter returns null when there is no wrapped response.
		get => serviceResponse?.RequestParameters;
		// The setter has the same requirement as the RequestPDU setter and changes the shared
		// response object.
		set => serviceResponse.RequestParameters = value;
	}

	/// <summary>Returns the response PDU.</summary>
	public int[] ResponsePDU => serviceResponse?.ResponsePDU;

	/// <summary>Returns the response parameters.</summary>
	public PmECUDiagnostics2ServiceResponseParameters ResponseParameters => serviceResponse?.ResponseParameters;

	/// <summary>Returns a unique identifier.</summary>
	public override string UniqueIdentifier => serviceResponse?.UniqueIdentifier;
}
