/*
 * Builds the physical-connection and protocol choices that the diagnostics settings offer, links
 * each protocol to the connections it may use and to a default connection, and turns enum values
 * into display names and images. GetAllowedValues pairs the allowed lists with GetDisplayName to
 * make a dictionary from each numeric enum value to its display name. Ethernet is offered only
 * while a newly created CmnDSConfigurationAdapter reports a nonzero ShowEthernetInterfaces. That
 * setting is read again on every call, so a change to it shows up in the next list.
 */
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.PropertyGrid;
using torneTec.PlatformManagement.Automation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    /// <summary>
    /// Provides methods to extend the enum values of the ECUDiagnostics class.
    /// </summary>
    public static class ECUDiagnostics2EnumExtender
    {
        /// <summary>
        /// Gets all allowed physical connections.
        /// </summary>
        /// <returns>physical connections</returns>
        public static List<ECUDiagnosticsPhysicalConnection> GetAllowedPhysicalConnections()
        {
            // The list is built in a fixed order: CAN, then Ethernet if it is enabled, then
            // K_Line, then NotSet. Callers that enumerate the list see the choices in this order.
            List<ECUDiagnosticsPhysicalConnection> retValue = new List<ECUDiagnosticsPhysicalConnection>
                {
                    ECUDiagnosticsPhysicalConnection.CAN
                };

            // A new adapter is created on each call, so the current setting is read each time. Any
            // nonzero value counts as enabled.
            if ((new CmnDSConfigurationAdapter()).ShowEthernetInterfaces != 0)
            {
                retValue.Add(ECUDiagnosticsPhysicalConnection.Ethernet);
            }

            retValue.Add(ECUDiagnosticsPhysicalConnection.K_Line);
            // NotSet is always appended last, so "no connection" stays selectable.
            retValue.Add(ECUDiagnosticsPhysicalConnection.NotSet);

            return retValue;
        }

        /// <summary>
        /// Gets all allowed protocols.
        /// </summary>
        /// <returns>protocols.</returns>
        public static List<ECUDiagnosticsProtocol> GetAllowedProtocols()
        {
            return new List<ECUDiagnosticsProtocol>
                {
                    ECUDiagnosticsProtocol.UDSonCAN,
                    ECUDiagnosticsProtocol.KWP2000S,
                    ECUDiagnosticsProtocol.UDSonLIN,
                    ECUDiagnosticsProtocol.KWP2KOnCAN,
                    ECUDiagnosticsProtocol.LocalFlash
                };
        }

        /// <summary>
        /// Gets all allowed values as Dictionary.
        /// </summary>
        /// <param name="enumType">Enum type.</param>
        /// <returns>Dictionary with allowed values.</returns>
        public static Dictionary<int, string> GetAllowedValues(Type enumType)
        {
            Dictionary<int, string> retValue = new Dictionary<int, string>();
            // Enum types other than the two handled here give an empty dictionary and no error.
            // Dictionary.Add throws if an allowed list contains the same value twice.
            if (enumType.Equals(typeof(ECUDiagnosticsPhysicalConnection)))
            {
                foreach (ECUDiagnosticsPhysicalConnection physicalConnection in GetAllowedPhysicalConnections())
                {
                    // The key is the enum's underlying integer value. For example, CAN maps to
                    // (int)CAN and its localized display name.
                    retValue.Add((int)physicalConnection, GetDisplayName(physicalConnection));
                }
            }
            else if (enumType.Equals(typeof(ECUDiagnosticsProtocol)))
            {
                foreach (ECUDiagnosticsProtocol protocol in GetAllowedProtocols())
                {
                    retValue.Add((int)protocol, GetDisplayName(protocol));
                }
            }

            return retValue;
        }

        /// <summary>
        /// Gets the available physical connections for value.
        /// </summary>
        /// <param name="value">Protocol type.</param>
        /// <returns>protocol</returns>
        public static List<ECUDiagnosticsPhysicalConnection> GetAvailablePhysicalConnections(ECUDiagnosticsProtocol value)
        {
            List<ECUDiagnosticsPhysicalConnection> retValue = new List<ECUDiagnosticsPhysicalConnection>();

            // Example: UDSonCAN with Ethernet enabled gives Ethernet, CAN, NotSet. KWP2000S gives
            // K_Line, NotSet. Any protocol not listed, such as NotSet, falls through and gives
            // only NotSet.
            switch (value)
            {
                case ECUDiagnosticsProtocol.UDSonCAN:
                    if ((new CmnDSConfigurationAdapter()).ShowEthernetInterfaces != 0)
                    {
                        retValue.Add(ECUDiagnosticsPhysicalConnection.Ethernet);
                    }

                    retValue.Add(ECUDiagnosticsPhysicalConnection.CAN);
                    break;
                case ECUDiagnosticsProtocol.UDSonLIN:
                case ECUDiagnosticsProtocol.LocalFlash:
                case ECUDiagnosticsProtocol.KWP2KOnCAN:
                    retValue.Add(ECUDiagnosticsPhysicalConnection.CAN);
                    break;
                case ECUDiagnosticsProtocol.KWP2000S:
                    retValue.Add(ECUDiagnosticsPhysicalConnection.K_Line);
                    break;
            }

            retValue.Add(ECUDiagnosticsPhysicalConnection.NotSet);
            return retValue;
        }

        /// <summary>
        /// Gets the default physical connection.
        /// </summary>
        /// <param name="value">Protocol type</param>
        /// <returns>Default physical connection of the protocol.</returns>
        public static ECUDiagnosticsPhysicalConnection GetDefaultPhysicalConnection(this ECUDiagnosticsProtocol value)
        {
            // This agrees with the first non-NotSet entry of GetAvailablePhysicalConnections,
            // except for UDSonCAN. Its default is CAN even when Ethernet is listed first.
            switch (value)
            {
                case ECUDiagnosticsProtocol.KWP2000S:
                    return ECUDiagnosticsPhysicalConnection.K_Line;
                case ECUDiagnosticsProtocol.UDSonCAN:
                case ECUDiagnosticsProtocol.KWP2KOnCAN:
                case ECUDiagnosticsProtocol.UDSonLIN:
                case ECUDiagnosticsProtocol.LocalFlash:
                    return ECUDiagnosticsPhysicalConnection.CAN;
                case ECUDiagnosticsProtocol.NotSet:
                default:
                    return ECUDiagnosticsPhysicalConnection.NotSet;
            }
        }

        ///<summary>Gets the localized display name for the given enum value.</summary>
        ///<returns>Localized enum name, or name from runtime if no localized enum name was defined.</returns>
        public static string GetDisplayName(this Enum value)
        {
            // ToString gives the member name for a defined value. For an undefined number such as
            // 42, it gives "42".
            string enumName = value.ToString();

            // When no field has that name, for example with an undefined value or a combined flags
            // string, fieldInfo is null. The ToString text is then returned unchanged.
            FieldInfo fieldInfo = value.GetType().GetField(enumName);
            if (fieldInfo != null)
            {
                object[] attributes = fieldInfo.GetCustomAttributes(true);
                // Every attribute is checked. If several LocalizableEnumDescription attributes are
                // present, the last one found wins.
                foreach (object attribute in attributes)
                {
                    LocalizableEnumDescription localizedEnumName = attribute as LocalizableEnumDescription;

                    // The "as" cast gives null for attributes of other types, so only
                    // LocalizableEnumDescription entries replace the name.
                    if (localizedEnumName != null)
                    {
                        enumName = localizedEnumName.DisplayName;
                    }
                }
            }

            return enumName;
        }

        /// <summary>
        /// Gets the image for value.
        /// </summary>
        /// <param name="value">The value to get the image for.</param>
        /// <returns>If available, an image else null.</returns>
        public static Image GetImage(this ECUDiagnosticsLogicalLinkType value)
        {
            // Each of the four logical link types maps to a resource image. Any other value
            // returns null, so callers must allow for a missing image.
            switch (value)
            {
                case ECUDiagnosticsLogicalLinkType.ProtocolLogicalLink:
                    return DiagDeviceExtension2Resources.ECUProtocol;

                case ECUDiagnosticsLogicalLinkType.FunctionalGroupLogicalLink:
                    return DiagDeviceExtension2Resources.ECUFunctionalGroup;

                case ECUDiagnosticsLogicalLinkType.EcuVariantLogicalLink:
                    return DiagDeviceExtension2Resources.ECUVariant;

                case ECUDiagnosticsLogicalLinkType.EcuBaseVariantLogicalLink:
                    return DiagDeviceExtension2Resources.ECUBaseVariant;

                default:
                    return null;
            }
        }
    }
}
