/*
 * Represents a JSON discovery message that announces a PubSub connection configuration, held as an
 * optional PubSubConnectionDataType. Unlike the metadata message, it requires a publisher id and
 * passes null as the writer group name. PublisherId is redeclared with new as non-null, which
 * hides the base property instead of overriding it, so code holding a NetworkMessage reference
 * reads the base member.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class JsonPubSubConnectionMessage : JsonDiscoveryMessage
    {
        /// <summary>
        /// Both origin and publisherId are checked for null before the base constructor runs.
        /// </summary>
        public JsonPubSubConnectionMessage(
            long tickReceivedOrGenerated, DateTimeOffset dateTimeOffsetReceivedOrGenerated,
            [NotNull] object origin, [NotNull] object publisherId,
            [CanBeNull] string messageId, [CanBeNull] string messageType, DateTime timestamp,
            [CanBeNull] PubSubConnectionDataType connection, bool retain, bool compressed)
        : base(
            tickReceivedOrGenerated, dateTimeOffsetReceivedOrGenerated, origin.PassThroughNonNull(nameof(origin)),
            publisherId.PassThroughNonNull(nameof(publisherId)), null,
            messageId, messageType, timestamp, retain, compressed)
        {
            Connection = connection;
        }

        [CanBeNull]
        public PubSubConnectionDataType Connection { get; }

        /// <summary>
        /// (Overrides <see cref="NetworkMessage.PublisherId"/>.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public new object PublisherId => base.PublisherId;

        /// <summary>
        /// Returns a human readable representation of this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that contains a human readable representation of this instance.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // A connection named Line1 adds ", connection='Line1'" after the base text; a null
            // connection adds nothing.
            return
                base.ToString() +
                (Connection is null ? "" : ", connection='" + Connection.Name + "'");
        }
    }
}
