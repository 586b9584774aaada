/*
 * Keeps the communication parameters of one logical link in step with the diagnostic database, the
 * stored user configuration and the live link state. The constructor subscribes to
 * connection-state and database-change events, loads values through UpdateValues, and then applies
 * any serialized data passed in. The Comparams collection is built lazily and receives delegates
 * back into this class, so it reads the current protocolParameterSet and
 * defaultProtocolParameterSet fields each time it needs them. The needsUpdate flag is shared
 * state: database changes raise it, and UpdateValues reloads everything only while it is set. Most
 * load paths end in SerializeValues, which writes the collection back through the device
 * configuration access.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.ExceptionLogger;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
	/// <summary>
	/// Contains the configuration of Comparams for a logical link.
	/// </summary>
	public class ComparamsConfiguration : IComparamsConfiguration
	{
		#region Members
		/// <summary>
		/// Provides the db accesses.
		/// </summary>
		private readonly IDeviceConfigurationAccess deviceConfigurationAccess;
		/// <summary>
		/// Provides the diag coms.
		/// </summary>
		private readonly IDiagComsAccess diagComsAccess;
		/// <summary>
		/// Provides the message handling.
		/// </summary>
		private readonly IMessageHandlerWrapper messageHandlerWrapper;
		/// <summary>
		/// Provides the parameters modifiable by the user.
		/// </summary>
		private readonly PmECUDiagnostics2ProtocolParameterSet protocolParameterSet;
		/// <summary>
		/// Stores the comparams after the first access to them.
		/// </summary>
		private IComparams comparams;
		/// <summary>
		/// Contains the ComparamsHandling defined in the serialized comparams.
		/// </summary>
		private ProtocolParameterSetHandling comparamsHandling;
		/// <summary>
		/// Provides the parameters with the system default values.
		/// </summary>
		private PmECUDiagnostics2ProtocolParameterSet defaultProtocolParameterSet;
		/// <summary>
		/// True if the serialized configuration should be revisited.
		/// </summary>
		private bool needsUpdate;
		#endregion

		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="deviceConfigurationAccess">Provides the db accesses.</param>
		/// <param name="diagComsAccess">Provides the diag coms.</param>
		/// <param name="messageHandlerWrapper">Provides the message handling.</param>
		/// <param name="protocolParameterSet">Provides the parameters modifiable by the user.</param>
		/// <param name="initialComparamDatas">the serialized comparam configuration</param>
		public ComparamsConfiguration(PmECUDiagnostics2ProtocolParameterSet protocolParameterSet, IComparamDatas initialComparamDatas, IDeviceConfigurationAccess deviceConfigurationAccess, IMessageHandlerWrapper messageHandlerWrapper, IDiagComsAccess diagComsAccess) : base()
		{
			this.messageHandlerWrapper = messageHandlerWrapper;
			this.diagComsAccess = diagComsAccess;
			// Raising the flag here makes the UpdateValues call below perform the first full load.
			this.NeedsUpdate = true;
			
			this.protocolParameterSet = protocolParameterSet;
			// From here on, each connection-state change of the link refreshes the current values
			// through GetActiveValues.
			this.protocolParameterSet.LogicalLink.OnConnectionStateChange += OnLogicalLinkConnectionStateChanged;

			this.deviceConfigurationAccess = deviceConfigurationAccess;
			// A database change only marks the data as stale. The reload happens at the next
			// UpdateValues call, not inside the event.
			this.deviceConfigurationAccess.OnDatabaseChanged += OnDataBaseChanged;

			// This must run before SetInitialComparamValues so that the database values and the
			// default set are loaded first. The initial data then overrides them.
			this.UpdateValues();

			this.SetInitialComparamValues(initialComparamDatas);
		}

		#endregion

		#region Event Handler

		/// <inheritdoc/>    
		public event ComparamsHandlingChanged HandlingChanged;
		#endregion

		#region Properties
		/// <inheritdoc/>
		public IComparams Comparams
		{
			get
			{
				// The collection is created once and then reused. GetAllValues refreshes it
				// through OnParamtersUpdated rather than replacing it.
				if (this.comparams == null)
				{
					// ProtocolParameters is read only to detect failure. If it fails, the handling
					// becomes undefined, but the collection is still created.
					try
					{
						// Trigger the throw of a COMException in case of missing matching. (See Comment in GetActiveValues of 
						// PmECUDiagnostics2ProtocolParameterSet)
						_ = this.protocolParameterSet.ProtocolParameters;
					}
					catch (COMException)
					{
						this.comparamsHandling = ProtocolParameterSetHandling.ePsUndefinedHandling;
						this.messageHandlerWrapper.LogMessage(new IDS_PROTOCOL_PARAMETER_SET_COULD_NOT_BE_OBTAINED(this.protocolParameterSet.LogicalLink.ShortName));
					}
					catch (Exception ex)
					{
						this.comparamsHandling = ProtocolParameterSetHandling.ePsUndefinedHandling;
						UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType.Name).Error(ex);
					}

					// The collection gets delegates rather than values, so each call reads the
					// fields at that moment. For example, after GetAllValues replaces
					// defaultProtocolParameterSet, GetDefaultParameters returns the new set.
					Action resetToDefaultAction = ResetToDefaultAction;
					Func<PmECUDiagnostics2RequestParameters> getRequestParams = GetRequestParams;
					Func<PmECUDiagnostics2RequestParameters> getDefaultParameters = GetDefaultParameters;
					this.comparams = new Comparams(getRequestParams, getDefaultParameters, resetToDefaultAction, this.messageHandlerWrapper, this.protocolParameterSet);
				}

				return this.comparams;
			}
		}

		/// <inheritdoc/>
		public ProtocolParameterSetHandling ComparamsHandling
		{
			get
			{
				return this.comparamsHandling;
			}
			set
			{
				this.comparamsHandling = value;
				// The event is raised on every assignment, even if the value is unchanged. Code
				// that writes the comparamsHandling field directly, such as the catch blocks,
				// raises no event.
				if (HandlingChanged != null)
				{
					HandlingChanged(this, value);
				}
			}
		}

		/// <summary>
		/// Retrieves whether the comparams collection is empty or not.
		/// </summary>
		/// <value>True if the collection is empty.</value>
		public bool IsEmpty
		{
			get
			{
				// Reading this property creates the lazy collection if it does not exist yet.
				return this.Comparams.Count == 0;
			}
		}

		/// <summary>
		/// True if the serialized configuration should be revisited.
		/// </summary>
		public bool NeedsUpdate
		{
			get
			{
				return this.needsUpdate;
			}
			set
			{
				// The flag is sticky: true stays true even when false is assigned. Only
				// UpdateValues clears it, by writing the field directly.
				this.needsUpdate = value || this.needsUpdate;
			}
		}
		#endregion

		#region Methods
		/// <inheritdoc/>
		public void ActivateConfiguredValues()
		{
			// A comparam missing from the collection is passed to the checker as null.
			object testerPresentHandlingVal = this.Comparams.Contains("CP_TesterPresentHandling") ? this.Comparams.Item("CP_TesterPresentHandling").Value : null;
			object testerPresentTimeVal = this.Comparams.Contains("CP_TesterPresentTime") ? this.Comparams.Item("CP_TesterPresentTime").Value : null;
			object p2MaxVal = this.Comparams.Contains("CP_P2Max") ? this.Comparams.Item("CP_P2Max").Value : null;
			
			// The check only logs a warning. The set is executed whatever the result.
			this.CheckComparamsConfiguration(testerPresentHandlingVal, p2MaxVal, testerPresentTimeVal);

			this.protocolParameterSet.ExecuteProtocolParameterSet();
		}

		/// <inheritdoc/>
		public void ActivateODXValues()
		{
			// The check uses the ODX defaults, and the default set is executed instead of the user
			// set. Execution is skipped while defaultProtocolParameterSet is null, which happens
			// when GetAllValues failed before assigning it.
			object testerPresentHandlingVal = this.Comparams.Contains("CP_TesterPresentHandling") ? this.Comparams.Item("CP_TesterPresentHandling").ODXDefaultValue : null;
			object testerPresentTimeVal = this.Comparams.Contains("CP_TesterPresentTime") ? this.Comparams.Item("CP_TesterPresentTime").ODXDefaultValue : null;
			object p2MaxVal = this.Comparams.Contains("CP_P2Max") ? this.Comparams.Item("CP_P2Max").ODXDefaultValue : null;
			
			this.CheckComparamsConfiguration(testerPresentHandlingVal, p2MaxVal, testerPresentTimeVal);

			if (this.defaultProtocolParameterSet != null)
			{
				this.defaultProtocolParameterSet.ExecuteProtocolParameterSet();
			}
		}

		/// <inheritdoc/>
		public void GetActiveValues()
		{
			this.GetCurrentValues();
		}

		/// <inheritdoc/>
		public IComparamDatas GetComparamDatas()
		{
			IComparamDatas comparamDatas = new ComparamDatas();
			foreach (IComparam comparam in this.Comparams)
			{
				comparamDatas.Add(comparam.GetComparamData());
			}
			// The handling is included so that serialization stores it together with the values.
			comparamDatas.ComparamsHandling = this.ComparamsHandling;
			return comparamDatas;
		}

		/// <inheritdoc/>
		public void SerializeValues()
		{
			this.deviceConfigurationAccess.SerializeComparams(this.protocolParameterSet.LogicalLink.ShortName, this.GetComparamDatas());
		}

		/// <inheritdoc/>
		public void UpdateValues()
		{
			if (this.NeedsUpdate)
			{
				this.GetAllValues();
				// The flag is cleared even when loading failed, because GetAllValues catches its
				// own errors. A failed load is therefore not retried until the database changes
				// again.
				this.needsUpdate = false;
			}
		}

		private void CheckComparamsConfiguration(object testerPresentHandlingVal, object p2MaxVal, object testerPresentTimeVal)
		{
			IComparamValuesChecker checker = new ComparamValuesChecker();
			if (checker.DangerousComparamConfiguration(testerPresentHandlingVal, testerPresentTimeVal, p2MaxVal))
			{
				this.messageHandlerWrapper.LogMessage(new IDS_WARNING_COMPARAM_CONFIGURATION_P2MAX_TPTIME());
			}
		}

		private void GetAllValues()
		{
			try
			{
				// The parameter set for the link is requested twice. The first result fills the
				// user set, and the second is kept as the default set bound to the same link.
				this.protocolParameterSet.UpdateValues(this.diagComsAccess.GetProtocolParameterSetForLogicalLink(this.protocolParameterSet.LogicalLink.ShortName));

				this.defaultProtocolParameterSet = this.diagComsAccess.GetProtocolParameterSetForLogicalLink(this.protocolParameterSet.LogicalLink.ShortName);
				this.defaultProtocolParameterSet.LogicalLink = this.protocolParameterSet.LogicalLink;

				// Serialized values are applied last so that they override the database values
				// just loaded. This step is skipped if an earlier step throws.
				this.GetSerializedValues();
			}
			catch (COMException)
			{
				this.comparamsHandling = ProtocolParameterSetHandling.ePsUndefinedHandling;
				// The failure message is logged only for a valid link. For an invalid link, only
				// the handling is reset.
				if (this.protocolParameterSet.LogicalLink.Valid)
				{
					this.messageHandlerWrapper.LogMessage(new IDS_PROTOCOL_PARAMETER_SET_COULD_NOT_BE_OBTAINED(this.protocolParameterSet.LogicalLink.ShortName));
				}
			}
			catch (Exception ex)
			{
				this.comparamsHandling = ProtocolParameterSetHandling.ePsUndefinedHandling;
				UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType.Name).Error(ex);
			}

			try
			{
				// This call may report duplicate short names. Those names are joined with ", ":
				// {"A","B"} builds "A, B, ", and removing the last two characters gives "A, B". A
				// null or empty array gives an empty string. The message text depends on the ODX
				// version.
				this.Comparams.OnParamtersUpdated();
			}
			catch (ComparamsNotUniqueException exception)
			{
				OdxVersionType odxVersion = this.deviceConfigurationAccess.GetOdxVersion();
				string[] arr = exception.NonUniqueShortNames;
				StringBuilder sb = new StringBuilder();
				if (arr != null)
				{
					foreach (string name in arr)
					{
						sb.Append(name);
						sb.Append(','); sb.Append(' ');
					}
				}
				if (sb.Length >= 2)
				{
					sb.Remove(sb.Length - 2, 2);
				}
				if (odxVersion == OdxVersionType.eOdxVersion2_2_0)
				{
					this.messageHandlerWrapper.LogMessage(new IDS_AMBIGOUS_COMPARAMS_DETECTED_ODX_2_2_0(this.protocolParameterSet.LogicalLink.ShortName, sb.ToString()));
				}
				else
				{
					this.messageHandlerWrapper.LogMessage(new IDS_AMBIGOUS_COMPARAMS_DETECTED(this.protocolParameterSet.LogicalLink.ShortName, sb.ToString()));
				}
			}
			finally
			{
				// The finally block makes sure classes are assigned and values serialized even
				// after a failure above. Exceptions thrown by these two calls are not caught here.
				this.GetComparamClasses();
				this.SerializeValues();
			}
		}

		/// <summary>
		/// Sends the current data of every comparam to the device configuration access, which
		/// answers with classes. A class is stored only on a comparam whose ShortNamePath is in the
		/// collection, and other entries are ignored.
		/// </summary>
		private void GetComparamClasses()
		{
			IComparamDatas comparamValues = new ComparamDatas();
			foreach (IComparam comparam in this.Comparams)
			{
				comparamValues.Add(comparam.GetComparamData());
			}
			foreach (IComparamData comparamData in this.deviceConfigurationAccess.GetComparamClasses(this.protocolParameterSet.LogicalLink.ShortName, comparamValues))
			{
				if (this.Comparams.Contains(comparamData.ShortNamePath))
				{
					this.Comparams.Item(comparamData.ShortNamePath).ComparamClass = comparamData.Class;
				}
			}
		}

		private void GetCurrentValues()
		{
			try
			{
				// Active values are read only when the link is connected and the collection is not
				// empty. Otherwise every current value is set to null, so old values are not shown
				// after a disconnect. Any exception is logged and swallowed, which can leave the
				// values partly updated.
				if (this.protocolParameterSet.LogicalLink.ConnectionState == ConnectionState.eLsConnected && !this.IsEmpty)
				{
					foreach (IComparamData comparamData in this.deviceConfigurationAccess.GetActiveComparamValues(this.protocolParameterSet.LogicalLink.ShortName))
					{
						if (this.Comparams.Contains(comparamData.ShortNamePath))
						{
							this.Comparams.Item(comparamData.ShortNamePath).CurrentValueInternal = comparamData.ActiveValue;
						}
					}
				}
				else
				{
					foreach (IComparam comparam in this.Comparams)
					{
						comparam.CurrentValueInternal = null;
					}
				}
			}
			catch (Exception e)
			{
				UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType.Name).Error(e);
			}
		}

		private PmECUDiagnostics2RequestParameters GetDefaultParameters()
		{
			try
			{
				// While defaultProtocolParameterSet is still null, reading it throws a
				// NullReferenceException. That exception is caught below, and a set built from
				// null is returned instead.
				return this.defaultProtocolParameterSet.ProtocolParameters;
			}
			catch (Exception e)
			{
				UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType.Name).Error(e);
				return new PmECUDiagnostics2RequestParameters(null);
			}
		}

		private PmECUDiagnostics2RequestParameters GetRequestParams()
		{
			try
			{
				return this.protocolParameterSet.ProtocolParameters;
			}
			catch (Exception e)
			{
				UnexpectedExceptionLogFactory.CreateLogger(MethodInfo.GetCurrentMethod().DeclaringType.Name).Error(e);
				return new PmECUDiagnostics2RequestParameters(null);
			}
		}

		private void GetSerializedValues()
		{
			IComparamDatas serializedComparamValues = this.deviceConfigurationAccess.GetSerializedComparamValues(this.protocolParameterSet.LogicalLink.ShortName);
			// This assignment goes through the property, so HandlingChanged fires. The arrays are
			// sized by the serialized entries, not by the request parameters, and names and values
			// are paired by index.
			this.ComparamsHandling = serializedComparamValues.ComparamsHandling;
			// The count of the request parameter set might be different to the set of comparams
			string[] requestParameterIds = new string[serializedComparamValues.Count];
			object[] newValues = new object[serializedComparamValues.Count];
			for (int i = 0; i < serializedComparamValues.Count; i++)
			{
				requestParameterIds[i] = serializedComparamValues[i].ShortNamePath;
				newValues[i] = serializedComparamValues[i].Value;
			}
			this.protocolParameterSet.UpdateParameters(requestParameterIds, newValues);
		}

		private void OnDataBaseChanged()
		{
			// Only the field is set here, and no reload starts.
			this.needsUpdate = true;
		}

		private void OnLogicalLinkConnectionStateChanged(bool connected)
		{
			// The connected argument is ignored, because GetCurrentValues reads the
			// ConnectionState itself.
			this.GetActiveValues();
		}

		private void ResetToDefaultAction()
		{
			// Resetting does nothing until a default set has been loaded by GetAllValues.
			if (this.defaultProtocolParameterSet == null)
			{
				return;
			}
			// Each default value is copied by its UniqueIdentifier, whereas GetSerializedValues
			// keys the values by ShortNamePath.
			int count = this.defaultProtocolParameterSet.ProtocolParameters.Count;
			object[] newValues = new object[count];
			string[] requestParameterIds = new string[count];
			for (int i = 0; i < count; i++)
			{
				newValues[i] = this.defaultProtocolParameterSet.ProtocolParameters.Item(i).Value;
				requestParameterIds[i] = this.defaultProtocolParameterSet.ProtocolParameters.Item(i).UniqueIdentifier;
			}
			this.protocolParameterSet.UpdateParameters(requestParameterIds, newValues);
		}

		private void SetInitialComparamValues(IComparamDatas initialComparamDatas)
		{
			// With null input, nothing is applied and nothing is serialized.
			if (!ReferenceEquals(initialComparamDatas, null))
			{
				this.ComparamsHandling = initialComparamDatas.ComparamsHandling;
				foreach (IComparamData comparamData in initialComparamDatas)
				{
					// Entries without a matching comparam are skipped. A conversion or assignment
					// failure is swallowed for that entry only, so the remaining entries are still
					// applied.
					if (this.Comparams.Contains(comparamData.ShortNamePath))
					{
						IComparam comparam = this.Comparams.Item(comparamData.ShortNamePath);
						try
						{
							// This is necessary since PmECUDiagnostics2ProtocolParameterSet::UpdateParameters can't call the method Matches since no diag device logical link is available
							object convertedValue = DiagDeviceExtension2Constants.ConvertParameterValue(comparamData.Value, comparam.Type, comparamData.DataType);
							comparam.ValueAsString = AParameter.GetValueAsString(convertedValue, comparam.DeviceInternalType, comparam.Type, DisplayModeFlags.ParameterValue);

						}
						catch { }
					}
				}
				// The merged configuration is written back once, after all entries have been
				// processed.
				this.SerializeValues();
			}
		}
		#endregion
	}
}
