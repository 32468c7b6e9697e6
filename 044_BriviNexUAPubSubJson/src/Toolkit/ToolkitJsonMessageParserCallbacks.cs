using System;
using System.Diagnostics;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.UAPubSubJson.Sdk.PubSub;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using Opc.Ua;

// ReSharper disable ConvertIfStatementToReturnStatement

namespace BriviNex.UAPubSubJson.Toolkit
{
    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Toolkit JSON NetworkMessage parser callbacks.
    /// </summary>
    ///
    /// <threadsafety static="true" instance="false"/>

    // Concrete type

    internal class ToolkitJsonMessageParserCallbacks : ToolkitNetworkMessageParserCallbacks,
        IJsonMessageParserCallbacks, ITraceable
    {
        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitJsonMessageParserCallbacks"/> class.
        /// </summary>

        public ToolkitJsonMessageParserCallbacks([NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] ReaderGroupDataType readerGroupData,
            [NotNull] DataSetReaderDataType dataSetReaderData,
            [CanBeNull] IDiscoverySource discoverySource,
            [NotNull] JsonDataSetReaderMessageDataType jsonDataSetReaderMessageData)
            : base(Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                  Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
                  Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
                  Check.PassThroughNonNull(dataSetReaderData, nameof(dataSetReaderData)), discoverySource)
        {
            // The reader message data is stored unchecked, unlike the other parameters, which the
            // base constructor validates.
            JsonDataSetReaderMessageData = jsonDataSetReaderMessageData;

            // Reader properties are resolved against the schema header's namespaces before they
            // are looked up.
            var dataSetReaderPropertyMap = PropertyMap.Create(dataSetReaderData.DataSetReaderProperties, dataTypeSchemaHeader.Namespaces);

            // The data set index is read on first use, defaulting to -1, which means no index
            // filter.
            _initializeDataSetIndex = new Initialize<int>(() => dataSetReaderPropertyMap.GetInt32ValueWithDefault(
                "http://brivinex.com/OpcUA/PubSub", DataSetIndexPropertyName, -1));

            // The writer name is read on first use; null means no name filter.
            _initializeDataSetWriterName = new Initialize<string?>(() =>
                dataSetReaderPropertyMap.GetStringValueOrNull("http://brivinex.com/OpcUA/PubSub", DataSetWriterNamePropertyName));
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves the data set message accept flag from the specified arguments.
        /// </summary>
        ///
        /// <param name="publisherId">Publisher identifier from the NetworkMessage.</param>
        /// <param name="dataSetWriterId">Data set writer identifier.</param>
        /// <param name="dataSetWriterName">Data set writer name.</param>
        /// <param name="jsonDataSetMessageType">Data set message type.</param>
        ///
        /// <returns>
        /// <b>true</b> if the data set message is acceptable.
        /// </returns>

        public bool AcceptDataSetMessageType(object publisherId, ushort dataSetWriterId, string dataSetWriterName,
            JsonDataSetMessageType jsonDataSetMessageType)
        {
            // Always signal that it is acceptable.

            return true;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves the data set acceptable flag from the specified arguments.
        /// </summary>
        ///
        /// <param name="publisherId">Publisher identifier from the NetworkMessage.</param>
        /// <param name="dataSetClassId">Data set class id.</param>
        /// <param name="dataSetWriterId">Data set writer identifier.</param>
        ///
        /// <returns>
        /// <b>true</b> if the message is acceptable.
        /// </returns>

        public bool AcceptDataSetWriterId(object publisherId, Guid dataSetClassId, ushort dataSetWriterId)
        {
            // A configured writer id of zero accepts every writer; otherwise only an exact match
            // passes.
            return (DataSetReaderData.DataSetWriterId == 0) ||
                dataSetWriterId == DataSetReaderData.DataSetWriterId;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves the data set index acceptance flag from the specified arguments.
        /// </summary>
        ///
        /// <param name="publisherId">Publisher identifier from the NetworkMessage.</param>
        /// <param name="dataSetClassId">Data set class id.</param>
        /// <param name="dataSetIndex">Data set index.</param>
        ///
        /// <returns>
        /// <b>true</b> if the message is acceptable.
        /// </returns>

        public bool AcceptDataSetIndex(object publisherId, Guid dataSetClassId, int dataSetIndex)
        {
            // Any negative configured index, including the default -1, accepts every data set
            // index.
            return (DataSetIndex < 0) || (dataSetIndex == DataSetIndex);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves the data set writer name acceptance flag from the specified arguments.
        /// </summary>
        ///
        /// <param name="publisherId">Publisher identifier from the NetworkMessage.</param>
        /// <param name="dataSetClassId">Data set class id.</param>
        /// <param name="dataSetWriterId">Data set writer identifier.</param>
        /// <param name="dataSetWriterName">Data set writer name.</param>
        ///
        /// <returns>
        /// <b>true</b> if the message is acceptable.
        /// </returns>

        public bool AcceptDataSetWriterName(object publisherId, Guid dataSetClassId,
            ushort dataSetWriterId, string dataSetWriterName)
        {
            // A null or empty configured name accepts every writer name; the comparison is ordinal
            // and case-sensitive.
            return String.IsNullOrEmpty(DataSetWriterName) ||
                (dataSetWriterName == DataSetWriterName);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves the metadata version acceptance flag from the specified arguments.
        /// </summary>
        ///
        /// <param name="publisherId">Publisher identifier from the NetworkMessage.</param>
        /// <param name="dataSetClassId">Data set class id.</param>
        /// <param name="dataSetWriterId">Data set writer identifier.</param>
        /// <param name="dataSetWriterName">Data set writer name.</param>
        /// <param name="majorVersion">Major version.</param>
        /// <param name="minorVersion">Minor version.</param>
        ///
        /// <returns>
        /// <b>true</b> if the metadata version number of the received data set message is equal to
        /// or newer than (>=) the metadata version number of the data set reader.
        /// </returns>

        public bool AcceptMetaDataVersion(object publisherId, Guid dataSetClassId,
            ushort dataSetWriterId,  string dataSetWriterName, uint majorVersion, uint minorVersion)
        {
            // A reader without metadata or without a configuration version is handled as version
            // 0.0.
            var metaDataConfigurationVersion = DataSetReaderData.DataSetMetaData?.ConfigurationVersion;

            // A configured major version of zero accepts any major version; otherwise it must
            // match exactly.
            var majorVersionForComparison = metaDataConfigurationVersion?.MajorVersion ?? 0;
            // A configured minor version of zero accepts any minor version; otherwise the received
            // one must be at least as large, e.g. reader 3 accepts 3 and 5 but not 2.
            var minorVersionForComparison = metaDataConfigurationVersion?.MinorVersion ?? 0;

            // Both conditions must hold, so major version 2, minor version 1 is rejected by a
            // reader configured as 2.4.
            return
                ( (majorVersionForComparison == 0) || (majorVersion == majorVersionForComparison) ) &&
                ( (minorVersionForComparison == 0) || (minorVersion >= minorVersionForComparison) );
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Determines whether the message type string indicates a payload message.
        /// </summary>
        ///
        /// <param name="messageType">Type of the network message.</param>
        ///
        /// <returns>
        /// <b>true</b> if the message type string indicates a payload message.
        /// </returns>

        public bool AcceptMessageType(string? messageType)
        {
            // Only data and metadata messages are accepted; any other type, or null, is rejected.
            return (messageType == "ua-data") ||
                (messageType == "ua-metadata");
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves the data set acceptable flag from the specified arguments.
        /// </summary>
        ///
        /// <param name="publisherId">Publisher identifier from the NetworkMessage.</param>
        /// <param name="dataSetClassId">Data set class id.</param>
        /// <param name="dataSetWriterId">Data set writer identifier.</param>
        /// <param name="dataSetWriterName">Data set writer name.</param>
        /// <param name="status">Acceptable flag result.</param>
        ///
        /// <returns>
        /// <b>true</b> if the data set is acceptable.
        /// </returns>

        public bool AcceptStatus(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName, uint status)
        {
            // Always acceptable

            return true;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Function to retrieve the DataSet field presence mask that defines how a DataSet is decoded.
        /// </summary>
        ///
        /// <param name="publisherId">Publisher identifier from the NetworkMessage.</param>
        /// <param name="dataSetClassId">Data set class id.</param>
        /// <param name="dataSetWriterId">Data set writer identifier.</param>
        /// <param name="dataSetWriterName">Data set writer name.</param>
        ///
        /// <returns>
        /// DataSet field presence mask.
        /// </returns>

        public DataSetFieldContentMask GetDataSetFieldContentMask(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName)
        {
            // The reader's field mask is a numeric value and is cast directly to the field content
            // mask enumeration.
            return (DataSetFieldContentMask)DataSetReaderData.DataSetFieldContentMask;  // We are basically forced to use a cast here...
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Function to retrieve the DataSet message content mask that defines how a DataSet message is decoded.
        /// </summary>
        ///
        /// <param name="publisherId">Publisher identifier from the NetworkMessage.</param>
        /// <param name="dataSetClassId">Data set class id.</param>
        ///
        /// <returns>
        /// DataSet message field presence mask.
        /// </returns>

        public JsonDataSetMessageContentMask GetDataSetMessageContentMask(object publisherId, Guid dataSetClassId)
        {
            // The reader's numeric mask is cast directly, so bits without a named value pass
            // through unchanged.
            return (JsonDataSetMessageContentMask)JsonDataSetReaderMessageData.DataSetMessageContentMask;  // We are basically forced to use a cast here...
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves the default message type from the specified arguments.
        /// </summary>
        /// <param name="publisherId">Publisher identifier from the NetworkMessage.</param>
        /// <param name="dataSetMessageIndex">Data set message index in the NetworkMessage.</param>
        /// <param name="dataSetWriterId">Data set writer identifier.</param>
        /// <param name="dataSetWriterName">Data set writer name.</param>
        ///
        /// <returns>
        /// JSON data set message type.
        /// </returns>

        public JsonDataSetMessageType GetDefaultDataSetMessageType(object publisherId, int dataSetMessageIndex,
            ushort dataSetWriterId, string dataSetWriterName)
        {
            // Data set messages that state no type are handled as key frames.
            return JsonDataSetMessageType.KeyFrame;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrieves the multiple network messages flag.
        /// </summary>
        ///
        /// <returns>
        /// <b>true</b> if multiple network messages are expected to be handled; <b>false</b> otherwise.
        /// </returns>

        public bool GetMultipleNetworkMessages()
        {
            // This parser always reports that it does not handle multiple network messages.
            return false;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Function to retrieve the NetworkMessage field mask that defines how a NetworkMessage is decoded.
        /// </summary>
        ///
        /// <returns>
        /// JSON NetworkMessage content field presence mask.
        /// </returns>

        public JsonNetworkMessageContentMask GetNetworkMessageContentMask()
        {
            // The network message mask is cast directly from the reader's numeric setting.
            return (JsonNetworkMessageContentMask)JsonDataSetReaderMessageData.NetworkMessageContentMask;  // We are basically forced to use a cast here...
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Ingests the publisher identifier that is of type CharString and conforms to the
        /// syntax of a MinSecurityPublisherId (as specified in OPC 10000-14).
        /// </summary>
        ///
        /// <param name="publisherIdString">The publisher identifier string.</param>
        ///
        /// <returns>
        /// The publisher identifier.
        /// </returns>
        ///
        /// <remarks>
        /// This function ingests a publisher identifier represented as a string, that is a primitive type
        ///  and is compatible with any language mapping. Each Decoder has its own logic for converting the
        /// string into a publisher identifier object. The logic implements the rules given by the fields
        /// DataSetReaderDataType.PublisherId and UadpDataSetReaderMessageDataType.PublisherIdType.
        /// If these fields are not set appropriately, this function may throw an error.
        /// </remarks>

        public object IngestPublisherId(string publisherIdString)
        {
            // A missing publisher id stays null rather than being converted.
            if (publisherIdString == null)
            {
                return null;
            }

            // The type of the reader's configured publisher id decides which type the incoming
            // string is converted to.
            var publisherIdType = DataSetReaderData.PublisherId.Value?.GetType();

            if (publisherIdType == null)
            {
                // Without a configured publisher id, the string is returned unchanged.
                return publisherIdString;
            }
            else
            {
                // Conversion uses the invariant culture so numeric ids parse the same on every
                // machine.
                if (ConvertUtilities.TryChangeType(publisherIdString, publisherIdType, CultureInfo.InvariantCulture,
                    out object publisherId) != null)
                {
                    // When conversion fails, the original string is returned instead of throwing,
                    // so it then may not match a typed configured id.
                    return publisherIdString;
                }
                else
                {
                    return publisherId;
                }
            }
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Called when a data set message has failed.
        /// </summary>
        ///
        /// <param name="publisherId">The publisher identifier.</param>
        /// <param name="dataSetClassId">The data set class id.</param>
        /// <param name="operationResult">Additional information about the failure.</param>

        public void OnDataSetFailure(object publisherId, Guid dataSetClassId, OperationResult operationResult)
        {
            // Failures are traced as warnings, while the source's default switch level is Error,
            // so they stay hidden unless the switch is lowered.
            TraceSource.TraceEvent(TraceEventType.Warning, 0,
                     "{0:B} DataSet failure ({1}, {2}): {3}",
                     TracingLineage, publisherId, dataSetClassId, operationResult);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Called when a data set message was rejected.
        /// </summary>
        ///
        /// <param name="publisherId">The publisher identifier.</param>
        /// <param name="dataSetClassId">The data set class id.</param>
        /// <param name="rejectionReason">The rejection reason.</param>
        /// <param name="info">Additional info.</param>

        public void OnDataSetRejected(object publisherId, Guid dataSetClassId, JsonDataSetMessageRejectionReasons rejectionReason, object info)
        {
            // Rejections are traced at warning level with the reason and extra info; the default
            // Error switch hides them.
            TraceSource.TraceEvent(TraceEventType.Warning, 0,
                     "{0:B} DataSet rejected ({1}, {2}) '{3}': {4}",
                     TracingLineage, publisherId, dataSetClassId, rejectionReason, info);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Called when a MetaData failure has occurred.
        /// </summary>
        ///
        /// <param name="publisherId">The publisher identifier.</param>
        /// <param name="dataSetClassId">The data set class id.</param>
        /// <param name="majorVersion">Major version in the source MetaData.</param>
        /// <param name="minorVersion">Minor version in the source MetaData.</param>
        /// <param name="operationResult">Additional information about the failure.</param>

        public void OnMetaDataFailure(object publisherId, Guid dataSetClassId,
            uint majorVersion, uint minorVersion, OperationResult operationResult)
        {
            // Metadata failures include the received versions so they can be compared with the
            // reader's configured version.
            TraceSource.TraceEvent(TraceEventType.Warning, 0,
                     "{0:B} MetaData failure ({1}, {2}, {3}, {4}): {5}",
                     TracingLineage, publisherId, dataSetClassId, majorVersion, minorVersion, operationResult);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Tracing lineage.
        /// </summary>
        ///
        /// <threadsafety static="true" instance="true"/>

        public Luid TracingLineage { get; } = Luid.NewLuid();

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The data set index of interest.
        /// </summary>
        ///
        /// <threadsafety static="true" instance="false"/>

        public const string DataSetIndexPropertyName = "DataSetIndex";

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The data set writer name of interest.
        /// </summary>
        ///
        /// <threadsafety static="true" instance="false"/>

        public const string DataSetWriterNamePropertyName = "DataSetWriterName";

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Data set index from the data set reader properties, or a negative value if not specified.
        /// </summary>

        protected int DataSetIndex => _initializeDataSetIndex.Value;

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Data set writer name from the data set reader properties, or <b>null</b> if not specified.
        /// </summary>

        [CanBeNull]
        protected string? DataSetWriterName => _initializeDataSetWriterName.Value;

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Name of the trace source used in Toolkit JSON message parser callbacks.
        /// </summary>
        ///
        /// <threadsafety static="true" instance="false"/>

        private const string TraceSourceName = "BriviNex.EasyOpc.UA.Toolkit.ToolkitJsonMessageParserCallbacks";

        /// <summary>
        /// The trace source is shared by all instances; each entry is told apart by the instance's
        /// tracing lineage.
        /// </summary>
        [NotNull]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "JSON network message parser callbacks.")]
        [SwitchDefault(TraceSourceName, "Error")]
        [TraceSourceAttribute(TraceSourceName)]
        private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        /// <summary>
        /// Lazily initialised so the property map is consulted only when a filter is first
        /// evaluated.
        /// </summary>
        [NotNull] private readonly Initialize<int> _initializeDataSetIndex;

        /// <summary>
        /// Lazily initialised like the data set index; the value can be null.
        /// </summary>
        [NotNull] private readonly Initialize<string?> _initializeDataSetWriterName;

        [NotNull] protected JsonDataSetReaderMessageDataType JsonDataSetReaderMessageData { get; }
    }
}
