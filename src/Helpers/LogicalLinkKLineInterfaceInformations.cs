using System.Collections.Generic;
using System.ComponentModel;
using torneTec.PlatformObjects.KLine;


namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    /// <summary>
    /// Implementation of <see cref="IKLineInterfaceInformations"/>
    /// based on information from the hardware configurator.
    /// Hardware configurator is provided by <see cref="LogicalLink"/>.
    /// </summary>
    public class LogicalLinkKLineInterfaceInformations : IKLineInterfaceInformations, torneTec.PlatformObjects.KLine.IKLinePlatform
    {


        private LogicalLinkConnectionInfo connectionInfo;
        /// <summary>
        /// Null until UpdateValues is called. The COMPortAndSerialNumber setter and SelectedChannel
        /// dereference it.
        /// </summary>
        string portAndSerialNumberCOM;
        int platformCookie;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="platformCookie"></param>
        public LogicalLinkKLineInterfaceInformations(int platformCookie)
        {
            this.platformCookie = platformCookie;
        }
        #region IKLinePlatform

        /// <summary>
        ///  List of available k line channels successfully created while starting ECU Diagnostics 2 extension. 
        /// </summary>
        KLineChannelIdentity[] IKLinePlatform.AvailableKLineChannels
        {
            get
            {
                List<string> techInterfaces;

                //get the active K-Line interfaces from the device adapter
                torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.COMDeviceAdapter.GetInstance(platformCookie).DeviceConfigurationAccess.GetAvailableKLineInterfaces(out techInterfaces);
                // "Automatic" is a selection mode, not a channel. List.Remove drops only its first
                // occurrence and must happen before the array is sized.
                techInterfaces.Remove("Automatic");
                KLineChannelIdentity[] channels = new KLineChannelIdentity[techInterfaces.Count];
                for (int i = 0; i < channels.Length; ++i)
                {
                    string interfaceString = techInterfaces[i];
                    channels[i] = GetKLineChannelIdentityFromInterfaceString(interfaceString);
                }
                return channels;
            }
        }

        /// <summary>
        /// Currently connected k line channel by hardware configuration. This property is not available for offline mode so
        /// only valid while online is true. 
        /// </summary>
        KLineChannelIdentity IKLinePlatform.ConnectedChannel
        {
            // ConnectionInfo must have been initialised, because a default struct leaves ComPort
            // null and StartsWith then throws.
            get { return GetKLineChannelIdentityFromInterfaceString(this.ConnectionInfo.ComPort); }
        }

        torneTec.PlatformManagement.Automation.ConnectionState IKLinePlatform.ConnectionState
        {
            get { return torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.COMDeviceAdapter.GetInstance(platformCookie).GetConnectionState(); }
        }

        /// <summary>
        /// Flag that indicates if platform is connected to hardware (interfaces may be unavailable).
        /// </summary>
        bool IKLinePlatform.IsPlatformConnectedToHardware
        {
            // False for a default or InitData-initialised ConnectionInfo.
            get { return this.ConnectionInfo.Valid; }
        }

        /// <summary>
        /// The current channel selection. Initially it is set to AutomaticChannelAssignment.
        /// After manual channel selection or automatic channel assignment it is typically set to (SetByChannel) by the IKLinePlatformManager. But 
        /// the IKLinePlatformManager will also next read operations on this property return the value that was written before.
        /// Only KLineChannelManagerChannelSelection: SetByChannel requires a defined channel. So this property will throw an 
        /// exception in all other cases. 
        /// </summary>
        KLineSelectedChannelIdentity IKLinePlatform.SelectedChannel
        {
            get
            {
                // An empty string and "Automatic" both mean automatic assignment; any other value
                // is parsed as an interface string.
                KLineSelectedChannelIdentity result;
                KLineSelectedChannelIdentity.InitData(out result);
                //check for ""
                if ((this.COMPortAndSerialNumber.Length == 0) || ( this.COMPortAndSerialNumber.Equals("Automatic")))
                {
                    result.AutomaticAssignment = true;
                }
                else
                {
                    result.Channel = GetKLineChannelIdentityFromInterfaceString(COMPortAndSerialNumber);
                }
                return result;
            }
            set
            {
                //set from KLine implementation
                if (value.AutomaticAssignment)
                {
                    // Uses the same "Automatic" value that the getter recognises and
                    // AvailableKLineChannels removes.
                    COMPortAndSerialNumber = "Automatic";
                }
                else
                {
                    // Here no interface name test is implemented
                    if (value.Channel.InterfaceSerialNumber.Length > 0)
                    {
                        // With a serial number, a "K-Line" interface name is composed. Otherwise
                        // the raw interface name, such as a COM port, is stored; the getter turns
                        // both back into a channel.
                        COMPortAndSerialNumber =
                            DiagDeviceExtension2Constants.GetInterfaceNameFromChannelAndSerialNumber
                            ("K-Line", value.Channel.ChannelIndex, value.Channel.InterfaceSerialNumber);
                    }
                    else
                    {
                        COMPortAndSerialNumber = value.Channel.InterfaceName;
                    }
                }
            }
        }
        #endregion

        #region Public methods
        public KLineChannelIdentity GetKLineChannelIdentityFromInterfaceString(string interfaceString)
        {
            KLineChannelIdentity channel;
            KLineChannelIdentity.InitData(out channel);
            // ChannelIndex is always 1 here, whatever the interface string contains.
            channel.ChannelIndex = 1;
            // Only strings starting with "K-Line" are treated as the vendor's interface with a
            // serial number; anything else is a system COM port named by the string itself.
            if (interfaceString.StartsWith("K-Line"))
            {
                channel.InterfaceName = "DCI-KLine1";
                channel.InterfaceSerialNumber = DiagDeviceExtension2Constants.GetSerialNumberFromInterfaceString(interfaceString);
                channel.VendorName = "torneTec";
            }
            else
            {
                channel.VendorName = "System COM Ports";
                channel.InterfaceName = interfaceString;
            }
            return channel;
        }

        /// <summary>
        /// Update instance of <see cref="LogicalLinkKLineInterfaceInformations"/>.
        /// </summary>
        /// <param name="portAndSerialNumber">Interface information.</param>
        public void UpdateValues(string  portAndSerialNumber)
        {
            // Assigns directly and accepts null, unlike the property setter.
            this.portAndSerialNumberCOM = portAndSerialNumber;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the port and the serial number as combined string.
        /// </summary>
        /// <value>
        /// The automation COM port and the serial number.
        /// </value>
        [Browsable(false)]
        public string COMPortAndSerialNumber
        {
            get { return this.portAndSerialNumberCOM; }
            set
            {
                // Throws while the field is still null, so UpdateValues must run first.
                if (!this.portAndSerialNumberCOM.Equals(value))
                {
                    this.portAndSerialNumberCOM = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the connection information.
        /// </summary>
        /// <value>
        /// The connection information.
        /// </value>
        public LogicalLinkConnectionInfo ConnectionInfo
        {
            get { return this.connectionInfo; }
            set { this.connectionInfo = value; }
        }
        #endregion
    }
}
