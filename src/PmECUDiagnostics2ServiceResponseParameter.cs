/*
 * Exposes one parameter of an ECU diagnostics service response to COM automation clients. The
 * constructor forwards the name, path, type, value, validity, restrictions, radix and error text
 * to the AParameter base. It keeps the bit length, bit position, byte position, error information
 * and DTC object itself. Public members read that stored data directly. Each explicit
 * IPmECUDiagnostics2ServiceResponseParameter getter first asks m_STAInvoker whether it runs on the
 * wrong thread: if so, it binds a delegate to its own explicit getter and hands it to
 * m_STAInvoker.Call; otherwise it reads the public or inherited member inside an AutomationFlag
 * scope.
 */
using System;

using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2;

using torneTec.Common.Automation;
using static torneTec.Common.Automation.STAInvoker;

using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.ECUDiagnostics2 
{
	/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter interface</summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(IPmECUDiagnostics2ServiceResponseParameter))]
	[System.Runtime.InteropServices.Guid("2E4C7C60-3968-4350-9E08-6EFB0000FAA9")]
	public class PmECUDiagnostics2ServiceResponseParameter : AParameter, IPmECUDiagnostics2ServiceResponseParameter
	{
		#region interface IPmECUDiagnostics2ServiceResponseParameter

		/// <summary>Additional DTC information of the parameter</summary>
		public PmECUDiagnostics2DTC AdditionalDTCInformation { get; set; }

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.AdditionalDTCInformation property</summary>
		IPmECUDiagnostics2DTC IPmECUDiagnostics2ServiceResponseParameter.AdditionalDTCInformation
		{
			get
			{
				// Every explicit getter in this class has this shape. When InvokeRequired is true,
				// nothing is read on the calling thread; the getter wraps itself in a delegate and
				// returns whatever m_STAInvoker.Call returns. The else branch is where the value
				// is actually read, so a new interface member needs both branches.
				if (this.m_STAInvoker.InvokeRequired)
				{
					// Delegate.CreateDelegate finds the target by its full explicit-interface
					// name, including namespace, interface and the get_ prefix of a property
					// getter. The string is not checked at compile time. Renaming the property,
					// the interface or its namespace without updating it makes CreateDelegate
					// throw ArgumentException at run time, and only on the path where
					// InvokeRequired is true.
					STACallWrapper<IPmECUDiagnostics2DTC> callWrapperDelegate =
						(STACallWrapper<IPmECUDiagnostics2DTC>)(Delegate.CreateDelegate(typeof(STACallWrapper<IPmECUDiagnostics2DTC>),
																						this,
																						"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_AdditionalDTCInformation"));
					// The delegate is bound to this instance, so the call made through the STA
					// invoker reaches this same getter on the same object, and its result is
					// passed straight back to the caller.
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// The AutomationFlag is created with true before the read and disposed once
					// the return value has been evaluated, because the using statement covers only
					// the return. Inside the class, this.AdditionalDTCInformation binds to the
					// public auto-property, not to this explicit implementation, so there is no
					// recursion. The concrete PmECUDiagnostics2DTC is returned as its interface,
					// and a null value passes through unchanged.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.AdditionalDTCInformation;
				}
			}
		}

		/// <summary>Bit length of the parameter</summary>
		public int BitLength
		{
			get
			{
				// Returns the value fixed by the constructor. bitLength is readonly, so it cannot
				// change over the object's lifetime, and it is stored with no range check.
				return this.bitLength;
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.BitLength property</summary>
		int IPmECUDiagnostics2ServiceResponseParameter.BitLength
		{
			get
			{
				// Same marshalling pattern as AdditionalDTCInformation; only the delegate type,
				// here STACallWrapper<int>, and the get_BitLength name in the string differ. The
				// delegate's return type must match the getter's, or CreateDelegate fails.
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<int> callWrapperDelegate =
						(STACallWrapper<int>)(Delegate.CreateDelegate(typeof(STACallWrapper<int>),
																		this,
																		"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_BitLength"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// Binds to the public BitLength property, which reads the readonly field, so
					// it never calls back into this explicit getter.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.BitLength;
				}
			}
		}

		/// <summary>Bit position of the parameter</summary>
		public int BitPosition
		{
			get
			{
				// Stored exactly as passed to the constructor; this class does not check it
				// against BytePosition or BitLength.
				return this.bitPosition;
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.BitPosition property</summary>
		int IPmECUDiagnostics2ServiceResponseParameter.BitPosition
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<int> callWrapperDelegate =
						(STACallWrapper<int>)(Delegate.CreateDelegate(typeof(STACallWrapper<int>),
																		this,
																		"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_BitPosition"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					using (AutomationFlag af = new AutomationFlag(true))
					return this.BitPosition;
				}
			}
		}

		/// <summary>Byte position of the parameter</summary>
		public int BytePosition
		{
			get
			{
				// Byte offset kept unchanged from the constructor argument.
				return this.bytePosition;
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.BytePosition property</summary>
		int IPmECUDiagnostics2ServiceResponseParameter.BytePosition
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<int> callWrapperDelegate =
						(STACallWrapper<int>)(Delegate.CreateDelegate(typeof(STACallWrapper<int>),
																		this,
																		"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_BytePosition"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					using (AutomationFlag af = new AutomationFlag(true))
					return this.BytePosition;
				}
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.Description property</summary>
		string IPmECUDiagnostics2ServiceResponseParameter.Description
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<string> callWrapperDelegate =
						(STACallWrapper<string>)(Delegate.CreateDelegate(typeof(STACallWrapper<string>),
																			this,
																			"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_Description"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// Description is not declared in this class, so this reads the member
					// inherited from AParameter, which received the description string through the
					// base constructor call.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.Description;
				}
			}
		}
		
		/// <summary>Error information of the parameter</summary>
		public PmECUDiagnostics2ParameterErrorInformation ErrorInformation
		{
			get
			{
				// The field holds the reference passed to the constructor, so null comes back if
				// null was passed.
				return this.errorInformation;
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.ErrorInformation property</summary>
		IPmECUDiagnostics2ParameterErrorInformation IPmECUDiagnostics2ServiceResponseParameter.ErrorInformation
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<IPmECUDiagnostics2ParameterErrorInformation> callWrapperDelegate =
						(STACallWrapper<IPmECUDiagnostics2ParameterErrorInformation>)(Delegate.CreateDelegate(typeof(STACallWrapper<IPmECUDiagnostics2ParameterErrorInformation>),
																										this,
																										"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_ErrorInformation"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// The concrete PmECUDiagnostics2ParameterErrorInformation from the public
					// property is returned through its IPmECUDiagnostics2ParameterErrorInformation
					// interface.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.ErrorInformation;
				}
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.LongName property</summary>
		string IPmECUDiagnostics2ServiceResponseParameter.LongName
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<string> callWrapperDelegate =
						(STACallWrapper<string>)(Delegate.CreateDelegate(typeof(STACallWrapper<string>),
																			this,
																			"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_LongName"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// LongName is inherited from AParameter, which was given the longName argument
					// by the constructor.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.LongName;
				}
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.Path property</summary>
		string IPmECUDiagnostics2ServiceResponseParameter.Path
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<string> callWrapperDelegate =
						(STACallWrapper<string>)(Delegate.CreateDelegate(typeof(STACallWrapper<string>),
																			this,
																			"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_Path"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// Path is inherited from AParameter, which was given the path argument by the
					// constructor.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.Path;
				}
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.Radix property</summary>
		ECUDiagnosticsRadixType IPmECUDiagnostics2ServiceResponseParameter.Radix
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<ECUDiagnosticsRadixType> callWrapperDelegate =
						(STACallWrapper<ECUDiagnosticsRadixType>)(Delegate.CreateDelegate(typeof(STACallWrapper<ECUDiagnosticsRadixType>),
																									this,
																									"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_Radix"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// Reads the inherited Radix member, which must yield an
					// ECUDiagnosticsRadixType, although the constructor handed the base a
					// DisplayModeFlags value.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.Radix;
				}
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.Semantic property</summary>
		string IPmECUDiagnostics2ServiceResponseParameter.Semantic
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<string> callWrapperDelegate =
						(STACallWrapper<string>)(Delegate.CreateDelegate(typeof(STACallWrapper<string>),
																			this,
																			"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_Semantic"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// Semantic is inherited from AParameter, which was given the semantic argument
					// by the constructor.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.Semantic;
				}
			}
		}
		
		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.ShortName property</summary>
		string IPmECUDiagnostics2ServiceResponseParameter.ShortName
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<string> callWrapperDelegate =
						(STACallWrapper<string>)(Delegate.CreateDelegate(typeof(STACallWrapper<string>),
																			this,
																			"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_ShortName"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// ShortName is inherited from AParameter, which was given the shortName
					// argument by the constructor.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.ShortName;
				}
			}
		}
		
		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.Type property</summary>
		ECUDiagnosticsParameterType IPmECUDiagnostics2ServiceResponseParameter.Type
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<ECUDiagnosticsParameterType> callWrapperDelegate =
						(STACallWrapper<ECUDiagnosticsParameterType>)(Delegate.CreateDelegate(typeof(STACallWrapper<ECUDiagnosticsParameterType>),
																										this,
																										"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_Type"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// Reads the inherited Type member; the value has the interface's
					// ECUDiagnosticsParameterType type.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.Type;
				}
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.Unit property</summary>
		string IPmECUDiagnostics2ServiceResponseParameter.Unit
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<string> callWrapperDelegate =
						(STACallWrapper<string>)(Delegate.CreateDelegate(typeof(STACallWrapper<string>),
																			this,
																			"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_Unit"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// Unit is inherited from AParameter, which was given the unit string by the
					// constructor.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.Unit;
				}
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.Validity property</summary>
		ECUDiagnosticsValidityType IPmECUDiagnostics2ServiceResponseParameter.Validity
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<ECUDiagnosticsValidityType> callWrapperDelegate =
						(STACallWrapper<ECUDiagnosticsValidityType>)(Delegate.CreateDelegate(typeof(STACallWrapper<ECUDiagnosticsValidityType>),
																										this,
																										"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_Validity"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// Validity is inherited from AParameter, which was given the validityType
					// argument by the constructor.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.Validity;
				}
			}
		}

		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.Value property</summary>
		object IPmECUDiagnostics2ServiceResponseParameter.Value
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<object> callWrapperDelegate =
						(STACallWrapper<object>)(Delegate.CreateDelegate(typeof(STACallWrapper<object>),
																			this,
																			"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_Value"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// Value is typed object, so the inherited value is returned as is, and callers
					// must inspect its run-time type.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.Value;
				}
			}
		}
		
		/// <summary>Implements the torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.ValueRestrictions property</summary>
		object IPmECUDiagnostics2ServiceResponseParameter.ValueRestrictions
		{
			get
			{
				if (this.m_STAInvoker.InvokeRequired)
				{
					STACallWrapper<object> callWrapperDelegate =
						(STACallWrapper<object>)(Delegate.CreateDelegate(typeof(STACallWrapper<object>),
																			this,
																			"torneTec.PlatformManagement.Automation.IPmECUDiagnostics2ServiceResponseParameter.get_ValueRestrictions"));
					return this.m_STAInvoker.Call(callWrapperDelegate);
				}
				else
				{
					// The constructor gave the base an AECUDiagnostics2Object for the value
					// restrictions; COM clients receive the inherited member as a plain object.
					using (AutomationFlag af = new AutomationFlag(true))
					return this.ValueRestrictions;
				}
			}
		}

		#endregion

		/// <summary>Automation STA invoker</summary>
		private STAInvoker m_STAInvoker = new STAInvoker();

		/// <summary>
		/// These readonly layout fields are set only in the constructor and back the public
		/// BitLength, BitPosition and BytePosition properties.
		/// </summary>
		private readonly int bitLength;
		private readonly int bitPosition;
		private readonly int bytePosition;
		/// <summary>
		/// Unlike these readonly fields, the DTC data lives in the public settable
		/// AdditionalDTCInformation property, so other code may replace it after construction.
		/// </summary>
		private readonly PmECUDiagnostics2ParameterErrorInformation errorInformation;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="shortName">shortName</param>
		/// <param name="longName">longName</param>
		/// <param name="description">description</param>
		/// <param name="path">path</param>
		/// <param name="semantic">semantic</param>
		/// <param name="type">type</param>
		/// <param name="deviceInternalType">deviceInternalType</param>
		/// <param name="unit">unit</param>
		/// <param name="value">value</param>
		/// <param name="bitPosition">bitPosition</param>
		/// <param name="bytePosition">bytePosition</param>
		/// <param name="bitLength">bitLength</param>
		/// <param name="validityType">validityType</param>
		/// <param name="errorInformation">errorInformation</param>
		/// <param name="dtc">dtc</param>
		/// <param name="valueRestrictions">valueRestrictions</param>
		/// <param name="radix">radix</param>
		/// <param name="errorText">errorText</param>
		public PmECUDiagnostics2ServiceResponseParameter(
			string shortName,
			string longName,
			string description,
			string path,
			string semantic,
			ECUDiagnosticsParameterType type,
			torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.DataTypes deviceInternalType,
			string unit,
			object value,
			int bitPosition,
			int bytePosition,
			int bitLength,
			ECUDiagnosticsValidityType validityType,
			PmECUDiagnostics2ParameterErrorInformation errorInformation,
			PmECUDiagnostics2DTC dtc,
			AECUDiagnostics2Object valueRestrictions,
			torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.DisplayModeFlags radix,
			string errorText )
			: base( 
			shortName,
			longName,
			description,
			path,
			semantic,
			type,
			deviceInternalType,
			unit,
			value,
			validityType,
			valueRestrictions,
			radix,
			errorText )
		{
			// Only values that AParameter does not take are stored here; everything else has
			// already gone to the base constructor. No argument is validated, so nulls and
			// negative positions are kept as given.
			this.bitPosition = bitPosition;
			this.bytePosition = bytePosition;
			this.bitLength = bitLength;
			this.errorInformation = errorInformation;
			// Assigned through the public setter, so the DTC can be replaced later, while the
			// three layout numbers and the error information cannot.
			this.AdditionalDTCInformation = dtc;
		}
	}
}
