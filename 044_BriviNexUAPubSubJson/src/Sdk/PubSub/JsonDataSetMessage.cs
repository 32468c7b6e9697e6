/*
 * Carries one JSON-encoded DataSetMessage and adds only its JSON message type. The constructor
 * hands writer identity, index, sequence number, timestamp, status, metadata version, raw data and
 * field values to the base DataSetMessage, passing the metadata function through
 * Always.PassThroughNonNull. IsKeepAlive is derived from the stored type, and
 * JsonDataMessageProcessor uses it to route the message to the keep-alive callback rather than the
 * data callback.
 */
using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.AttributeDesign;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using DataSetMessage = BriviNex.EasyOpc.UA.Sdk.PubSub.DataSetMessage;

namespace BriviNex.UAPubSubJson.Sdk.PubSub;

#region JsonDataSetMessage class

/// <summary>
///     DataSetMessage encoded as JSON. Section 7.2.4.5.2 of specification.
/// </summary>
public class JsonDataSetMessage : DataSetMessage
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public JsonDataSetMessage(ushort dataSetWriterId, [CanBeNull] string dataSetWriterName,int dataSetMessageIndex,
        long dataSetMessageSequenceNumber,
        DateTime timestamp, uint statusCode,
        uint metaDataVersionMajorVersion, uint metaDataVersionMinorVersion,
        [CanBeNull] byte[] messageData,
        [CanBeNull] [ElementsCanBeNull] DataValue[] dataSetFields,
        [NotNull] Func<ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction, JsonDataSetMessageType dataSetMessageType)
        : base(dataSetWriterId, dataSetWriterName, dataSetMessageIndex, dataSetMessageSequenceNumber, timestamp,
            statusCode, metaDataVersionMajorVersion, metaDataVersionMinorVersion,
            messageData, dataSetFields, Always.PassThroughNonNull(obtainDataSetMetaDataFunction,
                nameof(obtainDataSetMetaDataFunction)))
    {
        // The type is fixed at construction, so IsKeepAlive gives the same answer for the life of
        // the object.
        DataSetMessageType = dataSetMessageType;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// DataSetMessage type.
    /// </summary>
    public JsonDataSetMessageType DataSetMessageType { get; }

    /// <summary>
    /// True if this represents a "KeepAlive" message.
    /// </summary>
    public bool IsKeepAlive => DataSetMessageType == JsonDataSetMessageType.KeepAlive;

    #endregion
}

#endregion
