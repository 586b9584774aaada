/*
 * Holds the CAN interface settings of one logical link and keeps the values that depend on each
 * other in step: the combined channel-and-serial string, the automatic and offline flags, the
 * vendor and interface names, and the numeric interface type. UpdateValues loads a full set of
 * stored values and resolves the names through the device adapter picked by the platform cookie.
 * The property setters then change single values for an editor, and each does nothing when the
 * value is unchanged. The combined string also marks the mode, holding "Automatic", "Offline" or
 * "Virtual" in place of an interface string. The string fields start out null, so UpdateValues
 * must run before the string setters or SerialNumber are used, because their Equals and Length
 * calls would otherwise throw.
 */
using System;
using torneTec.PlatformObjects.ECUDiagnostics2;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.Common.InterfaceDefinitions.Diagnostics;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    /// <summary>
    /// Implements the interface <see cref="ICANInterfaceInformations"/>.
    /// </summary>
    public class LogicalLinkCANInterfaceInformations : ICANInterfaceInformations
    {
        /// <summary>
        /// Value of AUTOMATIC.
        /// </summary>
        bool automatic;

        /// <summary>
        /// Value of CANCHANNELANDSERIALNUMBER.
        /// </summary>
        string channelAndSerialNumberCAN;

        /// <summary>
        /// Value of CANCHANNEL.
        /// </summary>
        uint channelIndexCAN;

        /// <summary>
        /// Value of the CAN interface name.
        /// </summary>
        string interfaceNameCANInterfaceSelection;

        /// <summary>
        /// Value of the CAN interface type.
        /// </summary>
        uint interfaceTypeCAN;

        /// <summary>
        /// Value of OFFLINECONFIGURATION.
        /// </summary>
        bool offlineConfiguration;

        /// <summary>
        /// Value of OFFLINEUSERID.
        /// </summary>
        string offlineUserID;

        /// <summary>
        /// Value of the vendor name for the CAN interface.
        /// </summary>
        string vendorNameCANInterfaceSelection;

        /// <summary>
        /// Cookie of the current platform.
        /// </summary>
        int platformCookie;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicalLinkCANInterfaceInformations"/> class.
        /// </summary>
        public LogicalLinkCANInterfaceInformations(int platformCookie)
        {
            // The cookie selects the COMDeviceAdapter instance that handles every name and type
            // lookup in this class.
            this.platformCookie = platformCookie;
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/>.
        /// </summary>
        public bool Automatic
        {
            get
            {
                return this.automatic;
            }

            set
            {
                // Only a real change rewrites the combined string, so setting the same value again
                // keeps a serial string that is already stored.
                if (this.automatic != value)
                {
                    this.automatic = value;
                    // Turning automatic on overwrites the combined string. Turning it off falls
                    // back to "Offline" when the link is offline and clears the string otherwise,
                    // so an earlier serial string is not restored.
                    if (value)
                    {
                        this.channelAndSerialNumberCAN = "Automatic";
                    }
                    else if (this.offlineConfiguration)
                    {
                        this.channelAndSerialNumberCAN = "Offline";
                    }
                    else
                    {
                        this.channelAndSerialNumberCAN = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public uint CANChannel
        {
            set
            {
                if (this.channelIndexCAN != value)
                {
                    if (this.SerialNumber.Length > 0)
                    {
                        this.SerialNumber = this.SerialNumber;
                    }

                    this.channelIndexCAN = value;
                }
            }

            get
            {
                return this.channelIndexCAN;
            }
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public string CANChannelAndSerialNumber
        {
            get
            {
                return this.channelAndSerialNumberCAN;
            }

            set
            {
                if (!this.channelAndSerialNumberCAN.Equals(value))
                {
                    this.channelAndSerialNumberCAN = value;
                }
            }
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public string CANInterfaceName
        {
            get
            {
                return this.interfaceNameCANInterfaceSelection;
            }

            set
            {
                if (!this.interfaceNameCANInterfaceSelection.Equals(value))
                {
                    // The new name is stored before the lookup, so the type resolution below
                    // already uses it.
                    this.interfaceNameCANInterfaceSelection = value;

                    // Get the interface type.
                    uint interfaceType;
                    string currentInterfaceName = string.Empty;
                    // An empty interface name means only the vendor is known, so the type is found
                    // by probing upward from 1 and asking the vendor name of each type number
                    // until it matches the selected vendor. Example: if type 3 reports that
                    // vendor, types 1, 2 and 3 are queried and interfaceType ends as 3. The loop
                    // only ends if some type reports the selected vendor name.
                    if (value.Length == 0)
                    {
                        interfaceType = 0;
                        // Get the index of the selected CAN interface type.
                        while (!(currentInterfaceName.Equals(this.vendorNameCANInterfaceSelection)))
                        {
                            ++interfaceType;
                            currentInterfaceName = COMDeviceAdapter.GetInstance(this.platformCookie).DeviceConfigurationAccess.GetCANVendorName(interfaceType);
                        }
                    }
                    else
                    {
                        // With both names known, the adapter maps the vendor and interface pair
                        // directly to a type number.
                        interfaceType =
                            COMDeviceAdapter.GetInstance(this.platformCookie).DeviceConfigurationAccess.GetCANInterfaceType(this.vendorNameCANInterfaceSelection,
                                                                                                                            this.interfaceNameCANInterfaceSelection);
                    }

                    // Assigning through the property keeps the same unchanged-value check that a
                    // direct set of CANInterfaceType would get.
                    this.CANInterfaceType = interfaceType;

                    // Special case needed for the virtual CAN interface.
                    if (value.Equals("Virtual"))
                    {
                        // For the virtual interface, the combined string holds the word itself,
                        // which the SerialNumber getter treats as having no serial number.
                        this.CANChannelAndSerialNumber = value;
                    }
                }
            }
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public uint CANInterfaceType
        {
            get
            {
                return this.interfaceTypeCAN;
            }

            set
            {
                if (this.interfaceTypeCAN != value)
                {
                    this.interfaceTypeCAN = value;
                }
            }
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public string CANOfflineUserId
        {
            get
            {
                return this.offlineUserID;
            }

            set
            {
                // Only the user ID changes here; the automatic flag that UpdateValues derives from
                // an empty offline ID is not recalculated.
                if (!this.offlineUserID.Equals(value))
                {
                    this.offlineUserID = value;
                }
            }
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public string CANVendorName
        {
            get
            {
                return this.vendorNameCANInterfaceSelection;
            }

            set
            {
                if (!this.vendorNameCANInterfaceSelection.Equals(value))
                {
                    // Changing the vendor resolves the type again using the interface name
                    // currently stored, so the vendor and interface name together must form a pair
                    // the adapter knows.
                    this.vendorNameCANInterfaceSelection = value;

                    // Get the interface type.
                    uint interfaceType =
                        COMDeviceAdapter.GetInstance(this.platformCookie).DeviceConfigurationAccess.GetCANInterfaceType(this.vendorNameCANInterfaceSelection,
                                                                                                                        this.interfaceNameCANInterfaceSelection);
                    this.CANInterfaceType = interfaceType;
                }
            }
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public bool OfflineConfiguration
        {
            get
            {
                return this.offlineConfiguration;
            }

            set
            {
                if (this.offlineConfiguration != value)
                {
                    this.offlineConfiguration = value;
                    // As with Automatic, a change rewrites the combined string: "Offline" when
                    // turned on and empty when turned off, so any earlier serial string is lost.
                    // The automatic flag is left unchanged.
                    if (value)
                    {
                        this.channelAndSerialNumberCAN = "Offline";
                    }
                    else
                    {
                        this.channelAndSerialNumberCAN = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                // No serial exists in automatic, offline or virtual mode, or when the string is
                // empty; otherwise the serial is parsed out of the combined interface string.
                if (this.Automatic || this.OfflineConfiguration
                                   || this.channelAndSerialNumberCAN.Equals("Virtual")
                                   || this.channelAndSerialNumberCAN.Length == 0)
                {
                    return string.Empty;
                }

                return DiagDeviceExtension2Constants.GetSerialNumberFromInterfaceString(this.channelAndSerialNumberCAN);
            }

            set
            {
                if (!this.SerialNumber.Equals(value))
                {
                    // An empty value is ignored rather than clearing the string. A non-empty value
                    // rebuilds the combined string from the "CAN" prefix, the current CANChannel
                    // and the new serial, so the channel must already hold the intended value.
                    if (value.Length > 0)
                    {
                        this.CANChannelAndSerialNumber = DiagDeviceExtension2Constants.GetInterfaceNameFromChannelAndSerialNumber("CAN", (int)this.CANChannel, value);
                    }
                }
            }
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public bool InterfaceSupportsUserId()
        {
            // The adapter is asked with the stored numeric type, so the answer follows the type
            // set by the last name change or by UpdateValues.
            return
                COMDeviceAdapter.GetInstance(this.platformCookie).DeviceConfigurationAccess.CANInterfaceSupportsUserId(this.interfaceTypeCAN);
        }

        /// <summary>
        /// See <see cref="ICANInterfaceInformations"/.
        /// </summary>
        public void UpdateValues(string canInterface, string canOfflineUserId, uint canChannel, uint canInterfaceType)
        {
            // The fields are written directly, which skips the setters' change checks and side
            // effects; this is also the call that gives the string fields their first values, and
            // the vendor and interface names are looked up last from the final type number.
            this.channelAndSerialNumberCAN = canInterface;
            this.offlineUserID = canOfflineUserId;
            this.channelIndexCAN = canChannel;
            this.interfaceTypeCAN = canInterfaceType;

            // The comparison ignores case, so a stored "OFFLINE" or "offline" both switch on
            // offline mode.
            this.offlineConfiguration = this.channelAndSerialNumberCAN.ToLowerInvariant().Equals("Offline".ToLowerInvariant());

            // Check if automatic configurations is required.
            this.automatic = this.channelAndSerialNumberCAN.ToLowerInvariant().Equals("Automatic".ToLowerInvariant()) 
                             || this.interfaceTypeCAN == 0 
                             || (this.offlineConfiguration 
                                 && this.offlineUserID.Length == 0);

            // Automatic mode is chosen when the string says so, when the interface type is 0, or
            // when offline mode has no user ID, and the string is then reset to "Automatic".
            // Example: canInterface "Offline" with an empty canOfflineUserId sets both flags, and
            // the string becomes "Automatic" while offlineConfiguration stays true.
            if (this.automatic)
            {
                this.channelAndSerialNumberCAN = "Automatic";
            }

            // Get vendor name.
            this.vendorNameCANInterfaceSelection =
                COMDeviceAdapter.GetInstance(this.platformCookie).DeviceConfigurationAccess.GetCANVendorName(this.interfaceTypeCAN);

            // Get interface name.
            this.interfaceNameCANInterfaceSelection =
                COMDeviceAdapter.GetInstance(this.platformCookie).DeviceConfigurationAccess.GetCANInterfaceName(this.interfaceTypeCAN);
        }
    }
}
