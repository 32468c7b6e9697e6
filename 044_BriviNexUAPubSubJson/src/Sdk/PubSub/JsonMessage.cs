using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

// ReSharper disable once CheckNamespace
namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// JSON message received.
    /// </summary>
    public class JsonMessage : NetworkMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public JsonMessage([NotNull] object origin, [CanBeNull] object publisherId, Guid dataSetClassId,
            [CanBeNull] byte[] payload, Guid messageId, [CanBeNull] string messageType)
            : base(Always.PassThroughNonNull(origin), publisherId, dataSetClassId, payload)
        {
            // MessageId may be Guid.Empty when the message carries no id; ToString then prints an
            // empty string for it.
            MessageId = messageId;
            MessageType = messageType;
        }

        /// <summary>
        /// Message identifier. The UUID of a message.
        /// </summary>
        public Guid MessageId { get; }

        /// <summary>
        /// Type of the message.
        /// </summary>
        [CanBeNull]
        public string MessageType { get; }

        /// <summary>
        /// Address of the reply consumer.
        /// </summary>
        /// <remarks>
        /// Not supported in JSON messages.
        /// </remarks>
        [NotNull]
        public string ReplyTo => string.Empty;

        /// <summary>
        /// Appends message id and type to the base description; a null MessageType shows as nothing
        /// after "type=".
        /// </summary>
        public override string ToString() =>
            base.ToString() + ", message=" + MessageId.ToStringEmptyToEmpty() + ", type=" + MessageType;
    }
}
