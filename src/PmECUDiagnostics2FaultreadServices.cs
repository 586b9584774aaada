using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.Common.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Specifies a collection of fault read services.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DB570341-FCEF-474B-A50E-25B4E7E36E39")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FaultreadServices))]
    public class PmECUDiagnostics2FaultreadServices : ANamedCollection<PmECUDiagnostics2FaultreadService>, IPmECUDiagnostics2FaultreadServices
    {
        #region public implement
        #region member
        /// <summary>
        /// Returns the number of items in the collection.
        /// </summary>
        int IPmECUDiagnostics2FaultreadServices.Count 
        {
            // The COM-visible getters on this class share one pattern. When InvokeRequired is
            // true, the lambda calls this same explicit member again through m_STAInvoker, so the
            // actual read happens in the else branch once InvokeRequired no longer holds.
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    // The cast to the interface is required, because the explicit member cannot be
                    // reached through plain this.
                    STAInvoker.STACallWrapper<int> d = new STAInvoker.STACallWrapper<int>( () => ((IPmECUDiagnostics2FaultreadServices)this).Count );
                    return this.m_STAInvoker.Call<int>(d);
                }
                else
                {
                    // The using scope disposes the AutomationFlag even if the read throws.
                    // this.Count resolves to the class's own inherited member, not to this
                    // explicit implementation, so it does not recurse.
                    using (new AutomationFlag(true))
                        return this.Count; 
                }
            }
        }
        /// <summary>
        /// Returns the default service.
        /// </summary>
        IPmECUDiagnostics2FaultreadService IPmECUDiagnostics2FaultreadServices.DefaultItem 
        {
            get
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadService> d = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadService>( () => ((IPmECUDiagnostics2FaultreadServices)this).DefaultItem );
                    return this.m_STAInvoker.Call<IPmECUDiagnostics2FaultreadService>(d);
                }
                else
                {
                    // this.DefaultItem binds to the public DefaultItem property below, not to this
                    // explicit member.
                    using (new AutomationFlag(true))
                        return this.DefaultItem;
                }
            }
        }

        #endregion

        #region method

        /// <summary>
        /// Checks if an object is contained by the collection.
        /// </summary>
        /// <param name="Item">Specifies the object to be checked.</param>
        /// <returns>
        /// Returns TRUE if the object is contained. Otherwise returns FALSE
        /// </returns>
        bool IPmECUDiagnostics2FaultreadServices.Contains( object Item )
        {
            //COM implementation
            if (this.m_STAInvoker.InvokeRequired)
            {
                // The wrapper takes the explicit Contains as a method group, and the invoker
                // forwards Item to it unchanged.
                STAInvoker.STACallWrapper<bool, object> d = new STAInvoker.STACallWrapper<bool, object>(((IPmECUDiagnostics2FaultreadServices)this).Contains);
                return this.m_STAInvoker.Call<bool, object>(d, Item);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // This resolves to the inherited Contains, not to this explicit
                    // implementation.
                    return this.Contains( Item );
                }
            }
        }

        /// <summary>
        /// Returns an enumerator to iterate within the collection.
        /// </summary>
        /// <returns>
        /// Returns an enumerator of the collection.
        /// </returns>
        IEnumerator IPmECUDiagnostics2FaultreadServices.GetEnumerator()
        {
            //COM implementation
            if (this.m_STAInvoker.InvokeRequired)
            {
                // The enumerator is obtained on the invoker's side and then handed back to the
                // caller.
                STAInvoker.STACallWrapper<IEnumerator> d = new STAInvoker.STACallWrapper<IEnumerator>(((IPmECUDiagnostics2FaultreadServices)this).GetEnumerator);
                return this.m_STAInvoker.Call<IEnumerator>(d);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    return this.GetEnumerator();
                }
            }
        }

        /// <summary>
        /// Returns an object that belongs to the collection.
        /// </summary>
        /// <param name="Index">Specifies the object that should be returned.</param>
        IPmECUDiagnostics2FaultreadService IPmECUDiagnostics2FaultreadServices.Item( object Index )
        {
            //COM implementation
            if (this.m_STAInvoker.InvokeRequired)
            {
                // Index is passed through as object, so lookup by name and by position both rely
                // on the inherited Item.
                STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadService, object> d = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultreadService, object>(((IPmECUDiagnostics2FaultreadServices)this).Item);
                return this.m_STAInvoker.Call<IPmECUDiagnostics2FaultreadService, object>(d, Index);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    // The inherited Item is called here. Any exception it raises reaches the COM
                    // caller unchanged.
                    return this.Item( Index );
                }
            }
        }

        #endregion
        #endregion
        #region private elements

        #region member
        /// <summary>
        /// This is readonly and set once in the constructor. Every item receives it through
        /// ChangesAfterUpdate.
        /// </summary>
        private readonly PmECUDiagnostics2FaultreadServiceConfiguration parentConfiguration;
        /// <summary>
        /// This is replaced on every UpdateValues(string). DefaultItem and UpdateCollectionItem
        /// read its current value.
        /// </summary>
        private string logicalLinkName;

        #endregion
        #region member
        /// <summary>
        /// Each collection instance creates its own invoker in the constructor.
        /// </summary>
        private STAInvoker m_STAInvoker;

        #endregion
        #endregion

        #region public methods

        #region member

        /// <summary>
        /// Constructor of the FaultreadServices class.
        /// </summary>
        /// <param name="logicalLinkName">The short name of the logical link.</param>
        /// <param name="parent">The configuration class.</param>
        /// <param name="deviceConfigurationAccess">The interface for the configuration access.</param>
        public PmECUDiagnostics2FaultreadServices(string logicalLinkName, PmECUDiagnostics2FaultreadServiceConfiguration parent, IDeviceConfigurationAccess deviceConfigurationAccess)
        {
            // The invoker is created first, because every explicit COM member dereferences it.
            this.m_STAInvoker = new STAInvoker();
            // This must be set before UpdateValues below, which fetches the service list through
            // DeviceConfigurationAccess.
            this.DeviceConfigurationAccess = deviceConfigurationAccess;
            // The parent is assigned before the first fill, so it is already in place for any item
            // the update passes to ChangesAfterUpdate.
            this.parentConfiguration = parent;
            // SortItems is set before the first fill so that the initial item set is sorted as
            // well.
            this.SortItems = true;
            // Building the collection here means a new instance already holds the services of
            // logicalLinkName.
            this.UpdateValues(logicalLinkName);
        }

        /// <summary>
        /// Returns the default item.
        /// </summary>
        public PmECUDiagnostics2FaultreadService DefaultItem 
        {
            get
            {
                // The validity check comes before any work and before the inner-call scope is
                // entered.
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // Null is returned whenever no default can be resolved.
                    PmECUDiagnostics2FaultreadService defaultFaultreadService = null;
                    // With no logical link name stored, the configuration is not queried at all.
                    if (this.logicalLinkName != null)
                    {
                        string defaultDiagService = this.DeviceConfigurationAccess.GetDefaultParametrizedService(this.logicalLinkName);
                        // An empty default service name yields null.
                        if (defaultDiagService.Length > 0)
                        {
                            try
                            {
                                // Any exception from the lookup is swallowed, so an unresolvable
                                // default name yields null instead of an error.
                                defaultFaultreadService = this.Item(defaultDiagService);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    return defaultFaultreadService;
                }
            }
        }

        #endregion

        #endregion
        #region protected methods

        #region member

        /// <summary>
        /// This method is called to apply all the changes after updating
        /// the selected item in the collection.
        /// </summary>
        /// <param name="currentInternalFaultReadService">The current Fault Read Service</param>
        protected override void ChangesAfterUpdate( PmECUDiagnostics2FaultreadService currentInternalFaultReadService )
        {
            // Select() on the item dereferences this configuration. An item that never passes
            // through here keeps a null reference.
            currentInternalFaultReadService.SetFaultreadServiceConfiguration(this.parentConfiguration);
        }

        /// <summary>
        /// This method is called when the value of a collection item is updated.
        /// </summary>
        /// <param name="source">Information source item used for updating</param>
        /// <param name="target">Target item that should be updated</param>
        protected override void UpdateCollectionItem( PmECUDiagnostics2FaultreadService source, PmECUDiagnostics2FaultreadService target )
        {
            // The existing target object is kept and only its values are overwritten. Its cached
            // child collections therefore survive and are refreshed through its UpdateValues. The
            // collection's current logicalLinkName is used, not the source's.
            target.UpdateValues(source.ShortName, source.LongName, source.UniqueName, source.Description, source.DisplayName, source.IsSelected, this.logicalLinkName);
        }

        #endregion
        #endregion
        #region private methods

        #region member
        /// <summary>
        /// Returns or sets the COM device configuration access interface to the diagnostic device.
        /// </summary>
        private IDeviceConfigurationAccess DeviceConfigurationAccess { get; set; }

        /// <summary>
        /// Updates the Read Services from the given logical link name.
        /// </summary>
        public void UpdateValues(string logicalLinkName)
        {
            // The name is stored before the refill, so UpdateCollectionItem already passes the new
            // link name to every item.
            this.logicalLinkName = logicalLinkName;
            this.UpdateValues(DeviceConfigurationAccess.GetFaultReadServices(logicalLinkName), true, null);
        } 
        #endregion
        #endregion
    }

    /// <summary>
    /// Specifies the fault read service.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2258BC0F-BEA9-4C9D-B8A8-AD8FD2E7EB5A")]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmECUDiagnostics2FaultreadService))]
    public class PmECUDiagnostics2FaultreadService : ANamedObject, IPmECUDiagnostics2FaultreadService
    {
        #region private elements

        #region member
        private readonly IDeviceConfigurationAccess deviceConfigurationAccess;
        private PmECUDiagnostics2Envreads envreads;
        private PmECUDiagnostics2FaultclearAlls faultclearAlls;
        private PmECUDiagnostics2FaultclearSingles faultclearSingles;
        private PmECUDiagnostics2FaultreadServiceConfiguration faultreadServiceConfiguration;
        private string logicalLinkName;
        private bool selected;
        private string uniqueName;
        private string displayName;
        #endregion
        #region member
        private STAInvoker m_STAInvoker;

        #endregion
        #endregion

        #region public methods
        #region member
        /// <summary>
        /// Constructor of the Fault Read Service class.
        /// </summary>
        /// <param name="shortName">The short name of the fault read service.</param>
        /// <param name="longName">The long name of the fault read service.</param>
        /// <param name="uniqueName">The unique name of the fault read service.</param>
        /// <param name="description">The description of the fault read service.</param>
        /// <param name="displayName">The display name of the fault read service.</param>
        /// <param name="selected">The selection state of the fault read service.</param>
        /// <param name="logicalLinkName">The short name of the logical link.</param>
        /// <param name="deviceConfigurationAccess">The interface for the configuration access.</param>
        public PmECUDiagnostics2FaultreadService(string shortName, string longName, string uniqueName, string description, string displayName, bool selected, string logicalLinkName, IDeviceConfigurationAccess deviceConfigurationAccess)
            : base(shortName, longName, description)
        {
            // Each service creates its own invoker, separate from the collection's.
            this.m_STAInvoker = new STAInvoker();
            this.deviceConfigurationAccess = deviceConfigurationAccess;
            // This repeats the base name assignment and also sets the unique name, selection and
            // link. No child collection exists yet, so none is refreshed here.
            this.UpdateValues(shortName, longName, uniqueName, description, displayName, selected, logicalLinkName);
            this.displayName = displayName;
        }
        #endregion

        #region property

        /// <summary>
        /// Returns the description of the service.
        /// </summary>
        string IPmECUDiagnostics2FaultreadService.Description 
        {
            // The explicit COM getters below follow the collection's pattern. The public member is
            // invoked in the else branch under an AutomationFlag scope.
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>( () => ((IPmECUDiagnostics2FaultreadService)this).Description );
                    return this.m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return this.Description; 
                }
            }
        }

        /// <summary>
        /// Returns the display name of the service.
        /// </summary>
        string IPmECUDiagnostics2FaultreadService.DisplayName 
        {
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>( () => ((IPmECUDiagnostics2FaultreadService)this).DisplayName );
                    return this.m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return this.DisplayName; 
                }
            }
        }

        /// <summary>
        /// Returns the environment read services.
        /// </summary>
        IPmECUDiagnostics2Envreads IPmECUDiagnostics2FaultreadService.EnvreadServices 
        {
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2Envreads> d = new STAInvoker.STACallWrapper<IPmECUDiagnostics2Envreads>( () => ((IPmECUDiagnostics2FaultreadService)this).EnvreadServices );
                    return this.m_STAInvoker.Call<IPmECUDiagnostics2Envreads>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return this.EnvreadServices; 
                }
            }
        }

        /// <summary>
        /// Returns the fault clear all services.
        /// </summary>
        IPmECUDiagnostics2FaultclearAlls IPmECUDiagnostics2FaultreadService.FaultclearAllServices 
        {
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearAlls> d = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearAlls>( () => ((IPmECUDiagnostics2FaultreadService)this).FaultclearAllServices );
                    return this.m_STAInvoker.Call<IPmECUDiagnostics2FaultclearAlls>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return this.FaultclearAllServices; 
                }
            }
        }

        /// <summary>
        /// Returns the fault clear single services.
        /// </summary>
        IPmECUDiagnostics2FaultclearSingles IPmECUDiagnostics2FaultreadService.FaultclearSingleServices 
        {
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearSingles> d = new STAInvoker.STACallWrapper<IPmECUDiagnostics2FaultclearSingles>( () => ((IPmECUDiagnostics2FaultreadService)this).FaultclearSingleServices );
                    return this.m_STAInvoker.Call<IPmECUDiagnostics2FaultclearSingles>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return this.FaultclearSingleServices; 
                }
            }
        }

        /// <summary>
        /// Returns the long name of the service.
        /// </summary>
        string IPmECUDiagnostics2FaultreadService.LongName 
        {
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>( () => ((IPmECUDiagnostics2FaultreadService)this).LongName );
                    return this.m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return this.LongName; 
                }
            }
        }

        /// <summary>
        /// Returns the short name of the service.
        /// </summary>
        string IPmECUDiagnostics2FaultreadService.ShortName 
        {
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>( () => ((IPmECUDiagnostics2FaultreadService)this).ShortName );
                    return this.m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return this.ShortName; 
                }
            }
        }

        /// <summary>
        /// Returns the unique name of the service.
        /// </summary>
        string IPmECUDiagnostics2FaultreadService.UniqueName 
        {
            get 
            {
                //COM implementation
                if (this.m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> d = new STAInvoker.STACallWrapper<string>( () => ((IPmECUDiagnostics2FaultreadService)this).UniqueName );
                    return this.m_STAInvoker.Call<string>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                        return this.UniqueName; 
                }
            }
        }


        /// <summary>
        /// Returns the description
        /// </summary>
        public string Description
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The value comes from the base object, which was last set through
                    // base.UpdateValues.
                    return base.Description;
                }
            }
        }

        /// <summary>
        /// Returns the display name of the service.
        /// </summary>
        public string DisplayName
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.displayName;
                }
            }
        }

        /// <summary>
        /// Returns all Environment read services belonging to this Fault Read Service.
        /// </summary>
        public PmECUDiagnostics2Envreads EnvreadServices
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    // The child collection is created lazily, from the logicalLinkName and
                    // uniqueName in effect at first access. Later UpdateValues calls refresh this
                    // same instance rather than replacing it, so references already handed out
                    // stay in use.
                    if (this.envreads == null)
                    {
                        this.envreads = new PmECUDiagnostics2Envreads(this.logicalLinkName, this.uniqueName, this.deviceConfigurationAccess);
                    }
                    return this.envreads;
                }
            }
        }

        /// <summary>
        /// Returns all fault clear all services belonging to this Fault Read Service.
        /// </summary>
        public PmECUDiagnostics2FaultclearAlls FaultclearAllServices
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (this.faultclearAlls == null)
                    {
                        // This follows the same lazy pattern as EnvreadServices. The instance is
                        // then kept for the object's lifetime.
                        this.faultclearAlls = new PmECUDiagnostics2FaultclearAlls(this.logicalLinkName, this.uniqueName, this.deviceConfigurationAccess);
                    }
                    return this.faultclearAlls;
                }
            }
        }

        /// <summary>
        /// Returns all fault clear single services belonging to this Fault Read Service.
        /// </summary>
        public PmECUDiagnostics2FaultclearSingles FaultclearSingleServices
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    if (this.faultclearSingles == null)
                    {
                        // This follows the same lazy pattern as EnvreadServices. The instance is
                        // then kept for the object's lifetime.
                        this.faultclearSingles = new PmECUDiagnostics2FaultclearSingles(this.logicalLinkName, this.uniqueName, this.deviceConfigurationAccess);
                    }
                    return this.faultclearSingles;
                }
            }
        }

        /// <summary>
        /// Returns whether this service is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.selected;
                }
            }
            // The setter skips the IsValid check and only changes the local flag. Select() is the
            // member that also informs the configuration.
            set
            {
                this.selected = value;
            }
        }

        /// <summary>
        /// Returns the long name of the service.
        /// </summary>
        public string LongName
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.LongName;
                }
            }
        }

        /// <summary>
        /// Returns the short name of the service.
        /// </summary>
        public string ShortName
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return base.ShortName;
                }
            }
        }

        /// <summary>
        /// Returns the unique name of the service.
        /// </summary>
        public override string UniqueIdentifier
        {
            // Unlike UniqueName, this has no IsValid check, so it stays readable after the object
            // has been invalidated.
            get
            {
                return this.uniqueName;
            }
        }

        /// <summary>
        /// Returns the unique name of the service.
        /// </summary>
        public string UniqueName
        {
            get
            {
                this.IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.uniqueName;
                }
            }
        }

        /// <summary>
        /// Sets the validity of this object.
        /// </summary>
        public override bool Valid
        {
            set
            {
                // The base flag is set first. The change then reaches only the child collections
                // that have already been created. Collections created later are not touched here.
                base.Valid = value;
                if (this.envreads != null)
                {
                    this.envreads.Valid = value;
                }
                if (this.faultclearAlls != null)
                {
                    this.faultclearAlls.Valid = value;
                }
                if (this.faultclearSingles != null)
                {
                    this.faultclearSingles.Valid = value;
                }
            }
        }
        #endregion
        #region method

        /// <summary>
        /// Sets this service as the selected one in the configuration.
        /// </summary>
        public void Select()
        {
            // SetFaultreadServiceConfiguration must have been called first, otherwise the
            // configuration call fails on a null reference.
            this.IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The configuration is updated before the local flag. If this call throws,
                // selected keeps its previous value. Flags on other services in the collection are
                // not cleared here.
                this.faultreadServiceConfiguration.SetSelectedFaultreadService(this.UniqueName);
                this.selected = true;
            }
        }

        /// <summary>
        /// Sets the Fault Read Service Configuration in this object.
        /// </summary>
        /// <param name="parent">The Fault Read Service Configuration of the ECU Diagnostics 2.0.</param>
        public void SetFaultreadServiceConfiguration(PmECUDiagnostics2FaultreadServiceConfiguration parent)
        {
            // This replaces any earlier configuration without further checks. A null value makes
            // later Select() calls fail.
            this.faultreadServiceConfiguration = parent;
        }

        /// <summary>
        /// Updates the Fault Read Service with all possible information.
        /// </summary>
        /// <param name="shortName">The short name of the Fault Read Service.</param>
        /// <param name="longName">The long name of the Fault Read Service.</param>
        /// <param name="uniqueName">The unique name of the Fault Read Service.</param>
        /// <param name="description">The description of the Fault Read Service.</param>
        /// <param name="displayName">The display name of the Fault Read Service.</param>
        /// <param name="selected">Is the Fault Read Service selected.</param>
        /// <param name="logicalLinkName">The short name of the logical link.</param>
        public void UpdateValues(string shortName, string longName, string uniqueName, string description, string displayName, bool selected, string logicalLinkName)
        {
            // The names are stored in the base object, which is where ShortName, LongName and
            // Description read them back.
            base.UpdateValues(shortName, longName, description);
            // uniqueName and logicalLinkName are assigned before the child refresh below, so
            // existing child collections are reloaded with the new values.
            this.uniqueName = uniqueName;
            this.displayName = displayName;
            this.selected = selected;
            this.logicalLinkName = logicalLinkName;
            // Only child collections that were already created are refreshed. A missing one is
            // built later from the values stored here.
            if (this.envreads != null)
            {
                this.envreads.UpdateValues(this.logicalLinkName, this.uniqueName);
            }
            if (this.faultclearAlls != null)
            {
                this.faultclearAlls.UpdateValues(this.logicalLinkName, this.uniqueName);
            }
            if (this.faultclearSingles != null)
            {
                this.faultclearSingles.UpdateValues(this.logicalLinkName, this.uniqueName);
            }
        }
        #endregion
        #endregion
    }
}
