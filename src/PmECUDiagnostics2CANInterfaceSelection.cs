/*
 * Exposes a CAN interface selection to automation clients and backs its device properties with the
 * ICANInterfaceInformations object passed to the constructor. Each explicit
 * IPmCANInterfaceSelection member first asks the STA invoker whether a switch is required. If so,
 * it re-enters itself through a delegate. If not, it reads or writes the matching base property
 * inside an AutomationFlag scope. The overridden getDevicePropertyValue and setDevicePropertyValue
 * first run the access strategy's accessibility check and then map property-name prefixes onto
 * fields of the information object. The Valid flag is held by that same access strategy.
 */
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.CAN;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;
using torneTec.PlatformObjects.Common;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using IPmCANInterfaceSelection = torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// The CAN interface selection.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("082FCC28-B80A-4B4D-894A-B92B07BAAB01")]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(IPmCANInterfaceSelection))]
    public class PmECUDiagnostics2CANInterfaceSelection : PmCANInterfaceSelection, IPmCANInterfaceSelection, IDiagExtensionValidableObject
    {
        /// <summary>
        /// Created by the field initializer, which runs before the base constructor, so every
        /// explicit member can rely on it being present.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();


  #region IPmCANInterfaceSelection Members

        /// <summary>
        /// This is an explicit interface member, so only callers going through
        /// IPmCANInterfaceSelection reach this accessor; code using the class type reaches
        /// base.AutomaticAssignment directly.
        /// </summary>
        bool IPmCANInterfaceSelection.AutomaticAssignment
        {
            get
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    // CreateDelegate binds by method name, so this string must equal the explicit
                    // getter's metadata name (the interface's full name plus
                    // get_AutomaticAssignment); renaming the interface or its namespace makes it
                    // throw ArgumentException at run time. The delegate targets this same getter,
                    // so the call comes back here and runs the else branch.
                    STAInvoker.STACallWrapper<bool> backend = (STAInvoker.STACallWrapper<bool>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<bool>), this, "torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection.get_AutomaticAssignment");
                    return m_STAInvoker.Call(backend );
                }
                else
                {

                // The flag stays in scope only for the base call and is disposed on return or when
                // an exception leaves the block.
                using (new AutomationFlag(true))
                {
                    return base.AutomaticAssignment;
                }

                }

            }
            set
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    // Same re-entry as the getter, with value passed through Call as the
                    // delegate's single argument.
                    STAInvoker.STACallWrapperVoid<bool> backend = (STAInvoker.STACallWrapperVoid<bool>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapperVoid<bool>), this, "torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection.set_AutomaticAssignment");
                    m_STAInvoker.Call(backend , value);
                }
                else
                {

                using (new AutomationFlag(true))
                {

                    // A host can veto configuration by storing an array in the application domain
                    // under this key. Example: {false, a string} throws InvalidOperationException
                    // with that string; {false, null} or {true, anything} lets the assignment go
                    // ahead; a missing key or an array of any other length is ignored.
                    object[] configAllowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                    
                    if (configAllowed != null && (configAllowed.Length == 2) && (configAllowed[0] is bool) && ((bool)configAllowed[0]) == false)
                    {
                        string message = configAllowed[1] as string;
                        if (message != null)
                        {
                            throw new InvalidOperationException(message);
                        }
                    }

                    // Reached only when no veto message was found.
                    base.AutomaticAssignment = value;
                }

                }

            }
        }

        /// <summary>
        /// This getter and the ones below are read-only, so they have no veto check; otherwise they
        /// follow the same invoker-or-base pattern as AutomaticAssignment.
        /// </summary>
        IPmCANChannels IPmCANInterfaceSelection.AvailableChannels
        {
            get
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmCANChannels> backend = (STAInvoker.STACallWrapper<IPmCANChannels>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmCANChannels>), this, "torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection.get_AvailableChannels");
                    return m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return base.AvailableChannels;
                }

                }

            }
        }

        IPmCANInterfaceSearchAttributes IPmCANInterfaceSelection.InterfaceSearchAttributes
        {
            get
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmCANInterfaceSearchAttributes> backend = (STAInvoker.STACallWrapper<IPmCANInterfaceSearchAttributes>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmCANInterfaceSearchAttributes>), this, "torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection.get_InterfaceSearchAttributes");
                    return m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return base.InterfaceSearchAttributes;
                }

                }

            }
        }

        IPmCANSelectedChannel IPmCANInterfaceSelection.SelectedChannel
        {
            get
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmCANSelectedChannel> backend = (STAInvoker.STACallWrapper<IPmCANSelectedChannel>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmCANSelectedChannel>), this, "torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection.get_SelectedChannel");
                    return m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return base.SelectedChannel;
                }

                }

            }
        }

        IPmCANInterfaceVendors IPmCANInterfaceSelection.Vendors
        {
            get
            {
                if(m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmCANInterfaceVendors> backend = (STAInvoker.STACallWrapper<IPmCANInterfaceVendors>)  Delegate.CreateDelegate(typeof(STAInvoker.STACallWrapper<IPmCANInterfaceVendors>), this, "torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection.get_Vendors");
                    return m_STAInvoker.Call(backend );
                }
                else
                {

                using (new AutomationFlag(true))
                {
                    return base.Vendors;
                }

                }

            }
        }

        #endregion

        /// <summary>
        /// Created from this instance in the constructor; it holds the Valid flag and supplies the
        /// accessibility check that both property overrides start with.
        /// </summary>
        private readonly ObjectAccess.IAccessableStrategy accessStrategy;

        /// <summary>
        /// Shared state that the property overrides read from and write to; set once by the
        /// constructor.
        /// </summary>
        private readonly ICANInterfaceInformations canInterfaceInformations;

        /// <summary>
        /// Initializes a new instance of the <see cref="PmECUDiagnostics2CANInterfaceSelection"/> class.
        /// </summary>
        public PmECUDiagnostics2CANInterfaceSelection(DeviceExtensionBase platform, ICANInterfaceInformations canInterfaceInformations) 
            : base(platform)
        {
            this.canInterfaceInformations = canInterfaceInformations;

            // Runs after the base constructor and after the information object is stored, and the
            // factory receives this instance.
            accessStrategy = SimpleAccessabilityStrategyFactory.CreateAccessableStrategy(this);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        [System.ComponentModel.Browsable(false)]
        public bool Valid
        {
            get
            {
                // Valid is forwarded to the access strategy in both directions, so this object
                // keeps no validity state of its own.
                return accessStrategy.Valid;
            }
            set
            {
                accessStrategy.Valid = value;
            }
        }

        protected override bool getDevicePropertyValue(string propertyName, out object propertyValue)
        {
          // Runs for every property name before any name is examined.
          accessStrategy.CheckAccessability();

          using (new DiagDeviceExtensionInnerCall())
          {
              // Names are matched by prefix, and none of these prefixes is a prefix of another, so
              // at most one branch applies. The automatic flag is reported as an int (1 or 0), not
              // as a bool, and the offline flag below uses the same mapping.
              if (propertyName.StartsWith("CANInterface_AutomaticAssignment"))
              {
                  if (canInterfaceInformations.Automatic)
                  {
                      propertyValue = 1;
                  }
                  else
                  {
                      propertyValue = 0;
                  }

                  return true;
              }

              if (propertyName.StartsWith("CANInterface_OfflineConfiguration"))
              {
                  propertyValue = canInterfaceInformations.OfflineConfiguration == true ? 1 : 0;
                  return true;
              }

              if (propertyName.StartsWith("CANInterface_VendorName"))
              {
                  // A name ending in __ForConnect reads the Connected value instead of the
                  // configured one. Example: CANInterface_VendorName__ForConnect returns
                  // ConnectedVendorName, while CANInterface_VendorName returns CANVendorName; the
                  // channel, interface name and serial number branches work the same way.
                  if (propertyName.EndsWith("__ForConnect"))
                  {
                      propertyValue = canInterfaceInformations.ConnectedVendorName;
                  }
                  else
                  {
                      propertyValue = canInterfaceInformations.CANVendorName;
                  }

                  return true;
              }

              if (propertyName.StartsWith("CANInterface_ChannelIdentifier"))
              {
                  if (propertyName.EndsWith("__ForConnect"))
                  {
                      propertyValue = canInterfaceInformations.ConnectedCANChannel;
                  }
                  else
                  {
                      propertyValue = canInterfaceInformations.CANChannel;
                  }

                  return true;
              }

              if (propertyName.StartsWith("CANInterface_InterfaceName"))
              {
                  if (propertyName.EndsWith("__ForConnect"))
                  {
                      propertyValue = canInterfaceInformations.ConnectedCANInterfaceName;
                  }
                  else
                  {
                      propertyValue = canInterfaceInformations.CANInterfaceName;
                  }

                  return true;
              }

              if (propertyName.StartsWith("CANInterface_InterfaceSerialNumber"))
              {
                  if (propertyName.EndsWith("__ForConnect"))
                  {
                      propertyValue = canInterfaceInformations.ConnectedCANInterfaceSerialNumber;
                  }
                  else
                  {
                      propertyValue = canInterfaceInformations.SerialNumber;
                  }

                  return true;
              }

              if (propertyName.StartsWith("CANInterface_SearchAttributes_IpAddresses"))
              {
                  // IP address search attributes are rejected with NotSupportedException, and the
                  // setter rejects them the same way.
                  throw new NotSupportedException(DiagDeviceExtension2Resources.EXCEPTION_BAM_NOT_SUPPORTED);

              }

              // Unknown names return false; the placeholder object is there only because the out
              // parameter must be assigned.
              propertyValue = new object();
              return false;
          }
        }

        protected override bool setDevicePropertyValue(string propertyName, object propertyValue)
        {
          // The setter makes the same check as the getter, before any write.
          accessStrategy.CheckAccessability();

          using (new DiagDeviceExtensionInnerCall())
          {

            // There is no early return, but the prefixes do not overlap, so at most one branch
            // writes.
            if (propertyName.StartsWith("CANInterface_AutomaticAssignment"))
            {
                // propertyValue must be a boxed int, and any value above zero means true: 1 or 5
                // give true, while 0 or -1 give false. A boxed bool throws InvalidCastException.
                canInterfaceInformations.Automatic = (int) propertyValue > 0;
            }

            if (propertyName.StartsWith("CANInterface_OfflineConfiguration"))
            {
                canInterfaceInformations.OfflineConfiguration = (int)propertyValue > 0;
            }
            
              if (propertyName.StartsWith("CANInterface_VendorName"))
              {
                  // The setter ignores the __ForConnect suffix, so
                  // CANInterface_VendorName__ForConnect also writes CANVendorName and never a
                  // Connected value.
                  canInterfaceInformations.CANVendorName = propertyValue.ToString();
              }

              if (propertyName.StartsWith("CANInterface_ChannelIdentifier"))
              {
                  // A null or empty channel is stored as "0". propertyValue must be a string here,
                  // because the cast throws for any other type.
                  canInterfaceInformations.CANChannel = string.IsNullOrEmpty((string)propertyValue) ? "0" : (string)propertyValue;
              }

              if (propertyName.StartsWith("CANInterface_InterfaceName"))
              {
                  canInterfaceInformations.CANInterfaceName = propertyValue.ToString();
              }

              if (propertyName.StartsWith("CANInterface_InterfaceSerialNumber"))
              {
                  canInterfaceInformations.SerialNumber = propertyValue.ToString();
              }

              if (propertyName.StartsWith("CANInterface_SearchAttributes_IpAddresses"))
              {
                  throw new NotSupportedException(DiagDeviceExtension2Resources.EXCEPTION_BAM_NOT_SUPPORTED);

              }

            // Returns true for every name that gets this far, including names that no branch
            // matched.
            return true;
          }
        }
    }
}
