/*
 * Base for discovery network messages. It passes an empty dataset class id and no payload to the
 * UA message base, and adds a required UTC timestamp.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Represents a parsed discovery network message.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class JsonDiscoveryMessage : JsonUAMessage
    {
        public JsonDiscoveryMessage(long tickReceivedOrGenerated,
            DateTimeOffset dateTimeOffsetReceivedOrGenerated,
            [NotNull] object origin, [CanBeNull] object publisherId, [CanBeNull] string writerGroupName, [CanBeNull] string messageId,
            [CanBeNull] string messageType, DateTime timestamp, bool retain, bool compressed)
            : base(tickReceivedOrGenerated: tickReceivedOrGenerated,
                dateTimeOffsetReceivedOrGenerated: dateTimeOffsetReceivedOrGenerated,
                origin: Always.PassThroughNonNull(origin),
                publisherId: publisherId, writerGroupName: writerGroupName,
                dataSetClassId: Guid.Empty, payload: null, messageId: messageId, messageType: messageType,
                retain: retain, compressed: compressed)
        {
            // Local or Unspecified kinds fail this check, so only UTC timestamps are ever stored.
            Always.Requires(timestamp.Kind == DateTimeKind.Utc, "timestamp");

            Timestamp = timestamp;
        }

        public DateTime Timestamp { get; }
    }
}
