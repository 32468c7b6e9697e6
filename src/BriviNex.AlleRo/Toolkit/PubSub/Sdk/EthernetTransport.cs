/*
 * Implements an OPC UA PubSub transport that sends and receives raw Ethernet frames, turning an
 * opc.eth URL into a destination MAC address, EtherType, VID and PCP. GetMessageChannelDescriptor
 * calls ResolveUrlString, which first strips an optional PCP suffix and parses the rest as a URI.
 * It then reads the EtherType from the user info, resolves the host through ResolveHost and takes
 * the VID from the port. Each parse step returns a failed ValueResult instead of throwing, and the
 * first failure ends the chain. Frames and payloads pass through the transform methods unchanged,
 * except that the sender's MAC address is attached to received frames as the topology handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net.NetworkInformation;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication.Ethernet;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// OPC UA PubSub transport over layer 2 Ethernet, based on <see cref="Transport"/>.
    /// </summary>
    [DisplayName("Ethernet Transport")]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    internal class EthernetTransport : MessageChannelTransport<
        EthernetMessageChannelDescriptor, VoidObject, VoidObject,
        (PhysicalAddress SourceAddress, byte[] Body),
        byte[], DatagramConnectionTransportDataType>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public EthernetTransport([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] [ItemCanBeNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection,
            [NotNull] IServiceProvider serviceProvider,
            [NotNull] IReceiveMessageMapping receiveMessageMapping, [NotNull] ISendMessageMapping sendMessageMapping)
            : base(
                Check.PassThroughNonNull(timing, nameof(timing)), Check.PassThroughNonNull(systemClock, nameof(systemClock)),
                Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
                Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                Check.PassThroughNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)),
                Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)),
                Check.PassThroughNonNull(receiveMessageMapping, nameof(receiveMessageMapping)),
                Check.PassThroughNonNull(sendMessageMapping, nameof(sendMessageMapping)))
        {
        }

        /// <summary>
        /// The mapping name assigned to this mapping.
        /// </summary>
        public override string MappingName
        {
            // Fixed name for this transport's mapping; it does not depend on the connection
            // settings.
            get { return "Ethernet"; }
        }

        /// <summary>
        /// Gets the default message channel type name.
        /// </summary>
        [ThrowsNothing]
        protected override ValueResult<string>
            GetDefaultMessageChannelTypeName(string interfaceName, string urlString,
                DatagramConnectionTransportDataType transportSettings)
        {
            // The same assembly-qualified channel type name comes back for every interface, URL
            // and settings value, so this always succeeds.
            return ValueResult.Success("BriviNex.Pcap.CaptureDeviceEthernetMessageChannel,BriviNex.Pcap");
        }

        /// <summary>
        /// Gets the <see cref="EthernetMessageChannelDescriptor"/> that details how to create the message channel.
        /// </summary>
        [ThrowsNothing]
        protected override ValueResult<EthernetMessageChannelDescriptor> GetMessageChannelDescriptor(
            string interfaceName, string urlString, DatagramConnectionTransportDataType transportSettings)
        {

            // Parsing the URL first means a malformed address fails channel creation before any
            // descriptor exists.
            var resolveResult = ResolveUrlString(urlString);
            if (!resolveResult.Succeeded)
            {
                // Passes the resolver's failure on with its error code, retyped for the descriptor
                // result.
                return ValueResult.FromFailed<EthernetMessageChannelDescriptor>(resolveResult);
            }

            // The first flag is true when any data, metadata or capture sink is attached, and the
            // second when any data or metadata source is attached. This tells the channel which
            // directions are in use; the other arguments come straight from the resolved URL
            // tuple.
            return ValueResult.Success(new EthernetMessageChannelDescriptor(
                DataSink != null || MetaDataSink != null || CaptureSink != null, DataSource != null || MetaDataSource != null,
                interfaceName,
                resolveResult.Value.DestinationAddress,
                resolveResult.Value.EtherType,
                resolveResult.Value.Vid,
                resolveResult.Value.Pcp));
        }

        /// <summary>
        /// Resolves the host part of a URL into a MAC address.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected virtual ValueResult<PhysicalAddress> ResolveHost(
            [NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))]
            string host)
        {
            // A host counts as a MAC address only if it parses (the utility returns null on
            // success) and contains a dash. So 01-02-03-04-05-06 is taken here, while a string
            // without dashes falls through to the broadcast check and then fails.
            if (PhysicalAddressUtilities.TryParseIgnoreCase(host, out var physicalAddress) == null && host.IndexOf('-') >= 0)
            {
                // Any parsed address whose length is not six bytes is rejected with code 21202.
                if (physicalAddress.GetAddressBytes().Length != 6)
                {
                    return ValueResult.Failure<PhysicalAddress>(
                        new UAEngineException(
                            21202,
                            $"OPC-UA Ethernet transport: The MAC address ({physicalAddress}) length " +
                            "is not as required (6 bytes)."));
                }

                return ValueResult.Success(physicalAddress);
            }

            // The literal eth-broadcast, in any letter case, selects the broadcast destination; it
            // is checked only after MAC parsing.
            if (host.Equals("eth-broadcast", StringComparison.OrdinalIgnoreCase))
            {
                return ValueResult.Success(PhysicalAddressUtilities.EthernetBroadcast);
            }

            // Anything else, including ordinary host names, is not resolved here; the method is
            // virtual, so a derived class can add other lookups.
            return ValueResult.Failure<PhysicalAddress>(new UAEngineException(
                21203,
                "OPC-UA Ethernet transport: The host (\"" + host + "\") could not be resolved to a MAC address."));
        }

        /// <summary>
        /// Resolves a URL string into components.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected virtual ValueResult<(int EtherType, PhysicalAddress DestinationAddress, short Vid, byte Pcp)>
            ResolveUrlString
            ([NotNull] string urlString)
        {
            // Defaults used when the URL leaves a part out: this EtherType when there is no user
            // info, VID -1 when there is no port, and PCP 0 when there is no dot-digit suffix.
            var etherType = 0xB62C;
            short vid = -1;
            Byte pcp = 0;

            // *** Handle the PCP first (SARTSC)

            if (urlString is not null)
            {
                int length = urlString.Length;
                if (length >= 2 && urlString[length - 2] == '.')
                {
                    // NumberStyles.None accepts only decimal digits, so a letter or sign after the
                    // dot fails with code 21204.
                    if (!Byte.TryParse(
                        urlString.Mid(urlString.Length - 1),
                        NumberStyles.None,
                        CultureInfo.InvariantCulture,
                        out var pcpByte))
                    {
                        return ValueResult.Failure<(int EtherType, PhysicalAddress DestinationAddress, short Vid, byte Pcp)>(
                            new UAEngineException(
                                21204,
                                "OPC-UA Ethernet transport: The PCP syntax in the URL string (\"" + urlString + "\") is incorrect."));
                    }

                    // PCP is a three-bit field, so a digit of 8 or 9 is rejected with code 21205.
                    if (pcpByte > 7)
                    {
                        return ValueResult.Failure<(int EtherType, PhysicalAddress DestinationAddress, short Vid, byte Pcp)>(
                            new UAEngineException(
                                21205,
                                $"OPC-UA Ethernet transport: The PCP in the URL string (\"{urlString}\") " +
                                "is greater than the maximum (7)."));
                    }

                    pcp = pcpByte;

                    urlString = urlString.Left(urlString.Length - 2);
                }
            }

            // *** Rest of the string is the URL

            var transportUrlTestResult = UriUtilities.TryNew(urlString, out var urlDummy);
            // A non-null result is the parse error itself and is returned as it is.
            if (transportUrlTestResult != null)
            {
                return ValueResult.Failure<(int EtherType, PhysicalAddress DestinationAddress, short Vid, byte Pcp)>(transportUrlTestResult);
            }

            // Only the opc.eth scheme is accepted; any other scheme fails with code 21201.
            if (!urlDummy.HasScheme("opc.eth"))
            {
                return ValueResult.Failure<(int EtherType, PhysicalAddress DestinationAddress, short Vid, byte Pcp)>(
                    new UAEngineException(21201,
                        $"OPC-UA Ethernet transport: The scheme in the URL (\"{urlDummy}\") " +
                        "is not as expected (\"opc.eth\")."));
            }

            // EtherType

            if (!String.IsNullOrEmpty(urlDummy.UserInfo))
            {
                if (!UInt16.TryParse(urlDummy.UserInfo, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture,
                        out var etherTypeUInt16))
                {
                    return ValueResult.Failure<(int EtherType, PhysicalAddress DestinationAddress, short Vid, byte Pcp)>(
                        new UAEngineException(
                            21206,
                            $"OPC-UA Ethernet transport: The EtherType syntax in the URL (\"{urlDummy}\") " +
                            $"is incorrect."));
                }

                etherType = (int)etherTypeUInt16;
            }

            // Destination address

            var physicalAddressResult = ResolveHost(urlDummy.Host);
            // Host errors keep their own codes, 21202 or 21203.
            if (!physicalAddressResult.Succeeded)
            {
                return ValueResult.FromFailed<(int EtherType, PhysicalAddress DestinationAddress, short Vid, byte Pcp)>(physicalAddressResult);
            }

            var destinationAddress = physicalAddressResult.Value;

            // VID

            if (urlDummy.Port >= 0)
            {
                // Reached only when a port is present; a negative port leaves VID at -1. Ports 0
                // to 4095 become the VID, and 4096 or more fails with code 21207.
                if (urlDummy.Port > 4095)
                {
                    return ValueResult.Failure<(int EtherType, PhysicalAddress DestinationAddress, short Vid, byte Pcp)>(
                        new UAEngineException(21207,
                            $"OPC-UA Ethernet transport: The VID in the URL (\"{urlDummy}\") " +
                            "is greater than the maximum (4095)."));
                }

                // The cast cannot overflow because the value was just bounded to 4095.
                vid = (short)urlDummy.Port;
            }


            return ValueResult.Success((EtherType: etherType, DestinationAddress: destinationAddress, Vid: vid, Pcp: pcp));
        }

        /// <summary>
        /// Transforms a receive message.
        /// </summary>
        [ThrowsNothing]
        protected override (object objectTopologyHandle, byte[] payload, bool isLastMessage) TransformReceiveMessage(
            (PhysicalAddress SourceAddress, byte[] Body) receiveMessage)
        {
            // The sender's MAC address becomes the topology handle, and every frame is reported as
            // not being the last message.
            return (receiveMessage.SourceAddress, receiveMessage.Body, false);
        }

        /// <summary>
        /// Transforms a data send message.
        /// </summary>
        [ThrowsNothing]
        protected override byte[] TransformDataSendMessage(WriterGroupDataType writerGroupData,
            object dataSendTopicHandle, byte[] payload, IEnumerable<DataSetMessage> dataSetMessages)
        {
            // The encoded network message is sent as the frame body unchanged; the writer group
            // and DataSet messages are not consulted.
            return payload;
        }

        /// <summary>
        /// Transforms a metadata send message.
        /// </summary>
        [ThrowsNothing]
        protected override byte[] TransformMetaDataSendMessage(WriterGroupDataType writerGroupData,
            DataSetWriterDataType dataSetWriterData, object metaDataSendTopicHandle, byte[] payload)
        {
            // Metadata payloads are likewise sent with nothing added here.
            return payload;
        }
    }
}
