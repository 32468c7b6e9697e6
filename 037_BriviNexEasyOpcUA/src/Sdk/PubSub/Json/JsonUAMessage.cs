using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Message in the non-standard UA format; unlike the discovery messages it carries a data set
    /// class id and a raw payload.
    /// </summary>
    [ComVisible(false)]
    public class JsonUAMessage : NetworkMessage
    {
        public JsonUAMessage(long tickReceivedOrGenerated,
            DateTimeOffset dateTimeOffsetReceivedOrGenerated, [NotNull] object origin,
            [CanBeNull] object publisherId, [CanBeNull] string writerGroupName, Guid dataSetClassId,
            [CanBeNull] byte[]? payload, [CanBeNull] string? messageId,
            [CanBeNull] string? messageType, bool retain, bool compressed)
        : base(
            tickReceivedOrGenerated, dateTimeOffsetReceivedOrGenerated,
            origin.PassThroughNonNull(nameof(origin)), publisherId, writerGroupName, dataSetClassId,
            false, false, payload, retain, compressed)
        {
            // The two false arguments passed to the base are fixed for every message of this type;
            // the payload may be null.
            MessageId = messageId;
            MessageType = messageType;
        }

        [CanBeNull]
        public string? MessageId { get; }

        [CanBeNull]
        public string? MessageType { get; }

        /// <summary>
        /// Always the empty string, never null, because request and response messages are not
        /// supported.
        /// </summary>
        [NotNull]
        public string ReplyTo => string.Empty; // we don't support Request and Response messages

        /// <summary>
        /// Returns a human readable representation of this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that contains a human readable representation of this instance.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // MessageId is quoted but MessageType is not; a null value prints as an empty string
            // in either place.
            return
                base.ToString() +
                ", message=\"" + MessageId + "\", type=" + MessageType;
        }
    }
}
