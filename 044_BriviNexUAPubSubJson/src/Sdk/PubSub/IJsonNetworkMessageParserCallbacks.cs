/*
 * Declares the hooks the JSON message parser is given by the processor's Parse call, which it can
 * use while reading a network message. The Accept methods return a bool verdict on a message type,
 * writer id, metadata version or status. The Get methods supply the network, dataset and field
 * content masks and a default dataset message type. The On methods report dataset failures,
 * dataset rejections and metadata failures back to the implementer.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using Opc.Ua;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Callbacks for JSON network messages parser.
    /// </summary>
    internal interface IJsonNetworkMessageParserCallbacks
    {
        /// <summary>
        /// The publisher id may be null, as in every method that takes one, so implementations must
        /// not assume a publisher is known.
        /// </summary>
        bool AcceptDataSetMessageType([CanBeNull] object publisherId, ushort dataSetWriterId,
            JsonDataSetMessageType jsonDataSetMessageType);

        bool AcceptDataSetWriterId([CanBeNull] object publisherId, System.Guid dataSetClassId, ushort dataSetWriterId);
        bool AcceptMetaDataVersion([CanBeNull] object publisherId, System.Guid dataSetClassId, ushort dataSetWriterId,
            uint majorVersion, uint minorVersion);
        bool AcceptMessageType([CanBeNull] string messageType);
        bool AcceptStatus([CanBeNull] object publisherId, System.Guid dataSetClassId, ushort dataSetWriterId,
            uint status);

        DataSetFieldContentMask GetDataSetFieldContentMask([CanBeNull] object publisherId, System.Guid dataSetClassId,
            ushort dataSetWriterId);
        JsonDataSetMessageContentMask GetDataSetMessageContentMask([CanBeNull] object publisherId,
            System.Guid dataSetClassId);
        
        /// <summary>
        /// The dataset message index is passed alongside the writer id, so an implementer can
        /// choose a default by position within the network message.
        /// </summary>
        JsonDataSetMessageType GetDefaultDataSetMessageType([CanBeNull] object publisherId, int dataSetMessageIndex,
            ushort dataSetWriterId);
        JsonNetworkMessageContentMask GetNetworkMessageContentMask();

        void OnDataSetFailure([CanBeNull] object publisherId, System.Guid dataSetClassId,
            [NotNull] OperationResult operationResult);
        void OnDataSetRejected([CanBeNull] object publisherId, System.Guid dataSetClassId, JsonDataSetMessageRejectionReasons rejectionReason, [CanBeNull] object info);
        /// <summary>
        /// Unlike the dataset failure callback, this one also carries the major and minor metadata
        /// version.
        /// </summary>
        void OnMetaDataFailure([CanBeNull] object publisherId, System.Guid dataSetClassId, uint majorVersion,
            uint minorVersion, [NotNull] OperationResult operationResult);
    }
}
