/*
 * Configures the JSON message parser for a discovery reader. It tells the parser to decode only
 * discovery message bodies, never dataset fields or metadata, and it accepts only the application,
 * connection, endpoints and status message types. The filter methods compare incoming identifiers
 * with the dataset reader configuration and with the custom properties built from it in the
 * constructor, and an unset configured value acts as a wildcard. Content masks come straight from
 * the reader's JSON message settings, and publisher ids are converted toward the type of the
 * configured publisher id. Failure and rejection notifications are ignored.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json
{
    internal class ToolkitDiscoveryJsonMessageParserCallbacks : IJsonMessageParserCallbacks
    {
        public ToolkitDiscoveryJsonMessageParserCallbacks([NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] JsonDataSetReaderMessageDataType jsonDataSetReaderMessageData)
        {
            DataSetReaderData = dataSetReaderData;
            JsonDataSetReaderMessageData = jsonDataSetReaderMessageData;
            ReaderGroupData = readerGroupData;
            // The custom properties are derived once from the schema header and the reader
            // configuration, and the filters below then read them.
            ToolkitDataSetReaderDataCustomProperties =
                new ToolkitDataSetReaderDataCustomProperties(dataTypeSchemaHeader, dataSetReaderData);
        }

        [NotNull]
        protected DataSetReaderDataType DataSetReaderData { get; }

        [NotNull]
        protected ToolkitDataSetReaderDataCustomProperties ToolkitDataSetReaderDataCustomProperties { get; }

        [NotNull]
        protected JsonDataSetReaderMessageDataType JsonDataSetReaderMessageData { get; }

        [NotNull]
        protected ReaderGroupDataType ReaderGroupData { get; }

        /// <summary>
        /// Only discovery bodies are parsed; dataset fields and metadata are skipped.
        /// </summary>
        public bool ShouldParseDataSetDataFields => false;
        public bool ShouldParseDataSetMetaData => false;
        public bool ShouldParseDiscoveryMessageBodies => true;

        /// <summary>
        /// A negative configured index accepts every dataset index; otherwise the index must match
        /// exactly.
        /// </summary>
        public bool AcceptDataSetIndex(object publisherId, Guid dataSetClassId, int dataSetIndex)
        {
            return ToolkitDataSetReaderDataCustomProperties.DataSetIndex < 0 ||
                   dataSetIndex == ToolkitDataSetReaderDataCustomProperties.DataSetIndex;
        }

        public bool AcceptDataSetMessageType(Object publisherId, ushort dataSetWriterId, string dataSetWriterName,
            JsonDataSetMessageType jsonDataSetMessageType)
        {
            return true;
        }

        public bool AcceptDataSetWriterId(Object publisherId, Guid dataSetClassId, ushort dataSetWriterId)
        {
            // A configured writer id of 0 accepts any writer id.
            return DataSetReaderData.DataSetWriterId == 0 || dataSetWriterId == DataSetReaderData.DataSetWriterId;
        }

        public bool AcceptDataSetWriterName(Object publisherId, Guid dataSetClassId, ushort dataSetWriterId,
            string dataSetWriterName)
        {
            // Accepts a message when no name is configured or when the names match. With
            // AssumeTopicTree set, it also accepts a message that carries no writer name.
            return String.IsNullOrEmpty(ToolkitDataSetReaderDataCustomProperties.DataSetWriterName) ||
                   dataSetWriterName == ToolkitDataSetReaderDataCustomProperties.DataSetWriterName ||
                   (ToolkitDataSetReaderDataCustomProperties.AssumeTopicTree &&
                    String.IsNullOrEmpty(dataSetWriterName));
        }

        public bool AcceptMetaDataVersion(object publisherId, Guid dataSetClassId, ushort dataSetWriterId,
            string dataSetWriterName, uint majorVersion, uint minorVersion)
        {
            // A configured version part defaults to 0 when the metadata or its version is absent,
            // and 0 means no restriction. The major part must match exactly, and the minor part
            // must be at least the configured one. With configured version 2.3, incoming 2.5
            // passes, while 2.1 and 3.3 are rejected.
            uint dataSetReaderDataMajorVersion = DataSetReaderData.DataSetMetaData?.ConfigurationVersion?.MajorVersion ?? 0;
            uint dataSetReaderDataMinorVersion = DataSetReaderData.DataSetMetaData?.ConfigurationVersion?.MinorVersion ?? 0;
            return (dataSetReaderDataMajorVersion == 0 || majorVersion == dataSetReaderDataMajorVersion) &&
                   (dataSetReaderDataMinorVersion == 0 || minorVersion >= dataSetReaderDataMinorVersion);
        }

        /// <summary>
        /// Exactly these four strings pass; any other value, including null, is rejected.
        /// </summary>
        public bool AcceptMessageType(string messageType)
        {
            return messageType == "ua-application" ||
                   messageType == "ua-connection" ||
                   messageType == "ua-endpoints" ||
                   messageType == "ua-status";
        }

        public bool AcceptStatus(Object publisherId, Guid dataSetClassId, ushort dataSetWriterId,
            string dataSetWriterName, uint status)
        {
            return true;
        }

        public bool AcceptWriterGroupName(Object publisherId, string writerGroupName)
        {
            // Same rule as the writer name filter, applied to the writer group name.
            return String.IsNullOrEmpty(ToolkitDataSetReaderDataCustomProperties.WriterGroupName) ||
                   writerGroupName == ToolkitDataSetReaderDataCustomProperties.WriterGroupName ||
                   (ToolkitDataSetReaderDataCustomProperties.AssumeTopicTree && String.IsNullOrEmpty(writerGroupName));
        }

        public DataSetFieldContentMask GetDataSetFieldContentMask(object publisherId, Guid dataSetClassId,
            ushort dataSetWriterId, string dataSetWriterName)
        {
            // The configured mask value is passed unchanged into the SDK enum through int.
            return (DataSetFieldContentMask) (int) DataSetReaderData.DataSetFieldContentMask;
        }

        public JsonDataSetMessageContentMask GetDataSetMessageContentMask(Object publisherId, Guid dataSetClassId)
        {
            return (JsonDataSetMessageContentMask) (int) JsonDataSetReaderMessageData.DataSetMessageContentMask;
        }

        public JsonDataSetMessageType GetDefaultDataSetMessageType(Object publisherId, int dataSetMessageIndex,
            ushort dataSetWriterId, string dataSetWriterName)
        {
            // Messages that state no type of their own are treated as key frames.
            return JsonDataSetMessageType.KeyFrame;
        }

        public bool GetMultipleNetworkMessages()
        {
            return false;
        }

        public JsonNetworkMessageContentMask GetNetworkMessageContentMask()
        {
            return (JsonNetworkMessageContentMask) (int) JsonDataSetReaderMessageData.NetworkMessageContentMask;
        }

        /// <summary>
        /// A null string yields null. When the configured publisher id has no value, the string is
        /// returned as it is. Otherwise conversion to that value's type is tried with the invariant
        /// culture. The original string is returned when the conversion call gives a non-null
        /// result, and the converted value when it gives null.
        /// </summary>
        public object IngestPublisherId(string publisherIdString)
        {
            if (publisherIdString is null)
                return null;
            Type publisherIdType = DataSetReaderData.PublisherId.Value?.GetType();
            if (publisherIdType is null)
                return publisherIdString;
            return ConvertUtilities.TryChangeType(publisherIdString, publisherIdType,
                System.Globalization.CultureInfo.InvariantCulture, out object convertedPublisherId) is not null
                ? publisherIdString
                : convertedPublisherId;
        }

        public void OnDataSetFailure(object publisherId, Guid dataSetClassId, OperationResult operationResult)
        {
        }

        public void OnDataSetRejected(object publisherId, Guid dataSetClassId,
            JsonDataSetMessageRejectionReasons rejectionReason, object info)
        {
        }

        public void OnMetaDataFailure(object publisherId, Guid dataSetClassId, uint majorVersion, uint minorVersion,
            OperationResult operationResult)
        {
        }
    }
}
