/*
 * Turns an "opc.eth" URL into the settings for an Ethernet message channel that carries UADP
 * Pub/Sub messages. GetMessageChannelConstructorArguments calls ResolveUrlString. That method
 * strips an optional one-digit priority suffix and parses the rest as a URI. It reads the
 * EtherType from the user info, resolves the host to a MAC address through ResolveHost, and reads
 * the VLAN ID from the port. Each parsing step reports a problem as a failed ValueResult, and the
 * first failure is passed back up unchanged. The channel type is named by a string that points
 * into the separately loaded BriviNex.Pcap assembly.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Reflection;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Security;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
// ReSharper disable ExplicitCallerInfoArgument

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// Ethernet UADP transport.
    /// </summary>
    [DisplayName("Ethernet UADP Transport")]
    internal class EthernetUadpTransport : UadpTransport
    {
        /// <summary>
        /// Used as the EtherType whenever the URL has no user info part.
        /// </summary>
        private const int EthertypePubSubDefault = 0xB62C;
        private const char PriorityCodePointSuffix = '.';
        /// <summary>
        /// Upper bound for the priority digit that follows the suffix separator; the digits 8 and 9
        /// parse but are then rejected.
        /// </summary>
        private const byte PcpMaximum = 7;
        /// <summary>
        /// Upper bound for the URL port, which is taken as the VLAN ID; the cast to short in
        /// ResolveUrlString relies on this limit to stay in range.
        /// </summary>
        private const int VidMaximum = 4095;
        private const string EthernetUrlScheme = "opc.eth";
        /// <summary>
        /// Host name accepted in place of a MAC address, compared ignoring case, and resolved to
        /// the Ethernet broadcast address.
        /// </summary>
        private const string EthernetBroadcast = "eth-broadcast";

        /// <summary>
        /// Constructor.
        /// </summary>
        public EthernetUadpTransport([NotNull] ITiming timing,
            [NotNull] ISecurityMethodsProvider securityMethodsProvider, [NotNull]
            ISecurityKeyProviderControl securityKeyProviderControl, [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection) :
            base(timing: Check.PassThroughNonNull(timing, nameof(timing)),
                securityMethodsProvider: Check.PassThroughNonNull(securityMethodsProvider, nameof(securityMethodsProvider)),
                securityKeyProviderControl: Check.PassThroughNonNull(securityKeyProviderControl, nameof(securityKeyProviderControl)), 
                dataTypeSchemaHeader: Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
                pubSubConnectionData: Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                publishedDataSetDataCollection: Check.PassThroughNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)))
        {
        }

        /// <summary>
        /// Evaluated on every read, so each access loads BriviNex.Pcap by name; if that assembly
        /// cannot be loaded, Assembly.Load throws instead of returning a failure result.
        /// </summary>
        protected override string DefaultMessageChannelTypeName =>
            // Assembly 'BriviNex.Pcap' is signed, so we need the exact identifying string to find it among all the other loaded assemblies.
            $"BriviNex.Pcap.CaptureDeviceEthernetMessageChannel, {Assembly.Load("BriviNex.Pcap").FullName}";

        /// <summary>
        /// Builds the argument list in a fixed order: interface name, remote MAC, EtherType, VLAN
        /// ID, priority, receive flag, send flag. The positions are what the channel's constructor
        /// receives, so reordering the array changes which parameter gets which value.
        /// </summary>
        protected override ValueResult<object[]> GetMessageChannelConstructorArguments(string interfaceName, string urlString, DatagramConnectionTransportDataType transportSettings, PropertyMap connectionPropertyMap)
        {
            ValueResult<(int ethertype, PhysicalAddress otherAddress, short vid, byte pcp)> resolveUrlResult = ResolveUrlString(urlString, connectionPropertyMap);
            if (!resolveUrlResult.Succeeded)
                return ValueResult.FromFailed<object[]>(resolveUrlResult);
            var (ethertype, otherAddress, vid, pcp) = resolveUrlResult.Value;
            // The channel receives only when a data sink is attached and sends only when a data
            // source is attached; both flags can be true at once.
            var receive = DataSink != null;
            var send = DataSource != null;
            return ValueResult.Success(new object[] {interfaceName, otherAddress, ethertype, vid, pcp, receive, send});
        }

        /// <summary>
        /// Accepts just two host forms: a dash-separated MAC address that parses to exactly six
        /// bytes, or the broadcast keyword. The parse helper signals success by returning null.
        /// Because the dash test is also required, a MAC written without dashes falls through to
        /// the keyword check and fails. Example: "01-02-03-04-05-06" gives a six-byte address.
        /// </summary>
        [NotNull]
        protected virtual ValueResult<PhysicalAddress> ResolveHost([NotNull] string host)
        {
            // If host is a standard MAC address punctuated by dashes...
            if (PhysicalAddressUtilities.TryParseIgnoreCase(host, out var macAddress) == null && host.IndexOf('-') >= 0)
            {
                if (macAddress.GetAddressBytes().Length != 6)
                {
                    return ValueResult.Failure<PhysicalAddress>(new CustomException(
                        $"OPC-UA Ethernet UADP transport: The MAC address ({macAddress}) length is not as required ({6} bytes)."), -1);
                }
                return ValueResult.Success(macAddress);
            }
            if (host.Equals(EthernetBroadcast, StringComparison.OrdinalIgnoreCase))
                return ValueResult.Success(PhysicalAddressUtilities.EthernetBroadcast);
            return ValueResult.Failure<PhysicalAddress>(new CustomException(
                $"OPC-UA Ethernet UADP transport: The host (\"{host}\") could not be resolved to a MAC address."), -1);
        }

        [NotNull]
        protected virtual ValueResult<(int ethertype, PhysicalAddress otherAddress, short vid, byte pcp)>
            ResolveUrlString([NotNull] string urlString, [NotNull] PropertyMap connectionPropertyMap)
        {
            const int ethertypeDefault = EthertypePubSubDefault;
            const short vidDefault = -1;
            const byte pcpDefault = 0;

            // Start with defaults
            var ethertype = ethertypeDefault;
            // -1 remains the VID when the URL has no port, because Uri.Port reports -1 for a
            // missing port in a scheme that has no default port.
            var vid = vidDefault;
            // The suffix test looks only at the second-to-last character, so the priority is a
            // single character. A URL ending in something like ".x" fails here instead of being
            // parsed as part of the host or port.
            var pcp = pcpDefault;
            // Check if the PCP suffix is there first
            if (urlString.Length >= 2 && urlString[urlString.Length - 2] == PriorityCodePointSuffix)
            {
                // Translate PCP suffix to a byte
                if (!Byte.TryParse(urlString.Mid(urlString.Length - 1), NumberStyles.None, CultureInfo.InvariantCulture, out var pcpCandidate))
                {
                    // NumberStyles.None admits only a plain digit, so a sign or space after the
                    // separator is rejected.
                    return ValueResult.Failure<(int ethertype, PhysicalAddress otherAddress, short vid, byte pcp)>(
                        new CustomException(
                            $"OPC-UA Ethernet UADP transport: The PCP syntax in the URL string (\"{urlString}\") is incorrect."), -1);
                }
                // Check PCP is not too big
                if (pcpCandidate > PcpMaximum)
                {
                    return ValueResult.Failure<(int ethertype, PhysicalAddress otherAddress, short vid, byte pcp)>(
                        new CustomException(
                            $"OPC-UA Ethernet UADP transport: The PCP in the URL string (\"{urlString}\") is greater than the maximum ({PcpMaximum})."), -1);
                }
                // Cutting the two suffix characters before URI parsing keeps them out of the port,
                // so ":100.3" is read as port 100.
                pcp = pcpCandidate;
                // Remove the PCP suffix from URL string
                urlString = urlString.Left(urlString.Length - 2);
            }
            // Translate the URL string to URI (it's a URI-style syntax URL)
            var urlResult = UriUtilities.TryNew(urlString, out Uri uri);
            // TryNew reports failure by returning the exception, which is wrapped here as the
            // failed result.
            if (urlResult != null)
                return ValueResult.Failure<(int ethertype, PhysicalAddress otherAddress, short vid, byte pcp)>(urlResult, -1);
            // Check if the URL scheme is correct
            if (!uri.HasScheme(EthernetUrlScheme))
            {
                return ValueResult.Failure<(int ethertype, PhysicalAddress otherAddress, short vid, byte pcp)>(
                    new CustomException(
                        $"OPC-UA Ethernet UADP transport: The scheme in the URL (\"{uri}\") is not as expected (\"{EthernetUrlScheme}\")."), -1);
            }
            // Check if the user info is there; extract it as the optional EtherType
            if (!String.IsNullOrEmpty(uri.UserInfo))
            {
                // AllowHexSpecifier reads the user info as hexadecimal digits with no "0x" prefix,
                // and the UInt16 range limits the EtherType to 0 through 0xFFFF.
                if (!UInt16.TryParse(uri.UserInfo, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var ethertypeCandidate))
                {
                    return ValueResult.Failure<(int ethertype, PhysicalAddress otherAddress, short vid, byte pcp)>(
                        new CustomException(
                            $"OPC-UA Ethernet UADP transport: The EtherType syntax in the URL (\"{uri}\") is incorrect."), -1);
                }
                ethertype = ethertypeCandidate;
            }
            // Resolve the host to a full MAC address
            var resolveHostResult = ResolveHost(uri.Host);
            if (!resolveHostResult.Succeeded)
                return ValueResult.FromFailed<(int ethertype, PhysicalAddress otherAddress, short vid, byte pcp)>(resolveHostResult);
            PhysicalAddress otherAddress = resolveHostResult.Value;
            // Check if URL port is there; extract it as the optional VID
            if (uri.Port >= 0)
            {
                // Port 0 is accepted as VID 0; only ports above 4095 fail, even though a URI port
                // can reach 65535.
                if (uri.Port > VidMaximum)
                {
                    return ValueResult.Failure<(int ethertype, PhysicalAddress otherAddress, short vid, byte pcp)>(
                        new CustomException(
                            $"OPC-UA Ethernet UADP transport: The VID in the URL (\"{uri}\") is greater than the maximum ({VidMaximum})."), -1);
                }
                vid = (short)uri.Port;
            }
            var success = (ethertype, otherAddress, vid, pcp);
            return ValueResult.Success(success);
        }
    }
}
