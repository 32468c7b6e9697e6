using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// UadpPubSubConnectionConfigurationAnnouncementMessage.
/// </summary>
class UadpPubSubConnectionConfigurationAnnouncementMessage : UadpDiscoveryAnnouncementMessage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UadpPubSubConnectionConfigurationAnnouncementMessage"/> class.
    /// </summary>
    /// <param name="sequenceNumber">Sequence number.</param>
    /// <param name="pubSubConnections">PubSub connection data types.</param>
    public UadpPubSubConnectionConfigurationAnnouncementMessage(
        ushort sequenceNumber,
        [CanBeNull, ItemCanBeNull] PubSubConnectionDataType[]? pubSubConnections)
        : base(4, sequenceNumber)
    {
        // Type 4 is passed to the base; the array is stored as is and may be null or hold null
        // entries.
        PubSubConnections = pubSubConnections;
    }

    /// <summary>
    /// Gets the PubSub connections.
    /// </summary>
    [CanBeNull, ItemCanBeNull]
    public PubSubConnectionDataType[]? PubSubConnections { get; }
}
