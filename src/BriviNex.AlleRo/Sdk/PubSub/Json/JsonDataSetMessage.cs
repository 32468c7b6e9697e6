/*
 * Represents one dataset message taken from a JSON network message. Most fields go to the
 * DataSetMessage base, and this class adds the JSON message type, publisher id and writer group
 * name. JsonDataMessageProcessor uses IsKeepAlive to route keep-alive messages, and uses the
 * sequence number for per-writer filtering and ordering.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    /// <summary>
    /// Represents a <c>JSON</c> <c>DataSetMessage</c>.
    /// </summary>
    [CLSCompliant(false),
        ComVisible(false)]
    public class JsonDataSetMessage : DataSetMessage
    {
        /// <summary>
        /// publisherId and writerGroupName are kept here rather than in the base. A
        /// dataSetMessageSequenceNumber of -1 makes JsonDataMessageProcessor skip reordering for
        /// the message.
        /// </summary>
        public JsonDataSetMessage(ushort dataSetWriterId, [CanBeNull] string dataSetWriterName, [CanBeNull] object publisherId, [CanBeNull] string writerGroupName,
            int dataSetMessageIndex, long dataSetMessageSequenceNumber, DateTime timestamp, uint statusCode, uint metaDataVersionMajorVersion, uint metaDataVersionMinorVersion,
            [CanBeNull] byte[] messageData,
            [CanBeNull, ItemCanBeNull] DataValue[] dataSetFields, [CanBeNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction, JsonDataSetMessageType dataSetMessageType)
            : base(dataSetWriterId: dataSetWriterId, dataSetWriterName: dataSetWriterName,
                dataSetMessageIndex: dataSetMessageIndex, dataSetMessageSequenceNumber: dataSetMessageSequenceNumber,
                timestamp: timestamp, statusCode: statusCode, metaDataVersionMajorVersion: metaDataVersionMajorVersion,
                metaDataVersionMinorVersion: metaDataVersionMinorVersion,
                messageData: messageData, dataSetFields: dataSetFields, obtainDataSetMetaDataFunction: obtainDataSetMetaDataFunction)
        {
            DataSetMessageType = dataSetMessageType;
            PublisherId = publisherId;
            WriterGroupName = writerGroupName;
        }

        public JsonDataSetMessageType DataSetMessageType { get; }

        /// <summary>
        /// True only for the KeepAlive type. Such messages are reported through OnKeepAliveMessage
        /// instead of OnDataMessage.
        /// </summary>
        public bool IsKeepAlive => this.DataSetMessageType == JsonDataSetMessageType.KeepAlive;

        [CanBeNull]
        public object PublisherId
        {
            get;
        }

        [CanBeNull]
        public string WriterGroupName
        {
            get;
        }
    }
}
