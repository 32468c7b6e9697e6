/*
 * Represents a JSON network message that was received or generated. It forwards the common values
 * to NetworkMessage, passes two fixed false flags, and adds a message id and type.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

[ComVisible(false)]
public class JsonUAMessage(
    long tickReceivedOrGenerated, DateTimeOffset dateTimeOffsetReceivedOrGenerated, [NotNull] object origin, [CanBeNull] object publisherId, [CanBeNull] string writerGroupName,
    Guid dataSetClassId, [CanBeNull] byte[] payload,
    [CanBeNull] string messageId, [CanBeNull] string messageType,
    bool retain, bool compressed)
    : NetworkMessage(
            tickReceivedOrGenerated, dateTimeOffsetReceivedOrGenerated, origin.PassThroughNonNull(nameof(origin)),
            publisherId, writerGroupName, dataSetClassId,
            false, false, payload, retain, compressed)
{
    [CanBeNull]
    public string MessageId { get; } = messageId;

    [CanBeNull]
    public string MessageType { get; } = messageType;

    /// <summary>
    /// Always an empty string, because the constructor takes no reply address.
    /// </summary>
    [NotNull]
    public string ReplyTo => string.Empty;

    /// <summary>
    /// Appends to the base text, for example `, message="m1", type=t`. A null id or type prints as
    /// nothing.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString() => $"{base.ToString()}, message=\"{MessageId}\", type={MessageType}";
}
