using System;

using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.UAPubSubJson.Sdk.PubSub;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Specifies callback methods on <see cref="JsonMessageProcessor"/>.
    /// </summary>
    public interface IJsonMessageParserCallbacks
    {
        /// <summary>
        /// Determines whether to accept a certain DataSetMessage type.
        /// </summary>
        /// <param name="publisherId">The PublisherId.</param>
        /// <param name="dataSetWriterId">The DataSetWriterId.</param>
        /// <param name="dataSetWriterName">The DataSetWriterName; <see langword="null"/> if not present.</param>
        /// <param name="jsonDataSetMessageType">The message type.</param>
        /// <returns><see langword="true"/> if accepted; <see langword="false"/> if not.</returns>
        bool AcceptDataSetMessageType(
            [CanBeNull] object publisherId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName, JsonDataSetMessageType jsonDataSetMessageType);

        /// <summary>
        /// Determines whether to accept a certain DataSetWriterId.
        /// </summary>
        /// <param name="publisherId">The PublisherId.</param>
        /// <param name="dataSetClassId">The DataSetClassId.</param>
        /// <param name="dataSetWriterId">The DataSetWriterId.</param>
        /// <returns><see langword="true"/> if accepted; <see langword="false"/> if not.</returns>
        bool AcceptDataSetWriterId([CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId);

        /// <summary>
        /// Determines whether to accept a certain DataSetIndex.
        /// </summary>
        /// <param name="publisherId">The PublisherId.</param>
        /// <param name="dataSetClassId">The DataSetClassId.</param>
        /// <param name="dataSetIndex">The DataSetIndex.</param>
        /// <returns><see langword="true"/> if accepted; <see langword="false"/> if not.</returns>
        bool AcceptDataSetIndex([CanBeNull] object publisherId, Guid dataSetClassId, int dataSetIndex);

        /// <summary>
        /// Determines whether to accept a certain DataSetWriterName.
        /// </summary>
        /// <param name="publisherId">The PublisherId.</param>
        /// <param name="dataSetClassId">The DataSetClassId.</param>
        /// <param name="dataSetWriterId">The DataSetWriterId.</param>
        /// <param name="dataSetWriterName">The DataSetWriterName.</param>
        /// <returns><see langword="true"/> if accepted; <see langword="false"/> if not.</returns>
        bool AcceptDataSetWriterName(
            [CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName);

        /// <summary>
        /// Determines whether to accept a Meta-data version.
        /// </summary>
        /// <param name="publisherId">The PublisherId.</param>
        /// <param name="dataSetClassId">The DataSetClassId.</param>
        /// <param name="dataSetWriterId">The DataSetWriterId.</param>
        /// <param name="dataSetWriterName">The DataSetWriterName.</param>
        /// <param name="majorVersion">The DataSetMetaData.ConfigurationVersion.MajorVersion.</param>
        /// <param name="minorVersion">The DataSetMetaData.ConfigurationVersion.MinorVersion.</param>
        /// <returns><see langword="true"/> if accepted; <see langword="false"/> if not.</returns>
        bool AcceptMetaDataVersion(
            [CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName, uint majorVersion,
            uint minorVersion);

        /// <summary>
        /// Determines whether to accept a certain message type.
        /// </summary>
        /// <param name="messageType">The MessageType.</param>
        /// <returns><see langword="true"/> if accepted; <see langword="false"/> if not.</returns>
        bool AcceptMessageType([CanBeNull] string messageType);

        /// <summary>
        /// Determines whether to accept a status code.
        /// </summary>
        /// <param name="publisherId">The PublisherId.</param>
        /// <param name="dataSetClassId">The DataSetClassId.</param>
        /// <param name="dataSetWriterId">The DataSetWriterId.</param>
        /// <param name="dataSetWriterName">The DataSetWriterName.</param>
        /// <param name="status">The code.</param>
        /// <returns><see langword="true"/> if accepted; <see langword="false"/> if not.</returns>
        bool AcceptStatus(
            [CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName, uint status);

        /// <summary>
        /// Gets the content mask for Data Set fields.
        /// </summary>
        /// <param name="publisherId">The PublisherId.</param>
        /// <param name="dataSetClassId">The DataSetClassId.</param>
        /// <param name="dataSetWriterId">The DataSetWriterId.</param>
        /// <param name="dataSetWriterName">The DataSetWriterName.</param>
        Opc.Ua.DataSetFieldContentMask GetDataSetFieldContentMask(
            [CanBeNull] object publisherId, Guid dataSetClassId, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName);

        /// <summary>
        /// Gets the content mask for a Data Set message.
        /// </summary>
        /// <param name="publisherId">The PublisherId.</param>
        /// <param name="dataSetClassId">The DataSetClassId.</param>
        Opc.Ua.JsonDataSetMessageContentMask GetDataSetMessageContentMask([CanBeNull] object publisherId, Guid dataSetClassId);

        /// <summary>
        /// Gets the conjectured (i.e. guessed, as opposed to known for sure) DataSetMessage type, using additional information.
        /// </summary>
        /// <param name="publisherId">The PublisherId.</param>
        /// <param name="dataSetMessageIndex">The DataSetMessageIndex.</param>
        /// <param name="dataSetWriterId">The DataSetWriterId.</param>
        /// <param name="dataSetWriterName">The DataSetWriterName.</param>
        JsonDataSetMessageType GetDefaultDataSetMessageType(
            [CanBeNull] object publisherId, int dataSetMessageIndex, ushort dataSetWriterId, [CanBeNull] string dataSetWriterName);

        /// <summary>
        /// Determines whether multiple network messages are expected in a single packet or payload.
        /// </summary>
        /// <returns><see langword="true"/> if expected; <see langword="false"/> if not.</returns>
        bool GetMultipleNetworkMessages();

        /// <summary>
        /// Gets the content mask for JSON-encoded NetworkMessages.
        /// </summary>
        Opc.Ua.JsonNetworkMessageContentMask GetNetworkMessageContentMask();

        /// <summary>
        /// Ingests the publisherId JSON value, performing any conversions the data source can accept.
        /// </summary>
        /// <param name="publisherIdString">The PublisherId value in its "string format".</param>
        [CanBeNull]
        object IngestPublisherId([CanBeNull] string publisherIdString);

        /// <summary>
        /// Called when processing a DataSet fails; operationResult carries the error.
        /// </summary>
        void OnDataSetFailure(
            [CanBeNull] object publisherId, Guid dataSetClassId, [NotNull] OperationResult operationResult);
        
        /// <summary>
        /// Called when a DataSet is rejected; rejectionReason is a flags value and may combine
        /// several reasons, and info may be null.
        /// </summary>
        void OnDataSetRejected(
            [CanBeNull] object publisherId, Guid dataSetClassId, JsonDataSetMessageRejectionReasons rejectionReason, [CanBeNull] object info);
        
        /// <summary>
        /// Called when metadata with the given configuration version fails to be processed.
        /// </summary>
        void OnMetaDataFailure(
            [CanBeNull] object publisherId, Guid dataSetClassId, uint majorVersion, uint minorVersion, [NotNull] OperationResult operationResult);
    }
}
