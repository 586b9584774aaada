using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Automation;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
  #region class PmECUDiagnostics2Service

  /// <summary>Implements the <see cref="torneTec.PlatformManagement.Automation.IPmECUDiagnostics2Service" /> interface
  /// to provide an object that contains information about an ECU service.</summary>
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IPmECUDiagnostics2Service))]
  [ClassInterface(ClassInterfaceType.None)]
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [Guid("7AEB37AF-D46B-4A21-AD7A-39C9B6ABAC5F")]
  public class PmECUDiagnostics2Service : ADiagComObject, IPmECUDiagnostics2Service
  {
    #region attributes

    // the parameters of the service
    private PmECUDiagnostics2ServiceRequestParameters requestParameters;

    // the PDU of the request.
    private int[] requestPDU;

    // the service ID.
    private int serviceID;

    #endregion

    #region constructors

    /// <summary>
    /// Initialize the new instance of a IPmECUDiagnostics2Service object.
    /// </summary>
    /// <param name="shortName"> Short name of an General Purpose Service</param>
    /// <param name="longName">Long name of an General Purpose Service</param>
    /// <param name="description">Description of General Purpose Service</param>
    /// <param name="semantic">Semantic of General Purpose Service</param>
    /// <param name="serviceID">Service ID of General Purpose Service</param>
    /// <param name="functionalClassesNames">Functional Classes Names of General Purpose Service</param>
    /// <param name="deviceStateAccess">Instance of PmECUDiagnostics2Device.</param>
    /// <param name="diagComsAccess">Instance of PmECUDiagnostics2LogicalLink</param>
    public PmECUDiagnostics2Service(string shortName,
      string longName,
      string description,
      string semantic,
      int serviceID,
      string[] functionalClassesNames,
      IDeviceStateAccess deviceStateAccess,
      IDiagComsAccess diagComsAccess
      ) : base(shortName, longName, description, semantic, functionalClassesNames, diagComsAccess)
    {
      // Null marks the parameter collection as not yet loaded; it is built on first access to
      // RequestParameters or RequestPDU.
      requestParameters = null;
      this.serviceID = serviceID;
      // An empty array marks the PDU as not yet loaded; both RequestPDU and UpdateValues test its
      // length, so it must start empty and not null.
      requestPDU = new int[0];
    }

    #endregion

    #region properties

    /// <summary>Gets the description of the service.</summary>
    /// <returns> Returns an empty string in case no description is defined.</returns>
    public string Description
    {
      get {
        // Each public member checks validity first, before entering the inner-call scope.
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          return base.Description;
        }
      }
    }

    /// <summary>Gets the display name of the service.</summary>
    public string DisplayName
    {
      get {
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          return base.DisplayName;
        }
      }
    }

    /// <summary>Gets the collection of functional classes related to the service.</summary>
    public PmECUDiagnostics2FunctionalClasses FunctionalClasses
    {
      get {
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          return base.FunctionalClasses;
        }
      }
    }

    /// <summary>Gets the logical link that provides access to the service.</summary>
    public PmECUDiagnostics2ActiveLogicalLink LogicalLink
    {
      get {
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          return base.LogicalLink;
        }
      }

      // The setter skips the validity check and the inner-call scope, so the link can be assigned
      // even while the service is not valid.
      set {
        base.LogicalLink = value;
      }
    }

    /// <summary>Gets the long name of the service.</summary>
    public string LongName
    {
      get {
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          return base.LongName;
        }
      }
    }

    /// <summary>Gets the object that provides the parameters of the PDU of the service request.</summary>
    /// <returns>Returns an empty parameter collection in case the request does not have parameters.</returns>
    public PmECUDiagnostics2ServiceRequestParameters RequestParameters
    {
      get {
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          // Loading also computes the PDU, so this first access costs a request over the logical
          // link.
          if (requestParameters == null) {
            LoadRequestParametersAndPDU();
          }
          return requestParameters;
        }
      }
    }

    /// <summary>Gets the PDU of the service request.</summary>
    /// <remarks>Services without parameters provide the PDU with only the service ID;
    /// services with parameters provide the PDU with the service ID and additional coded bytes.</remarks>
    public int[] RequestPDU
    {
      get {
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          // An empty cached PDU triggers the load, which also creates the parameter collection if
          // needed.
          if (requestPDU.Length == 0) {
            LoadRequestParametersAndPDU();
          }
          return (DiagDeviceExtension2Constants.GetDeepArrayCopy(requestPDU));
        }
      }
    }

    /// <summary>Gets the semantic of the service.</summary>
    public string Semantic
    {
      get {
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          return base.Semantic;
        }
      }
    }

    /// <summary>Gets the service ID of the service.</summary>
    public int ServiceID
    {
      get {
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          // set in the constructor
          return serviceID;
        }
      }
    }

    /// <summary>Gets the short name of the service.</summary>
    public string ShortName
    {
      get {
        IsValid();
        using (new DiagDeviceExtensionInnerCall()) {
          return base.ShortName;
        }
      }
    }

    /// <summary>Disable and enable the dynamic service.</summary>
    public override bool Valid
    {
      get {
        return base.Valid;
      }
      set {
        // Parameters that were never loaded are skipped here; only an existing collection follows
        // the service's validity.
        if (requestParameters != null) {
          requestParameters.Valid = value;
        }
        base.Valid = value;
      }
    }

    #endregion

    #region implementation of IPmECUDiagnostics2Service

    /// <summary>Executes the service.</summary>
    /// <remarks>Parameters of the service can be chosen by setting values in the collection of
    /// <see cref="IPmECUDiagnostics2Service.RequestParameters" />.</remarks>
    /// <returns>the collection with all responses of the service.</returns>
    public PmECUDiagnostics2ServiceResponses Execute()
    {
      IsValid();
      using (new DiagDeviceExtensionInnerCall()) {
        // Checked before anything is sent, so an unusable link fails here rather than inside the
        // execution.
        logicalLink.CheckInExecutableState();
        // The service ID is related to the service, not to the logical link.
        return DiagComsAccess.ExecuteService(logicalLink.ShortName, this);
      }
    }

    /// <summary>Executes the service using the custom PDU in the SendReceive request.</summary>
    /// <remarks>You need to add also the service's ID.</remarks>
    /// <param name="pdu">the custom PDU byte list.</param>
    /// <returns>the collection with all responses of the service.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if the PDU is empty.</exception>
    public PmECUDiagnostics2ServiceResponses ExecuteUsingCustomPDU(object pdu)
    {
      IsValid();
      using (new DiagDeviceExtensionInnerCall()) {
        logicalLink.CheckInExecutableState();
        //Check if the attribute is a byte or a List of byte and convert it in int[].        
        int[] asIntArray = DiagDeviceExtension2Constants.ConvertToByteField(pdu);
        // The PDU is converted first and only then checked, so any input that converts to no
        // bytes, not only an empty list, is rejected.
        if (asIntArray.Length == 0) {
          throw new ArgumentOutOfRangeException();
        }

        // The custom bytes are sent as they are; the stored service ID and request parameters are
        // not used, so the caller must include the service ID.
        return DiagComsAccess.ExecutePDU(logicalLink.ShortName, this.shortName, asIntArray);
      }
    }

    #endregion

    #region implementation of IADiagComObject

    /// <summary>Updates the values of the object using the other instance</summary>
    /// <param name="service">Instance containing new values</param>
    public void UpdateValues(PmECUDiagnostics2Service service)
    {
      // The shared fields are updated first; the service ID and link follow because the parameter
      // reload below depends on them.
      UpdateValues(service, true, null);
      serviceID = service.ServiceID;
      // A null link in the incoming instance keeps the current one, so an update never detaches
      // the service from its link.
      logicalLink = service.LogicalLink != null ? service.LogicalLink : logicalLink;

      // Reload only what was loaded before, so a service nobody has inspected stays lazy. This
      // runs after serviceID and logicalLink are replaced because the reload sends the PDU request
      // over the current logical link.
      if (requestParameters != null || requestPDU.Length != 0) {
        LoadRequestParametersAndPDU();
      }
    }

    #endregion

    #region methods

    /// <summary>Loads the parameter list and the request PDU of the service.</summary>
    protected void LoadRequestParametersAndPDU()
    {
      // An existing collection is kept and only its values are refreshed, so a collection already
      // handed to a caller stays in use.
      if (requestParameters == null) {
        // no parameters have been defined, so creates the request parameters and empty PDU
        requestParameters = new PmECUDiagnostics2ServiceRequestParameters(this);
      }

      // An empty path means the whole service: the PDU is recomputed from all parameters, and the
      // value match check in OnParametersUpdated is skipped.
      OnParametersUpdated(string.Empty);
    }

    /// <summary>Checks whether the provided parameters actually are related to this service and updates their values.
    /// Sends the changed values to the service.</summary>
    /// <param name="parameterPath">The path to the parameter in the raster, consisting of parameter names separated
    /// by slashes ("/"); empty in case of the entire service.</param>
    protected override void OnParametersUpdated(string parameterPath)
    {
      object valueToSet;
      // create a new list of parameters, including the parameter with the provided path, where the value is updated.
      List<ARequestParameter> parametersToSet = CreateListOfParameterToSet(parameterPath, out valueToSet);

      List<PmECUDiagnostics2ServiceRequestParameter> updatedParameters = new List<PmECUDiagnostics2ServiceRequestParameter>();

      // calculate the new PDU, and ask for the updated parameters.
      requestPDU = DiagComsAccess.RequestParametersChanged<PmECUDiagnostics2ServiceRequestParameter>(
                                            logicalLink.ShortName, this.shortName, parameterPath,
                                            DiagDeviceExtension2Constants.DiagComTypes.Service,
                                            parametersToSet, out updatedParameters)
                                            ;
      // The local parameters must take the returned values before the lookup below, so that the
      // value read back is the one the device side produced.
      requestParameters.UpdateValues(updatedParameters, true, parameterPath);

      // check for matching values
      if (parameterPath.Length > 0) {
        PmECUDiagnostics2ServiceRequestParameter updatedParameter = requestParameters.Item(parameterPath);
        object realValue = updatedParameter.Value;
        // The value requested for the parameter is compared with the value it holds after the
        // update, using the parameter's device data type.
        CheckValuesMatch(realValue, valueToSet, updatedParameter.DeviceInternalDataType);
      }
    }

    /// <summary>Creates the list of all request parameters of the service and returns the value of the parameter
    /// with the provided path.</summary>
    /// <param name="parameterPath">The path to the parameter.</param>
    /// <param name="valueToSet">The value of the parameter with the provided path; null if there is none.</param>
    /// <returns>The list of request parameters.</returns>
    private List<ARequestParameter> CreateListOfParameterToSet(string parameterPath, out object valueToSet)
    {
      valueToSet = null;
      List<ARequestParameter> parameters = new List<ARequestParameter>();
      foreach (PmECUDiagnostics2ServiceRequestParameter parameter in requestParameters) {
        parameters.Add((ARequestParameter)parameter);
        // Ordinal, case-sensitive match. If several parameters share the path, the last one's
        // value wins.
        if (parameter.Path.Equals(parameterPath)) {
          valueToSet = parameter.Value;
        }
      }
      return parameters;
    }

    #endregion

    /// <summary>
    /// Used by the explicit interface members below to move calls to the invoker's thread when the
    /// caller is on another thread.
    /// </summary>
    private STAInvoker m_STAInvoker = new STAInvoker();

#pragma warning disable CS1591 // Suppress "Missing XML comment for publicly visible type or member"
    string IPmECUDiagnostics2Service.Description {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          // The lambda calls the same interface member again; on the invoker's thread
          // InvokeRequired is false, so the call then takes the AutomationFlag branch below.
          STAInvoker.STACallWrapper<string> raw = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2Service)this).Description);
          return this.m_STAInvoker.Call(raw);
        }
        // The flag is held only for the duration of the call into the public member and is
        // released by the using block even when that member throws.
        using (new AutomationFlag(true))
        {
          return Description;
        }
      }
    }

    IPmECUDiagnostics2FunctionalClasses IPmECUDiagnostics2Service.FunctionalClasses {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmECUDiagnostics2FunctionalClasses> raw = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FunctionalClasses>(() => ((IPmECUDiagnostics2Service)this).FunctionalClasses);
          return this.m_STAInvoker.Call(raw);
        }
        using (new AutomationFlag(true))
        {
          return FunctionalClasses;
        }
      }
    }

    IPmECUDiagnostics2ActiveLogicalLink IPmECUDiagnostics2Service.LogicalLink {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLink> raw = new STAInvoker.STACallWrapper<IPmECUDiagnostics2ActiveLogicalLink>(() => ((IPmECUDiagnostics2Service)this).LogicalLink);
          return this.m_STAInvoker.Call(raw);
        }
        using (new AutomationFlag(true))
        {
          return LogicalLink;
        }
      }
    }

    string IPmECUDiagnostics2Service.LongName {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> raw = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2Service)this).LongName);
          return this.m_STAInvoker.Call(raw);
        }
        using (new AutomationFlag(true))
        {
          return LongName;
        }
      }
    }

    int[] IPmECUDiagnostics2Service.RequestPDU {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<int[]> raw = new STAInvoker.STACallWrapper<int[]>(() => ((IPmECUDiagnostics2Service)this).RequestPDU);
          return this.m_STAInvoker.Call(raw);
        }
        using (new AutomationFlag(true))
        {
          return RequestPDU;
        }
      }
    }

    IPmECUDiagnostics2ServiceRequestParameters IPmECUDiagnostics2Service.RequestParameters {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceRequestParameters> raw = new STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceRequestParameters>(() => ((IPmECUDiagnostics2Service)this).RequestParameters);
          return this.m_STAInvoker.Call(raw);
        }
        using (new AutomationFlag(true))
        {
          return RequestParameters;
        }
      }
    }

    string IPmECUDiagnostics2Service.Semantic {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> raw = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2Service)this).Semantic);
          return this.m_STAInvoker.Call(raw);
        }
        using (new AutomationFlag(true))
        {
          return Semantic;
        }
      }
    }

    int IPmECUDiagnostics2Service.ServiceID {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<int> raw = new STAInvoker.STACallWrapper<int>(() => ((IPmECUDiagnostics2Service)this).ServiceID);
          return this.m_STAInvoker.Call(raw);
        }
        using (new AutomationFlag(true))
        {
          return ServiceID;
        }
      }
    }

    string IPmECUDiagnostics2Service.ShortName {
      get
      {
        if (m_STAInvoker.InvokeRequired)
        {
          STAInvoker.STACallWrapper<string> raw = new STAInvoker.STACallWrapper<string>(() => ((IPmECUDiagnostics2Service)this).ShortName);
          return this.m_STAInvoker.Call(raw);
        }
        using (new AutomationFlag(true))
        {
          return ShortName;
        }
      }
    }

    IPmECUDiagnostics2ServiceResponses IPmECUDiagnostics2Service.Execute()
    {
      if (m_STAInvoker.InvokeRequired)
      {
        STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponses> raw = new STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponses>(() => ((IPmECUDiagnostics2Service)this).Execute());
        return this.m_STAInvoker.Call(raw);
      }
      using (new AutomationFlag(true))
      {
        return Execute();
      }
    }

    IPmECUDiagnostics2ServiceResponses IPmECUDiagnostics2Service.ExecuteUsingCustomPDU(object PDU)
    {
      if (m_STAInvoker.InvokeRequired)
      {
        // The PDU is passed to Call as an argument instead of being captured by the lambda, and is
        // handed back as customPDU on the invoker's thread.
        STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponses, object> raw = new STAInvoker.STACallWrapper<IPmECUDiagnostics2ServiceResponses, object>(customPDU => ((IPmECUDiagnostics2Service)this).ExecuteUsingCustomPDU(customPDU));
        return this.m_STAInvoker.Call(raw, PDU);
      }
      using (new AutomationFlag(true))
      {
        return ExecuteUsingCustomPDU(PDU);
      }
    }
#pragma warning restore CS1591 // Suppress "Missing XML comment for publicly visible type or member"
  }
  #endregion
}
