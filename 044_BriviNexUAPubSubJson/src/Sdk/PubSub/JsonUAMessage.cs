using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

#region Using directives

#endregion

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// A message in JSON representation received.
    /// </summary>
    public class JsonUAMessage : NetworkMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tickReceivedOrGenerated"></param>
        /// <param name="origin"></param>
        /// <param name="publisherId"></param>
        /// <param name="dataSetClassId"></param>
        /// <param name="payload"></param>
        /// <param name="messageId"></param>
        /// <param name="messageType"></param>
        /// <param name="retain"></param>
        public JsonUAMessage(long tickReceivedOrGenerated, [NotNull] object origin, [CanBeNull] object publisherId,
            System.Guid dataSetClassId, [CanBeNull] byte[] payload, [CanBeNull] string messageId,
            [CanBeNull] string messageType, bool retain)
            : base(tickReceivedOrGenerated, origin.PassThroughNonNull(nameof(origin)), publisherId, dataSetClassId, payload, retain)
        {
            // Both values are stored as given, and null is allowed for either.
            MessageId = messageId;
            MessageType = messageType;
        }

        /// <summary>
        /// ID of this message
        /// </summary>
        [CanBeNull]
        public string MessageId { get; }

        /// <summary>
        /// Gets the type of this message.
        /// </summary>
        [CanBeNull]
        public string MessageType { get; }

        /// <summary>
        /// Reply topic of this message.
        /// </summary>
        [NotNull]
        public string ReplyTo => string.Empty;

        /// <summary>
        /// A null MessageId or MessageType concatenates as empty text. For example, both null give
        /// a suffix of `, message="", type=`.
        /// </summary>
        public override string ToString()
        {
            // The ID is quoted but the type is not.
            return base.ToString() + ", message=\"" + MessageId + "\", type=" + MessageType;
        }
    }
}
