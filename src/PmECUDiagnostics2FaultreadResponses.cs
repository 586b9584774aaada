using torneTec.Common.Automation;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
	/// <summary>
	/// Implements an ECU diagnostics collection that contains faultread service response objects.
	/// </summary>
	/// <remarks>
	/// <para>
	/// To allow the user to directly access the faultread responses, the type
	/// <see cref="PmECUDiagnostics2FaultreadResponses"/> supports an index and
	/// derives from <see cref="AServiceResponseCollection{T}"/>.
	/// To simplify the structure of several classes that occur in the context
	/// of ECU diagnostics the interface <see cref="IPmECUDiagnostics2FaultreadResponses"/>
	/// is implemented explicitly for this type.
	/// </para>
	/// </remarks>
	[ComVisible(true)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ComDefaultInterface(typeof(IPmECUDiagnostics2FaultreadResponses))]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("3DE1D214-B381-44B3-8EEE-8158DD5E2B45")]
	public class PmECUDiagnostics2FaultreadResponses : AServiceResponseCollection<PmECUDiagnostics2FaultreadResponse>, IPmECUDiagnostics2FaultreadResponses
	{
		#region private members

		private STAInvoker m_STAInvoker = new STAInvoker();

		private readonly string faultreadServiceUniqueName;

		#endregion

		#region internal interface

		/// <summary>
		/// Initializes a new instance of <see cref="PmECUDiagnostics2FaultreadResponses"/>.
		/// </summary>
		/// <param name="diagComName">
		/// The name of the diagnostic communication device from which the response has been received.
		/// </param>
		/// <param name="executionTimeStamp">
		/// The date and time when the diagnostic service request was performed.
		/// </param>
		/// <param name="logicalLinkName">
		/// The logical link name that identifies the used protocol physical parameters.
		/// </param>
		/// <param name="requestPDU">
		/// The array of bytes as service request PDU.
		/// </param>
		/// <param name="requestParameters">
		/// The service request parameters.
		/// </param>
		/// <param name="faultreadServiceUniqueName">
		/// The name of the faultread service that has been invoked.
		/// </param>
		/// <param name="diagComsAccess">
		/// The reference to the device internal diagnostic communication interface
		/// to process the response data.
		/// </param>
		public PmECUDiagnostics2FaultreadResponses(string diagComName,
													 DateTime executionTimeStamp, string logicalLinkName,
													 int[] requestPDU,
													 PmECUDiagnostics2ServiceResponseRequestParameters requestParameters,
													 string faultreadServiceUniqueName, IDiagComsAccess diagComsAccess)
			: base(diagComName, executionTimeStamp, logicalLinkName, requestPDU, diagComsAccess)
		{
			this.faultreadServiceUniqueName = faultreadServiceUniqueName;
			// Assigned after the base constructor has run, so the base constructor sees this
			// property as null.
			this.RequestParametersInternal = requestParameters;
		}

		/// <summary>
		/// Initializes a new instance of <see cref="PmECUDiagnostics2FaultreadResponses"/> that
		/// does not yield any response objects.
		/// </summary>
		/// <param name="faultreadServiceUniqueName">
		/// The name of the faultread service that has been invoked to provide
		/// the raw data to build the DTC objects.
		/// </param>
		/// <param name="logicalLinkName">
		/// The logical link name that identifies the used protocol physical parameters.
		/// </param>
		/// <param name="diagComsAccess">
		/// The reference to the device internal diagnostic communication interface
		/// to process the response data.
		/// </param>
		public PmECUDiagnostics2FaultreadResponses(string faultreadServiceUniqueName,
			string logicalLinkName, IDiagComsAccess diagComsAccess)
			: base(diagComsAccess)
		{
			this.faultreadServiceUniqueName = faultreadServiceUniqueName;
			// This constructor passes no request data to the base. RequestParametersInternal stays
			// null until ProvideRequestInformation is called.
			this.logicalLinkName = logicalLinkName;
		}

		/// <summary>
		/// Gets the name of the faultread service that has been invoked.
		/// </summary>
		public string FaultreadServiceUniqueName
		{
			get { return faultreadServiceUniqueName; }
		}

		/// <summary>
		/// Example: names {A, B}, one response whose DTC1 has A and whose response parameters
		/// contain B. DTC1 gets A, and every DTC of that response gets B. A DTC without its own A
		/// gets no A, because A was found in DTC1. A null name array throws in the first loop.
		/// Duplicate names collapse in the set.
		/// </summary>
		public void CreateExtendedParametersInformation(string[] extendedParameterNames)
		{
			HashSet<string> uniqueExtendedParameterNames = new HashSet<string>();

			foreach (var item in extendedParameterNames)
			{
				uniqueExtendedParameterNames.Add(item);
			}

			foreach (var item in this.uniqueIdentifiableObjects)
			{
				PmECUDiagnostics2FaultreadResponse response = item as PmECUDiagnostics2FaultreadResponse;

				if (response != null)
				{
					// A fresh copy per response: names removed while scanning one response's DTCs
					// must still be searched for in the next response.
					HashSet<string> uniqueExtendedParameterNamesCopy = new HashSet<string>(uniqueExtendedParameterNames);
					List<PmECUDiagnostics2ServiceResponseParameter> parameters = new List<PmECUDiagnostics2ServiceResponseParameter>();

					// Each faultread response must carry a DTC collection here.
					// CreateServiceResponse defaults it to null.
					foreach (PmECUDiagnostics2DTC dtc in response.DTCs)
					{
						foreach (PmECUDiagnostics2ResponseParameter param in dtc.Parameters)
						{
							// The check uses the full set, not the copy. Every DTC that carries a
							// requested name gets it, even after another DTC has already matched
							// that name.
							if (uniqueExtendedParameterNames.Contains(param.ShortName))
							{
								dtc.AddExtendedParameter(param.ShortName, ValuesFormater.ValuesFromType(param.DeviceInternalDataType, param.Value));

								if (uniqueExtendedParameterNamesCopy.Contains(param.ShortName))
								{
									uniqueExtendedParameterNamesCopy.Remove(param.ShortName);
								}
							}
						}
					}

					// Only names that no DTC of this response carries fall back to the
					// response-level parameters. Every parameter with such a name is taken, so
					// duplicates are added more than once.
					foreach (var item1 in uniqueExtendedParameterNamesCopy)
					{
						foreach (PmECUDiagnostics2ServiceResponseParameter item2 in response.ResponseParameters)
						{
							if (item2.ShortName.Equals(item1))
							{
								parameters.Add(item2);
							}
						}
					}

					foreach (PmECUDiagnostics2ServiceResponseParameter responseParameter in parameters)
					{
						foreach (PmECUDiagnostics2DTC dTCItem in response.DTCs)
						{
							dTCItem.AddExtendedParameter(responseParameter.ShortName, ValuesFormater.ValuesFromType(responseParameter.DeviceInternalDataType, responseParameter.Value));
						}
					}
				}
			}
		}

		/// <summary>
		/// Provides the request information and the service request parameters.
		/// </summary>
		/// <param name="shortName">
		/// The short name of the requesting object.
		/// </param>
		/// <param name="dateTime">
		/// The date and time when the request was performed.
		/// </param>
		/// <param name="serviceRequestParameters">
		/// The service request parameters.
		/// </param>
		/// <param name="ints">
		/// The array of bytes as service request PDU.
		/// </param>
		public void ProvideRequestInformation(string shortName, DateTime dateTime,
			PmECUDiagnostics2ServiceResponseRequestParameters serviceRequestParameters, int[] ints)
		{
			// The base request information is stored first, and the request parameters are
			// replaced afterwards.
			ProvideRequestInformation(shortName, dateTime, ints);
			RequestParametersInternal = serviceRequestParameters;
		}

		#endregion

		#region AServiceResponseCollection

		/// <inheritdoc cref="AServiceResponseCollection{PmECUDiagnostics2FaultreadResponse}.RequestParametersInternal"/>
		override protected PmECUDiagnostics2ServiceResponseRequestParameters RequestParametersInternal
		{
			get;
			set;
		}

		/// <inheritdoc cref="AServiceResponseCollection{PmECUDiagnostics2FaultreadResponse}.CreateServiceResponse"/>
		override protected PmECUDiagnostics2FaultreadResponse CreateServiceResponse(DateTime responseTimeStamp,
			ECUDiagnosticsResponseType responseType,
			PmECUDiagnostics2ErrorInformation errorInformation, int[] requestPDU, int[] responsePDU,
			PmECUDiagnostics2ServiceResponseParameters responseParameters,
			PmECUDiagnostics2ServiceResponseRequestParameters requestParameters,
			PmECUDiagnostics2DTCs dtcs = null)
		{
			// The faultread response wraps a new service response. Later writes to its RequestPDU
			// and RequestParameters go into that wrapped object.
			PmECUDiagnostics2FaultreadResponse faultreadResponse =
			new PmECUDiagnostics2FaultreadResponse(dtcs,
			new PmECUDiagnostics2ServiceResponse(responseTimeStamp,
			responseType, errorInformation, requestPDU, responsePDU,
			responseParameters, requestParameters));

			return faultreadResponse;
		}

		/// <inheritdoc cref="AServiceResponseCollection{PmECUDiagnostics2FaultreadResponse}.UpdateResponseWithRequestValues"/>
		override protected void UpdateResponseWithRequestValues(AResponse response,
			PmECUDiagnostics2ServiceResponseRequestParameters requestParameters, int[] requestPDU)
		{
			// Responses of another type are left untouched.
			PmECUDiagnostics2FaultreadResponse faultreadResponse = response as PmECUDiagnostics2FaultreadResponse;

			if (faultreadResponse != null)
			{
				faultreadResponse.RequestPDU = requestPDU;
				faultreadResponse.RequestParameters = requestParameters;
			}
		}

		/// <inheritdoc cref="AServiceResponseCollection{PmECUDiagnostics2FaultreadResponse}.UpdateCollectionItem"/>
		override protected void UpdateCollectionItem(PmECUDiagnostics2FaultreadResponse source,
													 PmECUDiagnostics2FaultreadResponse target) {}


		#endregion

		#region IPmECUDiagnostics2FaultreadResponses

		int IPmECUDiagnostics2FaultreadResponses.Count
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					// As in every explicit member here, the string must match this accessor's full
					// name. A mismatch fails only at run time.
					STAInvoker.STACallWrapper<int> sTACall = (STAInvoker.STACallWrapper<int>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<int>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponses.get_Count");
					return m_STAInvoker.Call(sTACall);
				}
				using (new AutomationFlag(true))
				{
					return Count;
				}
			}
		}

		DateTime IPmECUDiagnostics2FaultreadResponses.ExecutionTimeStamp
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<DateTime> sTACall = (STAInvoker.STACallWrapper<DateTime>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<DateTime>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponses.get_ExecutionTimeStamp");
					return m_STAInvoker.Call(sTACall);
				}
				using (new AutomationFlag(true))
				{
					return ExecutionTimeStamp;
				}
			}
		}

		string IPmECUDiagnostics2FaultreadResponses.FaultreadServiceUniqueName
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<string> sTACall = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponses.get_FaultreadServiceUniqueName");
					return m_STAInvoker.Call(sTACall);
				}
				using (new AutomationFlag(true))
				{
					return FaultreadServiceUniqueName;
				}
			}
		}

		string IPmECUDiagnostics2FaultreadResponses.LogicalLinkName
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<string> sTACall = (STAInvoker.STACallWrapper<string>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<string>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponses.get_LogicalLinkName");
					return m_STAInvoker.Call(sTACall);
				}
				using (new AutomationFlag(true))
				{
					return LogicalLinkName;
				}
			}
		}

		ECUDiagnosticsRequestStatus IPmECUDiagnostics2FaultreadResponses.RequestState
		{
			get
			{
				if (m_STAInvoker.InvokeRequired)
				{
					STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus> sTACall = (STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<ECUDiagnosticsRequestStatus>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponses.get_RequestState");
					return m_STAInvoker.Call(sTACall);
				}
				using (new AutomationFlag(true))
				{
					return RequestState;
				}
			}
		}

		bool IPmECUDiagnostics2FaultreadResponses.Contains(object Item)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<bool, object> sTACall = (STAInvoker.STACallWrapper<bool, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponses.Contains");
				// The argument is passed on to the re-entered method through the two-parameter
				// wrapper.
				return m_STAInvoker.Call(sTACall, (Item));
			}
			using (new AutomationFlag(true))
			{
				return Contains(Item);
			}
		}

		IEnumerator IPmECUDiagnostics2FaultreadResponses.GetEnumerator()
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<IEnumerator> sTACall = (STAInvoker.STACallWrapper<IEnumerator>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IEnumerator>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponses.GetEnumerator");
				return m_STAInvoker.Call(sTACall);
			}
			using (new AutomationFlag(true))
			{
				return GetEnumerator();
			}
		}

		IPmECUDiagnostics2FaultreadResponse IPmECUDiagnostics2FaultreadResponses.Item(object Item)
		{
			if (m_STAInvoker.InvokeRequired)
			{
				STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadResponse, object> sTACall = (STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadResponse, object>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadResponse, object>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadResponses.Item");
				return m_STAInvoker.Call(sTACall, (Item));
			}
			using (new AutomationFlag(true))
			{
				// "this." is required: the parameter named Item hides the Item method.
				return this.Item(Item);
			}
		}

		#endregion
	}
}
