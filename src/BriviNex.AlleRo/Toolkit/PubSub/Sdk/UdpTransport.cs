/*
 * Carries OPC UA PubSub messages over UDP by filling in the channel-specific steps of a
 * message-channel transport. The default channel type is named by the assembly-qualified name of
 * UdpClientMessageChannel. An opc.udp URL is resolved to an IP address and port, and this is
 * combined with settings from the connection's custom properties into a
 * UdpMessageChannelDescriptor. Whether that descriptor receives or sends depends on which sinks
 * and sources are attached. Received datagrams and outgoing payloads pass through unchanged as
 * byte arrays, so UDP adds no framing of its own.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication.Udp;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using IServiceProvider = System.IServiceProvider;
using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// The transport settings type is DatagramConnectionTransportDataType, which reaches the overrides
/// below as transportSettings. Received messages are pairs of sender endpoint and raw bytes, and
/// sent messages are plain byte arrays.
/// </summary>
[DisplayName("UDP Transport")]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerificationAttribute(true)]
internal class UdpTransport : MessageChannelTransport<
    UdpMessageChannelDescriptor, VoidObject, VoidObject, 
    (IPEndPoint receiveFromEndpoint, byte[] rawData), byte[],
    DatagramConnectionTransportDataType>
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="timing"></param>
    /// <param name="systemClock"></param>
    /// <param name="dataTypeSchemaHeader"></param>
    /// <param name="pubSubConnectionData"></param>
    /// <param name="publishedDataSetDataCollection"></param>
    /// <param name="serviceProvider"></param>
    /// <param name="receiveMessageMapping"></param>
    /// <param name="sendMessageMapping"></param>
    [ThrowsNothing]
    public UdpTransport([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull] [ItemCanBeNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection,
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] IReceiveMessageMapping receiveMessageMapping, [NotNull] ISendMessageMapping sendMessageMapping)
        : base(
            Check.PassThroughNonNull(timing, nameof(timing)), Check.PassThroughNonNull(systemClock, nameof(systemClock)),
            Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
            Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
            Check.PassThroughNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)), Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)),
            Check.PassThroughNonNull(receiveMessageMapping, nameof(receiveMessageMapping)), Check.PassThroughNonNull(sendMessageMapping, nameof(sendMessageMapping)))
    {
    }

    /// <inheritdoc />
    public override string MappingName => "Udp";

    /// <inheritdoc />
    [ThrowsNothing]
    protected override ValueResult<string> GetDefaultMessageChannelTypeName(
        [CanBeNull] string interfaceName, [NotNull] string urlString, [NotNull] DatagramConnectionTransportDataType transportSettings)
    {
        // The name is taken from the type object, so this result does not depend on interfaceName,
        // urlString or transportSettings.
        var type = typeof(UdpClientMessageChannel);
        var assemblyQualifiedName = type.AssemblyQualifiedName;
        if (!string.IsNullOrEmpty(assemblyQualifiedName))
            return ValueResult.Success(assemblyQualifiedName);

        // An empty or missing name is reported through the returned ValueResult rather than
        // thrown.
        var exception = new CustomException($"Could not determine the assembly-qualified name of the type \"{type}\", possibly because it represents a generic type parameter.")
            .SetErrorId("BriviNex.{FBECCC0B}");
        return ValueResult.Failure<string>(exception);
    }

    /// <inheritdoc />
    [ThrowsNothing]
    [SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")]
    protected override ValueResult<UdpMessageChannelDescriptor> GetMessageChannelDescriptor(
        [CanBeNull] string interfaceName, [NotNull] string urlString, [NotNull] DatagramConnectionTransportDataType transportSettings)
    {
        // A bad URL is not wrapped; its failure is forwarded unchanged as the descriptor result.
        var ipAddressPortValueResult = this.ResolveUrlString(urlString);
        if (!ipAddressPortValueResult.Succeeded)
            return ValueResult.FromFailed<UdpMessageChannelDescriptor>(ipAddressPortValueResult);
        var (ipAddress, port) = ipAddressPortValueResult.Value;
        var endPoint = new IPEndPoint(ipAddress, port);

        // The local port comes from the connection's custom properties, not from the URL, which
        // gives only the remote endpoint.
        var localPort = this.ToolkitPubSubConnectionDataCustomProperties.UdpLocalPort;

        // A multicast destination is also listed as a group address. For a unicast or broadcast
        // address, the list is null.
        List<IPAddress> multicastIpAddresses =
            ipAddress.IsMulticast()
                ? [ipAddress]
                : null;

        // The first flag is true when a data, metadata or capture sink is attached, and the second
        // when a data or metadata source is attached. A connection with only sinks therefore gets
        // a descriptor that is set up for receiving alone.
        var channelDescriptor = new UdpMessageChannelDescriptor(
            this.DataSink != null || this.MetaDataSink != null || this.CaptureSink != null, this.DataSource != null || this.MetaDataSource != null, interfaceName,
            endPoint, localPort, multicastIpAddresses);
        return ValueResult.Success(channelDescriptor);
    }

    [ThrowsNothing]
    [SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")]
    [NotNull]
    protected virtual ValueResult<(IPAddress ipAddress, int port)> ResolveUrlString([NotNull] string urlString)
    {
        // This is the standard OPC UA port, used when the URL names none.
        const int defaultPort = 4840;

        // A string that cannot be parsed as a URI fails here, before the scheme is looked at.
        var exception = UriUtilities.TryNew(urlString, out var uri);
        if (exception != null)
            return ValueResult.Failure<(IPAddress ipAddress, int port)>(exception);

        // Any other scheme, such as opc.tcp, is rejected with a UAEngineException instead of being
        // treated as UDP.
        if (!uri.HasScheme("opc.udp"))
        {
            return ValueResult.Failure<(IPAddress ipAddress, int port)>(new UAEngineException(21101,
                $"OPC-UA UDP transport: The scheme in the URL (\"{uri}\") is not as expected (\"opc.udp\")."));
        }

        // The UdpPreferIpv6 custom property is passed to host-name resolution, and a resolution
        // failure is returned as this method's result.
        var preferIpv6 = this.ToolkitPubSubConnectionDataCustomProperties.UdpPreferIpv6;
        exception = uri.TryResolveIPAddress(preferIpv6, out var remoteIpAddress);
        if (exception != null)
            return ValueResult.Failure<(IPAddress ipAddress, int port)>(exception);

        var port = uri.Port == -1 ? defaultPort : uri.Port;
        return ValueResult.Success((remoteIpAddress, port));
    }

    /// <summary>
    /// The sender's IPEndPoint fills the objectTopologyHandle slot, and the raw byte array becomes
    /// the payload.
    /// </summary>
    [ThrowsNothing]
    protected override (object objectTopologyHandle, byte[] payload, bool isLastMessage) TransformReceiveMessage((IPEndPoint receiveFromEndpoint, byte[] rawData) receiveMessage)
    {
        // The sender endpoint and the payload are passed on as received. The last-message flag is
        // always false for UDP.
        return (receiveMessage.receiveFromEndpoint, receiveMessage.rawData, false);
    }

    /// <inheritdoc />
    [ThrowsNothing]
    protected override byte[] TransformDataSendMessage(WriterGroupDataType writerGroupData, object dataSendTopicHandle, byte[] payload, IEnumerable<DataSetMessage> dataSetMessages)
    {
        // The writer group, topic handle and dataset messages are not used; the encoded payload is
        // sent as it is.
        return payload;
    }

    /// <inheritdoc />
    [ThrowsNothing]
    protected override byte[] TransformMetaDataSendMessage(WriterGroupDataType writerGroupData,
        DataSetWriterDataType dataSetWriterData, object metaDataSendTopicHandle, byte[] payload)
    {
        // Metadata is sent as the payload alone, with the writer settings and topic handle
        // ignored.
        return payload;
    }
}
