/*
 * Supplies writer-group and connection settings to the UADP network message generator. A
 * constructor flag switches between dataset and discovery output. For discovery, the message type
 * is Discovery and the content mask is PublisherId only. Otherwise the configured mask is used.
 * The minimum message size is worked out lazily, once, from the connection address: 46 when the
 * address has the opc.eth scheme, and 0 otherwise, including when the address cannot be parsed.
 */
using Opc.Ua;

using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitUadpNetworkMessageGeneratorCallbacks : IUadpNetworkMessageGeneratorCallbacks
{
    /// <summary>
    /// Lazily computed minimum size, so the connection address is parsed at most once, on first
    /// access.
    /// </summary>
    [NotNull]
    private readonly Initialize<uint> _initializeMinNetworkMessageSize;

    public ToolkitUadpNetworkMessageGeneratorCallbacks([NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull] WriterGroupDataType writerGroupData,
        [NotNull] UadpWriterGroupMessageDataType uadpWriterGroupMessageData, bool isForDiscoveryMessages)
    {
        IsForDiscoveryMessages = isForDiscoveryMessages;
        PubSubConnectionData = pubSubConnectionData;
        WriterGroupData = writerGroupData;
        WriterGroupMessageData = uadpWriterGroupMessageData;

        _initializeMinNetworkMessageSize = new(GetMinNetworkMessageSize);
    }

    protected bool IsForDiscoveryMessages { get; }

    [NotNull]
    protected PubSubConnectionDataType PubSubConnectionData { get; }

    [NotNull]
    protected WriterGroupDataType WriterGroupData { get; }

    [NotNull]
    protected UadpWriterGroupMessageDataType WriterGroupMessageData { get; }

    /// <inheritdoc/>
    public virtual uint GroupVersion => WriterGroupMessageData.GroupVersion;

    /// <inheritdoc/>
    public virtual uint MaxNetworkMessageSize => WriterGroupData.MaxNetworkMessageSize;

    /// <inheritdoc/>
    public virtual uint MinNetworkMessageSize => _initializeMinNetworkMessageSize.Value;

    /// <inheritdoc/>
    public virtual UadpNetworkMessageContentMask NetworkMessageContentMask =>
        IsForDiscoveryMessages ? UadpNetworkMessageContentMask.PublisherId
        : (UadpNetworkMessageContentMask)(int)WriterGroupMessageData.NetworkMessageContentMask;

    /// <inheritdoc/>
    public virtual byte NetworkMessageType => IsForDiscoveryMessages ? UadpNetworkMessageType.Discovery : UadpNetworkMessageType.DataSetMessage;

    /// <inheritdoc/>
    public virtual ushort WriterGroupId => WriterGroupData.WriterGroupId;

    private uint GetMinNetworkMessageSize()
    {
        // The second argument names the parsed field, giving context to any failure reported in
        // the result.
        var networkInterfaceAndUriStringResult = PubSubConfiguration.GetNetworkInterfaceAndUriStringFromNetworkAddress(PubSubConnectionData.Address, "PubSubConnectionDataType.Address");
        // An unparsable address gives 0 rather than failing message generation.
        if (!networkInterfaceAndUriStringResult.Succeeded)
            return 0;

        // Only the URI part (Item2) is checked, using the relaxed scheme comparison of
        // RelaxedHasScheme.
        return UriUtilities.RelaxedHasScheme(networkInterfaceAndUriStringResult.Value.Item2, "opc.eth") ?
            46u : 0u;
    }
}

// ----------------------------------------------------------------------------
