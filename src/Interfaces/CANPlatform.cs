/*
 * Exposes the CAN interface settings of a logical link and the state of the hardware connection.
 * Each setter writes its value into LogicalLinkData.CanInterface, stores the same value as the
 * matching tracker's NewValue, then calls FireDirty. UpdateLogicalLinkFlagTracker copies the
 * current values into each tracker's OldValue. The Connected* properties read the hardware object
 * from a delegate on every access and return empty strings while that connection is inactive.
 */
using System;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Interfaces
{
    public class CANPlatform : InterfacePlatform, ICANInterfaceInformations
    {
        /// <summary>
        /// Invoked on every read through ConnectionInfo, so each read gets whatever hardware object
        /// the delegate supplies at that moment rather than one cached at construction.
        /// </summary>
        private readonly Func<IHardwareInterface> getConnectionInfo;

        public CANPlatform(
            IDeviceStateAccess deviceStateAccess,
            IDeviceConfigurationAccess deviceConfigurationAccess,
            Func<IHardwareInterface> getConnectionInfo,
            COMDeviceAccess.FlagTracker.LogicalLinkFlagTracker logicalLinkFlagTracker,
            Func<ILogicalLinkData> getLogicalLinkData,
            Action fireDirty)
            : base(deviceStateAccess, deviceConfigurationAccess, logicalLinkFlagTracker, getLogicalLinkData, fireDirty)
        {
            // No null check is made here, so a null delegate only fails on the first read of a
            // Connected* property or IsPlatformConnectedToHardware.
            this.getConnectionInfo = getConnectionInfo;
        }

        public bool Automatic
        {
            get
            {
                return LogicalLinkData.CanInterface.AutomaticSelection;
            }

            set
            {
                LogicalLinkData.CanInterface.AutomaticSelection = value;
                // The tracker's NewValue pairs with the OldValue written by
                // UpdateLogicalLinkFlagTracker, so the tracker holds both the baseline and the
                // edited value.
                logicalLinkFlagTracker.CanAutomaticTracker.NewValue = value;
                // FireDirty runs only after both the stored value and the tracker are updated, so
                // handlers see the two in agreement; the other setters keep the same order.
                this.FireDirty();
            }
        }

        public string CANChannel
        {
            get
            {
                return LogicalLinkData.CanInterface.Channel;
            }

            set
            {
                LogicalLinkData.CanInterface.Channel = value;
                logicalLinkFlagTracker.CanChannelTracker.NewValue = value;
                this.FireDirty();
            }
        }

        public string CANInterfaceName
        {
            get
            {
                return LogicalLinkData.CanInterface.Name;
            }

            set
            {
                LogicalLinkData.CanInterface.Name = value;
                logicalLinkFlagTracker.CanInterfaceNameTracker.NewValue = value;
                this.FireDirty();
            }
        }

        public string CANVendorName
        {
            get
            {
                return LogicalLinkData.CanInterface.Vendor;
            }

            set
            {
                LogicalLinkData.CanInterface.Vendor = value;
                logicalLinkFlagTracker.CanVendorNameTracker.NewValue = value;
                this.FireDirty();
            }
        }

        private IHardwareInterface ConnectionInfo
        {
            get
            {
                // Each Connected* getter reads this twice, once for Active and once for the field,
                // so the delegate is called twice per read.
                return getConnectionInfo.Invoke();
            }
        }

        public string ConnectedCANChannel
        {
            get
            {
                // While the connection is inactive the getter returns an empty string instead of
                // reading Channel, so callers never see details of an inactive interface.
                if (!ConnectionInfo.Active)
                {
                    return string.Empty;
                }

                return ConnectionInfo.Channel;
            }
        }

        /// <summary>
        /// Browsable(false) hides this property from property grids, while the other Connected*
        /// properties stay visible.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ConnectedCANInterfaceName
        {
            get
            {
                if (!ConnectionInfo.Active)
                {
                    return string.Empty;
                }

                return ConnectionInfo.Name;
            }
        }

        public string ConnectedCANInterfaceSerialNumber
        {
            get
            {
                if (!ConnectionInfo.Active)
                {
                    return string.Empty;
                }

                return ConnectionInfo.SerialNumber;
            }
        }

        public string ConnectedVendorName
        {
            get
            {
                if (!ConnectionInfo.Active)
                {
                    return string.Empty;
                }

                return ConnectionInfo.Vendor;
            }
        }

        public bool OfflineConfiguration
        {
            get
            {
                return LogicalLinkData.CanInterface.OfflineConfiguration;
            }

            set
            {
                LogicalLinkData.CanInterface.OfflineConfiguration = value;
                logicalLinkFlagTracker.CanOfflineConfigurationTracker.NewValue = value;
                this.FireDirty();
            }
        }

        public string SerialNumber
        {
            get
            {
                return LogicalLinkData.CanInterface.SerialNumber;
            }

            set
            {
                LogicalLinkData.CanInterface.SerialNumber = value;
                logicalLinkFlagTracker.CanSerialNumberTracker.NewValue = value;
                this.FireDirty();
            }
        }

        public override bool IsPlatformConnectedToHardware
        {
            // Reports live hardware state from the delegate, not the stored OfflineConfiguration
            // or Automatic flags.
            get { return ConnectionInfo.Active; }
        }

        /// <summary>
        /// Reads the current values through the public getters and writes only OldValue; NewValue
        /// is left as the setters last set it.
        /// </summary>
        public override void UpdateLogicalLinkFlagTracker()
        {
            logicalLinkFlagTracker.CanAutomaticTracker.OldValue = this.Automatic;
            logicalLinkFlagTracker.CanChannelTracker.OldValue = this.CANChannel;
            logicalLinkFlagTracker.CanInterfaceNameTracker.OldValue = this.CANInterfaceName;
            logicalLinkFlagTracker.CanVendorNameTracker.OldValue = this.CANVendorName;
            logicalLinkFlagTracker.CanOfflineConfigurationTracker.OldValue = this.OfflineConfiguration;
            logicalLinkFlagTracker.CanSerialNumberTracker.OldValue = this.SerialNumber;
        }
    }
}
