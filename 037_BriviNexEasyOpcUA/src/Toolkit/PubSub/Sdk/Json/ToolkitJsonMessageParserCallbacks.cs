using System;
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json
{
    /// <summary>
    /// Implementation of the <see cref="T:BriviNex.EasyOpc.UA.Sdk.PubSub.Json.IJsonMessageParserCallbacks"/> interface,
    /// for the Toolkit API.
    /// </summary>
    /// <remarks>
    /// An instance of this class is used internally by the Toolkit API, and not intended for direct use.
    /// </remarks>
    internal class ToolkitJsonMessageParserCallbacks : ToolkitNetworkMessageParserCallbacks, IJsonMessageParserCallbacks, ITraceable
    {
        /// <summary>
        /// Data set index name.
        /// </summary>
        public const string DataSetIndexPropertyName = "DataSetIndex";

        /// <summary>
        /// Data set writer name.
        /// </summary>
        public const string DataSetWriterNamePropertyName = "DataSetWriterName";

        /// <summary>
        /// Writer group name.
        /// </summary>
        public const string WriterGroupNamePropertyName = "WriterGroupName";

        /// <summary>
        /// The TraceSource name.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.Toolkit.ToolkitJsonMessageParserCallbacks";

        /// <summary>
        /// Gets the trace source instance.
        /// </summary>
        [NotNull]
        [SwitchAttribute(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "JSON network message parser callbacks.")]
        [SwitchDefault(TraceSourceName, "Error")]
        [TraceSourceAttribute(TraceSourceName)]
        private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        /// <summary>
        /// Resolved on first use, from the reader properties in the BriviNex namespace; -1 when the
        /// property is absent, which disables the DataSet index filter.
        /// </summary>
        [NotNull]
        private readonly Initialize<int> _initializeDataSetIndex;

        /// <summary>
        /// Resolved on first use; null or empty disables the writer name filter.
        /// </summary>
        [NotNull]
        private readonly Initialize<string> _initializeDataSetWriterName;

        /// <summary>
        /// Resolved on first use; null or empty disables the writer group name filter.
        /// </summary>
        [NotNull]
        private readonly Initialize<string> _initializeWriterGroupName;

        /// <inheritdoc/>
        public Luid TracingLineage { get; } = Luid.NewLuid();

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitJsonMessageParserCallbacks" /> class.
        /// </summary>
        /// <param name="pubSubConnectionData">The pub sub connection data containing the specified subscribed DataSet.</param>
        /// <param name="dataTypeSchemaHeader">The data type schema header.</param>
        /// <param name="readerGroupData">The reader group data.</param>
        /// <param name="dataSetReaderData">The DataSet reader data.</param>
        /// <param name="discoverySource">The discovery source for metadata.</param>
        /// <param name="jsonDataSetReaderMessageData">The JSON DataSet reader specific message data.</param>
        /// <param name="captureMode">Whether the callbacks are to be used in network message capture mode.</param>
        public ToolkitJsonMessageParserCallbacks([NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData, [CanBeNull] IDiscoverySource discoverySource, [NotNull] JsonDataSetReaderMessageDataType jsonDataSetReaderMessageData, bool captureMode)
            : base(
                Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
                Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
                Check.PassThroughNonNull(dataSetReaderData, nameof(dataSetReaderData)),
                discoverySource)
        {
            // Stored unchecked, unlike the arguments passed to the base constructor.
            JsonDataSetReaderMessageData = jsonDataSetReaderMessageData;
            // One property map is shared by the three lazy initializers below, so each property is
            // only looked up when its value is first needed.
            var dataSetReaderPropertyMap = PropertyMap.Create(dataSetReaderData.DataSetReaderProperties, dataTypeSchemaHeader.Namespaces);
            // The default of -1 is what AcceptDataSetIndex reads as "accept any index".
            _initializeDataSetIndex = new Initialize<int>(() => dataSetReaderPropertyMap.GetInt32ValueWithDefault(ExtensionFieldNames.BriviNexNamespace, DataSetIndexPropertyName, -1));
            _initializeDataSetWriterName = new Initialize<string>(() => dataSetReaderPropertyMap.GetStringValueOrNull(ExtensionFieldNames.BriviNexNamespace, DataSetWriterNamePropertyName));
            _initializeWriterGroupName = new Initialize<string>(() => dataSetReaderPropertyMap.GetStringValueOrNull(ExtensionFieldNames.BriviNexNamespace, WriterGroupNamePropertyName));

            // In capture mode only headers are captured, so field and metadata parsing is turned
            // off and OnDataMessage then gets no field data for the data sink.
            ShouldParseDataSetDataFields = !captureMode;
            ShouldParseDataSetMetaData = !captureMode;
        }

        /// <inheritdoc/>
        public bool ShouldParseDataSetDataFields { get; }

        /// <inheritdoc/>
        public bool ShouldParseDataSetMetaData { get; }

        /// <summary>
        /// Gets the data set index, or -1 if none.
        /// </summary>
        protected int DataSetIndex => _initializeDataSetIndex.Value;

        /// <summary>
        /// Gets the data set writer name, or null if none.
        /// </summary>
        [CanBeNull]
        protected string DataSetWriterName => _initializeDataSetWriterName.Value;

        /// <summary>
        /// Gets the JSON DataSet reader specific message data.
        /// </summary>
        [NotNull]
        protected JsonDataSetReaderMessageDataType JsonDataSetReaderMessageData { get; }

        /// <summary>
        /// Gets the writer group name, or null if none.
        /// </summary>
        [CanBeNull]
        protected string WriterGroupName => _initializeWriterGroupName.Value;

        /// <inheritdoc/>
        public bool AcceptDataSetIndex(object publisherId, Guid dataSetClassId, int dataSetIndex)
        {
            // A negative configured index accepts every index; otherwise the index must match
            // exactly. For example, a configured 2 accepts only 2, while -1 accepts 0, 5 and so
            // on.
            return DataSetIndex < 0 || dataSetIndex == DataSetIndex;
        }

        /// <inheritdoc/>
        public bool AcceptDataSetMessageType(object publisherId, ushort dataSetWriterId, string dataSetWriterName, JsonDataSetMessageType jsonDataSetMessageType)
        {
            // NOTE: DataSet message type filtering is likely to take place on the publisher end, so we won't do it.
            return true;
        }

        /// <inheritdoc/>
        public bool AcceptDataSetWriterId(object publisherId, Guid dataSetClassId, ushort dataSetWriterId)
        {
            // A writer id of 0 in the reader configuration accepts any writer; any other value
            // must match exactly.
            return DataSetReaderData.DataSetWriterId == 0 || dataSetWriterId == DataSetReaderData.DataSetWriterId;
        }

        /// <inheritdoc/>
        public bool AcceptDataSetWriterName(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName)
        {
            // No configured writer name, or an empty one, accepts any name. Otherwise the match is
            // ordinal and case-sensitive, and a null incoming name is rejected.
            return string.IsNullOrEmpty(DataSetWriterName) || dataSetWriterName == DataSetWriterName;
        }

        /// <inheritdoc/>
        public bool AcceptMetaDataVersion(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName, uint majorVersion, uint minorVersion)
        {
            // Missing metadata or configuration version counts as 0, which turns off the check for
            // that part.
            var majorVersionExpectation = DataSetReaderData.DataSetMetaData?.ConfigurationVersion?.MajorVersion ?? 0;
            // For example, an expected 3.5 accepts 3.5 and 3.9, but rejects 3.4 and 4.5.
            var minorVersionExpectation = DataSetReaderData.DataSetMetaData?.ConfigurationVersion?.MinorVersion ?? 0;
            // Intentionally, minor version may be higher.
            return (majorVersionExpectation == 0 || majorVersion == majorVersionExpectation)
                && (minorVersionExpectation == 0 || minorVersion >= minorVersionExpectation);
        }

        /// <inheritdoc/>
        public bool AcceptMessageType(string messageType)
        {
            // Only data and metadata messages go on; other JSON message types are dropped here.
            return messageType == JsonMessageTypeStrings.UAData || messageType == JsonMessageTypeStrings.UAMetaData;
        }

        /// <inheritdoc/>
        public bool AcceptStatus(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName, uint status)
        {
            // Every DataSet status is accepted, including bad ones; the status still reaches the
            // notification header.
            return true;
        }

        /// <inheritdoc/>
        public bool AcceptWriterGroupName(object publisherId, string writerGroupName)
        {
            // Same rule as the writer name filter: null or empty accepts all, otherwise an exact
            // case-sensitive match is required.
            return string.IsNullOrEmpty(WriterGroupName) || writerGroupName == WriterGroupName;
        }

        /// <inheritdoc/>
        public DataSetFieldContentMask GetDataSetFieldContentMask(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName)
        {
            // Goes through int so that the stack's UInt32 mask value maps onto the SDK enum by its
            // numeric bits.
            return (DataSetFieldContentMask)(int)DataSetReaderData.DataSetFieldContentMask;
        }

        /// <inheritdoc/>
        public JsonDataSetMessageContentMask GetDataSetMessageContentMask(object publisherId, Guid dataSetClassId)
        {
            // The value is reinterpreted bit for bit through int, the same as the field content
            // mask.
            return (JsonDataSetMessageContentMask)(int)JsonDataSetReaderMessageData.DataSetMessageContentMask;
        }

        /// <inheritdoc/>
        public JsonDataSetMessageType GetDefaultDataSetMessageType(object publisherId, int dataSetMessageIndex, ushort dataSetWriterId, string dataSetWriterName)
        {
            // NOTE: With JSON, we don't interpret the data set message index at all.
            return JsonDataSetMessageType.KeyFrame;
        }

        /// <inheritdoc/>
        public bool GetMultipleNetworkMessages()
        {
            // NOTE: With JSON, it is not clear as of now if multiple JSON messages may be packed into a single transmission unit,
            // and there are no facilities for that in our API anyway. So we will always use the single JSON message mode.
            return false;
        }

        /// <inheritdoc/>
        public JsonNetworkMessageContentMask GetNetworkMessageContentMask()
        {
            // Taken from the JSON reader message settings, not from the reader group.
            return (JsonNetworkMessageContentMask)(int)JsonDataSetReaderMessageData.NetworkMessageContentMask;
        }

        /// <inheritdoc/>
        public object IngestPublisherId(string publisherIdString)
        {
            // A missing publisher id stays null, so no conversion is attempted.
            if (publisherIdString == null)
                return null;
            // The configured publisher id's runtime type, such as UInt16 or String, sets the type
            // the incoming string is converted to.
            var publisherType = DataSetReaderData.PublisherId.Value?.GetType();
            // With no configured publisher id there is nothing to convert to, so the raw string is
            // kept.
            if (publisherType == null)
                return publisherIdString;
            // A non-null result means the conversion failed; the raw string is then used, and it
            // will not equal a typed configured id.
            if (ConvertUtilities.TryChangeType(publisherIdString, publisherType, System.Globalization.CultureInfo.InvariantCulture, out var publisher) != null)
                return publisherIdString;
            // For example, "42" becomes the UInt16 value 42 when the configured id is a UInt16.
            return publisher;
        }

        /// <inheritdoc/>
        public void OnDataSetFailure(object publisherId, Guid dataSetClassId, OperationResult operationResult)
        {
            // Logged at Warning so that it shows up under the default Error switch level only when
            // the switch is raised. {0:B} formats the lineage as a braced identifier so that
            // entries from one instance can be tied together.
            TraceSource.TraceEvent(TraceEventType.Warning, 0, "{0:B} DataSet failure ({1}, {2}): {3}",
                TracingLineage, publisherId, dataSetClassId, operationResult);
        }

        /// <inheritdoc/>
        public void OnDataSetRejected(object publisherId, Guid dataSetClassId, JsonDataSetMessageRejectionReasons rejectionReason, object info)
        {
            // Rejections are a normal outcome of filtering, so they are logged at Information.
            TraceSource.TraceEvent(TraceEventType.Information, 0, "{0:B} DataSet rejected ({1}, {2}) '{3}': {4}",
                TracingLineage, publisherId, dataSetClassId, rejectionReason, info);
        }

        /// <inheritdoc />
        public void OnMetaDataFailure(object publisherId, Guid dataSetClassId, uint majorVersion, uint minorVersion, OperationResult operationResult)
        {
            // The major and minor version are logged so that the failure can be tied to a metadata
            // version.
            TraceSource.TraceEvent(TraceEventType.Warning, 0, "{0:B} MetaData failure ({1}, {2}, {3}, {4}): {5}",
                TracingLineage, publisherId, dataSetClassId, majorVersion, minorVersion, operationResult);
        }
    }
}
