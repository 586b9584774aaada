using torneTec.Common.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Implements a faultread configuration collection object.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FaultreadServiceConfiguration))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("79DDC90D-B2FB-455A-A29B-460C17F80CFD")]
    public class PmECUDiagnostics2FaultreadServiceConfiguration
      : AECUDiagnostics2Object, IPmECUDiagnostics2FaultreadServiceConfiguration
    {
        #region private members

        private STAInvoker m_STAInvoker = new STAInvoker();

        #endregion

        #region internal interface

        /// <summary>
        /// Initializes a new instance of <see cref="PmECUDiagnostics2FaultreadServiceConfiguration"/>.
        /// </summary>
        /// <param name="deviceConfigurationAccess">
        /// The reference to the device internal configuration interface to apply the default faultread service configuration to be used.
        /// </param>
        public PmECUDiagnostics2FaultreadServiceConfiguration(IDeviceConfigurationAccess deviceConfigurationAccess)
        {
            this.DeviceConfigurationAccess = deviceConfigurationAccess;
        }

        /// <inheritdoc cref="IPmECUDiagnostics2FaultreadServiceConfiguration.FaultreadServices"/>
        public PmECUDiagnostics2FaultreadServices FaultreadServices
        {
            get
            {
                // Validity is checked before the collection is created or returned.
                IsValid();

                using (DiagDeviceExtensionInnerCall pLock = new DiagDeviceExtensionInnerCall())
                {
                    if (faultreadServices == null)
                    {
                        // Created lazily with the link name current at first access. Later link
                        // changes reach it only through UpdateValues.
                        faultreadServices = new PmECUDiagnostics2FaultreadServices(logicalLinkName, this, DeviceConfigurationAccess);
                    }

                    return faultreadServices;
                }
            }
        }

        #endregion

        #region ECUDiagnostics2ObjectBase

        /// <inheritdoc cref="AECUDiagnostics2Object.LogicalLinkName"/>
        public new string LogicalLinkName
        {
            set
            {
                // Only stores the name for a later creation. An existing service collection keeps
                // its link name until UpdateValues runs.
                logicalLinkName = value;
            }
        }

        /// <inheritdoc cref="AECUDiagnostics2Object.Valid"/>
        public new bool Valid
        {
            get
            {
                return base.Valid;
            }
            set
            {
                base.Valid = value;

                if (faultreadServices != null)
                {
                    // Only an existing collection is updated. One created later does not receive
                    // this value from here.
                    faultreadServices.Valid = value;
                }
            }
        }

        #endregion

        #region member variables

        PmECUDiagnostics2FaultreadServices faultreadServices;
        IDeviceConfigurationAccess DeviceConfigurationAccess { get; set; }
        string logicalLinkName;
        string selectedReadServiceUniqueName;

        #endregion

        #region PmECUDiagnostics2FaultreadServiceConfiguration

        /// <summary>
        /// Gets the currently selected faultread service.
        /// </summary>
        /// <returns><see cref="PmECUDiagnostics2FaultreadService"/> object.</returns>
        public PmECUDiagnostics2FaultreadService GetSelectedFaultreadService()
        {
            IsValid();

            using (DiagDeviceExtensionInnerCall pLock = new DiagDeviceExtensionInnerCall())
            {
                // Requires that FaultreadServices or UpdateValues has created the collection; this
                // method does not create it. When no unique name matches, including a null
                // selection, the first service is selected. This also writes to the device
                // configuration. There must be at least one service.
                foreach (PmECUDiagnostics2FaultreadService service in faultreadServices)
                {
                    if (service.UniqueName.Equals(selectedReadServiceUniqueName))
                    {
                        return service;
                    }
                }

                //If the requested faultread service could not be found, return the first one.
                SetSelectedFaultreadService(faultreadServices.Item(0).UniqueName);

                return faultreadServices.Item(0);
            }
        }

        /// <summary>
        /// Selects a faultread service out of the faultread service configuration list.
        /// </summary>
        /// <param name="uniqueName">Unique name of the faultread service to select from the list.</param>
        ///<example>
        ///<para><b>How to select a faultread service</b></para>
        ///The example below shows how to select a faultread service.
        /// 		///<code>
        /// <![CDATA[	
        ///
        /// Public Sub SetSelectedFaultreadService()
        ///
        ///  Dim eCUDiagConfigurations    As IPmECUDiagnostics2ConfigurationCollection
        ///  Dim eCUDiagConfig            As IPmECUDiagnostics2Configuration
        ///  Dim faultReadServiceConf     As IPmECUDiagnostics2FaultReadServiceConfiguration  
        ///  Dim faultreadServices        As IPmECUDiagnostics2FaultreadServices
        ///  Dim faultreadService         As IPmECUDiagnostics2FaultreadService
        ///  Dim faultreadServiceUName    As String
        ///  
        ///  'Get a reference to the ECU diagnostics configurations.
        ///  Set eCUDiagConfigurations = torneTecCtrlDesk.Configurations.ECUDiagnostics2Configurations 
        ///  
        ///  'Get a reference to the ECU diagnostics configuration to access for example.
        ///  Set eCUDiagConfig = eCUDiagConfigurations.Item("DiagDevice ECU Diagnostics 2 1")
        ///  
        ///  'Get a reference to the faultread service.
        ///  Set faultReadServiceConf = eCUDiagConfig.faultreadServiceConfiguration
        ///  
        ///  Debug.Print ("Faultread service configuration") 
        ///  Debug.Print ("Logical link name of faultread service configuration: " & faultReadServiceConf.LogicalLinkName)
        ///
        ///  'Get the list of available services.
        ///  Set faultreadServices = faultReadServiceConf.FaultreadServices
        ///  
        ///  For Each faultreadService In faultreadServices
        ///  	   Debug.Print
        ///  	   Debug.Print ("Short name of faultread service: " & faultreadService.ShortName)
        ///  	   Debug.Print ("Unique name of faultread service: " & faultreadService.UniqueName)
        ///  	   Debug.Print ("isSelected: " & faultreadService.IsSelected)
        ///  Next faultreadService
        ///  
        ///  'Select the faultread service.
        ///  faultReadServiceConf.SetSelectedFaultreadService "PreProjectRead"
        ///
        ///  
        ///End Sub
        ///]]></code>
        ///
        ///</example>
        public void SetSelectedFaultreadService(string uniqueName)
        {
            // The device configuration is written before the local state. If that call throws, the
            // stored selection and the IsSelected flags stay as they were.
            DeviceConfigurationAccess.SetDefaultParametrizedService(logicalLinkName, uniqueName);

            selectedReadServiceUniqueName = uniqueName;

            foreach (PmECUDiagnostics2FaultreadService service in faultreadServices)
            {
                // Exactly the services with an equal unique name are flagged. An unknown name
                // leaves none selected. The collection must already exist.
                service.IsSelected = service.UniqueName.Equals(selectedReadServiceUniqueName);
            }
        }

        /// <summary>
        /// Updates the internal container objects.
        /// </summary>
        /// <param name="logicalLinkName">
        /// The logical link name to be updated.
        /// </param>
        /// <param name="selectedReadService">
        /// The selected read service unique name.
        /// </param>
        public void UpdateValues(string logicalLinkName, string selectedReadService)
        {
            this.logicalLinkName = logicalLinkName;
            // Only stores the selection name. The IsSelected flags of existing services are not
            // changed here.
            this.selectedReadServiceUniqueName = selectedReadService;

            if (faultreadServices == null)
            {
                faultreadServices = new PmECUDiagnostics2FaultreadServices(logicalLinkName, this, DeviceConfigurationAccess);
            }
            else
            {
                faultreadServices.UpdateValues(this.logicalLinkName);
            }
        }

        #endregion

        #region IPmECUDiagnostics2FaultreadServiceConfiguration

        IPmECUDiagnostics2FaultreadServices IPmECUDiagnostics2FaultreadServiceConfiguration.FaultreadServices
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadServices> sTACall = (STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadServices>)Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadServices>), this, "torneTec.PlatformManagement.Automation.IPmECUDiagnostics2FaultreadServiceConfiguration.get_FaultreadServices");
                    return m_STAInvoker.Call(sTACall);
                }
                using (new AutomationFlag(true))
                {
                    return FaultreadServices;
                }
            }
        }

        #endregion
    }
}
