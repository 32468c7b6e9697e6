/*
 * Filters incoming UADP network messages for one dataset reader against its configuration, and
 * forwards accepted dataset content and errors to an IDataSink. The public Accept* overrides each
 * defer to the base class first. They then compare header values with the reader, reader group and
 * UADP message settings, where a zero, empty or null setting mostly acts as a wildcard. Security
 * methods and key resets go through the effective security group ID. The internal Accept* and
 * Process* methods serve per-message processors such as the keep-alive processor, and the payload
 * processor created here receives this instance. Receive timeouts reach the sink and raise Error,
 * and their clearing raises ErrorCleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Security;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Security;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp
{
    /// <summary>
    /// Processes UADP NetworkMessage metadata from a single publisher.
    /// </summary>
    /// <seealso cref="UadpNetworkMessageProcessor"/>
    /// <seealso cref="UadpNetworkMessageParser"/>
    /// <seealso cref="IUadpNetworkMessageParserHandler"/>
    internal class ToolkitUadpNetworkMessageProcessor : ToolkitUadpNetworkMessageProcessorBase
    {
        /// <summary>
        /// Name of the reader property whose key/value pairs give the promoted field values that
        /// AcceptPromotedFields expects.
        /// </summary>
        public const string PromotedFieldsFilterPropertyName = "PromotedFieldsFilter";

        /// <summary>
        /// Expected promoted field values keyed by indexed field name. Null means no filtering, so
        /// AcceptPromotedFields passes everything its base accepts.
        /// </summary>
        [CanBeNull]
        private readonly KeyValuePairCollection _promotedFieldsFilter;

        /// <summary>
        /// Destination for every dataset and every error that this processor forwards.
        /// </summary>
        [NotNull]
        private readonly IDataSink _dataSink;

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitUadpNetworkMessageProcessor"/> class.
        /// </summary>
        public ToolkitUadpNetworkMessageProcessor([NotNull] ITiming timing,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] ISecurityMethodsProvider securityMethodsProvider,
            [NotNull] ISecurityKeyProviderControl securityKeyProviderControl, [NotNull] IDataSink dataSink) :
            this(Check.PassThroughNonNull(timing, nameof(timing)),
                Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
                Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
                Check.PassThroughNonNull(dataSetReaderData, nameof(dataSetReaderData)),
                (UadpDataSetReaderMessageDataType)(Check.PassThroughNonNull(dataSetReaderData.MessageSettings,
                    $"{nameof(dataSetReaderData)}.{nameof(DataSetReaderDataType.MessageSettings)}")).Body,
                Check.PassThroughNonNull(securityMethodsProvider, nameof(securityMethodsProvider)),
                Check.PassThroughNonNull(securityKeyProviderControl, nameof(securityKeyProviderControl)),
                Check.PassThroughNonNull(dataSink, nameof(dataSink)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitUadpNetworkMessageProcessor"/> class.
        /// </summary>
        public ToolkitUadpNetworkMessageProcessor([NotNull] ITiming timing,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] UadpDataSetReaderMessageDataType uadpDataSetReaderMessageData,
            [NotNull] ISecurityMethodsProvider securityMethodsProvider,
            [NotNull] ISecurityKeyProviderControl securityKeyProviderControl,
            [NotNull] IDataSink dataSink)
            : base(Check.PassThroughNonNull(timing, nameof(timing)),
                Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
                Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                Check.PassThroughNonNull(readerGroupData, nameof(readerGroupData)),
                Check.PassThroughNonNull(dataSetReaderData, nameof(dataSetReaderData)).DataSetReaderProperties)
        {
            // The reader configuration is stored so that the Accept* methods and the sink calls
            // can pass it on. The second constructor receives UadpDataSetReaderMessageData already
            // unpacked. The first extracts it by casting MessageSettings.Body, and that cast
            // throws InvalidCastException when the body holds another settings type.
            DataSetReaderData = dataSetReaderData;
            _dataSink = dataSink;
            SecurityKeyProviderControl = securityKeyProviderControl;
            SecurityMethodsProvider = securityMethodsProvider;
            UadpDataSetReaderMessageData = uadpDataSetReaderMessageData;

            // Converts the floating-point timeout to whole int milliseconds. For example, 1500.9
            // becomes 1500. Zero, negative values and values at or above int.MaxValue all become
            // -1, so the int conversion cannot overflow.
            var messageReceiveTimeout = dataSetReaderData.MessageReceiveTimeout;
            MessageReceiveTimeout = (messageReceiveTimeout <= 0) || (messageReceiveTimeout >= int.MaxValue)
                ? -1
                : (int) Math.Floor(messageReceiveTimeout);

            // Read once during construction, after the base constructor has built
            // DataSetReaderPropertyMap, which this lookup needs.
            _promotedFieldsFilter = DataSetReaderPropertyMap.GetKeyValuePairCollection("http://opcfoundation.org/UA/",
                PromotedFieldsFilterPropertyName);
        }

        [NotNull]
        public DataSetReaderDataType DataSetReaderData { get; }

        /// <summary>
        /// Within this class, only ForceKeyReset uses it, to reset keys for the effective security
        /// group.
        /// </summary>
        [NotNull]
        public ISecurityKeyProviderControl SecurityKeyProviderControl { get; }

        [NotNull]
        public ISecurityMethodsProvider SecurityMethodsProvider { get; }

        /// <summary>
        /// Reader-level UADP settings that supply the group version, network message number and
        /// dataset class ID which the Accept* methods match against.
        /// </summary>
        [NotNull]
        public UadpDataSetReaderMessageDataType UadpDataSetReaderMessageData { get; }

        /// <inheritdoc />
        public override bool AcceptDataSetClassId(object publisherId, Guid dataSetClassId)
        {
            // An empty configured DataSetClassId accepts any class ID. Otherwise the message's
            // class ID must equal it exactly, and in both cases the base check must pass too.
            return
                base.AcceptDataSetClassId(publisherId, dataSetClassId) &&
                (((Guid)UadpDataSetReaderMessageData.DataSetClassId).IsEmpty() ||
                (dataSetClassId == (Guid)UadpDataSetReaderMessageData.DataSetClassId));
        }

        /// <inheritdoc />
        public override bool AcceptGroup(object publisherId, ushort writerGroupId, uint groupVersion, ushort networkMessageNumber)
        {
            // Each configured value of zero is a wildcard. With WriterGroupId 5, GroupVersion 0
            // and NetworkMessageNumber 0, a message from writer group 5 passes at any group
            // version and message number. A message from writer group 6 is rejected by the next
            // check.
            if (!base.AcceptGroup(publisherId, writerGroupId, groupVersion, networkMessageNumber))
                return false;

            if ((DataSetReaderData.WriterGroupId != 0) && (writerGroupId != DataSetReaderData.WriterGroupId))
                return false;

            if ((UadpDataSetReaderMessageData.GroupVersion != 0) && (groupVersion != UadpDataSetReaderMessageData.GroupVersion))
                return false;

            if ((UadpDataSetReaderMessageData.NetworkMessageNumber != 0) &&
                (networkMessageNumber != UadpDataSetReaderMessageData.NetworkMessageNumber))
                return false;

            return true;
        }

        /// <inheritdoc />
        public override bool AcceptNetworkMessageType(byte networkMessageType)
        {
            // We only want to accept dataset messages.
            return base.AcceptNetworkMessageType(networkMessageType) && (networkMessageType == 0);
        }

        /// <inheritdoc />
        public override bool AcceptPromotedFields(object publisherId, ushort writerGroupId, uint groupVersion,
            DataSetMetaDataType dataSetMetaData, Dictionary<ushort, object> fieldValues)
        {
            // The filter lists expected values keyed by names that hold a field index. Each usable
            // entry is compared with the value at that index in fieldValues, and any mismatch
            // rejects the message.
            if (!base.AcceptPromotedFields(publisherId, writerGroupId, groupVersion, dataSetMetaData, fieldValues))
                return false;

            if (_promotedFieldsFilter == null)
                return true;

            if (fieldValues == null)
                return true;

            foreach (var keyValuePair in _promotedFieldsFilter)
            {
                var promotedFieldName = keyValuePair.Key;
                // Entries are skipped without affecting the result when the key is null, the
                // namespace index is not 0, or IndexedNameUtilities cannot parse the name as an
                // index.
                if (promotedFieldName == null)
                    continue;

                if (promotedFieldName.NamespaceIndex != 0)
                    continue;

                var name = promotedFieldName.Name ?? string.Empty;
                if (!IndexedNameUtilities.TryParseIndexFromName(name, out var promotedFieldNameIndex))
                    continue;

                if ((promotedFieldNameIndex > ushort.MaxValue) || (!fieldValues.TryGetValue((ushort)promotedFieldNameIndex, out var fieldValue)))
                    return true;

                // Equals compares boxed values, so a filter value must match the decoded field in
                // type as well as value. For example, an int 5 does not equal a ushort 5.
                if (!Equals(fieldValue, keyValuePair.Value))
                    return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override bool AcceptPublisherId(object publisherId)
        {
            // A null configured PublisherId accepts any publisher that passes the base check.
            // Otherwise PublisherIdsEqual decides.
            return
                base.AcceptPublisherId(publisherId) &&
                ((DataSetReaderData.PublisherId.Value == null) ||
                PublisherIdsEqual(publisherId, DataSetReaderData.PublisherId.Value));
        }

        /// <inheritdoc />
        public override bool AcceptSecurity(object publisherId, bool signed, bool encrypted)
        {
            if (!base.AcceptSecurity(publisherId, signed, encrypted))
                return false;

            // The two header flags map to a mode. Signed and encrypted gives SignAndEncrypt,
            // signed alone gives Sign, and unsigned gives None even when the encrypted flag is
            // set. The message must match the effective mode of the reader and its group exactly,
            // so a reader configured for None rejects a signed message as well.
            var messageSecurityMode = (signed ? encrypted ? MessageSecurityMode.SignAndEncrypt : MessageSecurityMode.Sign : MessageSecurityMode.None);
            var effectiveMessageSecurityMode = DataSetReaderData.GetEffectiveSecurityMode(ReaderGroupData);
            return messageSecurityMode == effectiveMessageSecurityMode;
        }

        /// <inheritdoc />
        public override void ForceKeyReset(object publisherId, ushort writerGroupId, ushort dataSetWriterId, bool state,
            uint securityTokenId)
        {
            base.ForceKeyReset(publisherId, writerGroupId, dataSetWriterId, state, securityTokenId);

            // After base handling, the security key provider is told to reset keys only when the
            // reader or its group resolves to a non-empty security group ID.
            var securityGroupId = DataSetReaderData.GetEffectiveSecurityGroupId(ReaderGroupData);
            if (string.IsNullOrEmpty(securityGroupId))
                return;

            SecurityKeyProviderControl.ForceKeyReset(securityGroupId, state, securityTokenId);
        }

        /// <inheritdoc />
        public override ValueResult<DataSetMetaDataType> ObtainDataSetMetaData(object publisherId,
            Guid dataSetClassId, ushort writerGroupId, uint groupVersion, ushort dataSetWriterId)
        {
            // The configured metadata counts as absent when name, description, fields, class ID
            // and both version parts are all at their defaults. If any of them is set, for example
            // one field defined, the metadata is returned as is.
            var dataSetMetaData = DataSetReaderData.DataSetMetaData;
            if (dataSetMetaData.Name == null && dataSetMetaData.Description == null && dataSetMetaData.Fields.Count == 0 &&
                dataSetMetaData.DataSetClassId == Uuid.Empty &&
                dataSetMetaData.ConfigurationVersion.MajorVersion == 0 &&
                dataSetMetaData.ConfigurationVersion.MinorVersion == 0)
            {
                return ValueResult.Failure<DataSetMetaDataType>(
                    new CustomException(
                        $"The toolkit UADP NetworkMessage processor does not have DataSetMetaData available " +
                        $"(publisher ID: {publisherId}, writer group ID: {writerGroupId}, dataset writer ID: {dataSetWriterId}). " +
                        $"The metadata is needed to parse dataset messages that use RawData field encoding, or to interpret promoted fields."));
            }

            return ValueResult.Success(dataSetMetaData);
        }

        /// <inheritdoc />
        public override ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(object publisherId,
            ushort writerGroupId, ushort dataSetWriterId, uint securityTokenId)
        {
            var securityGroupId = DataSetReaderData.GetEffectiveSecurityGroupId(ReaderGroupData);
            var securityKeyServices = DataSetReaderData.GetEffectiveSecurityKeyServices(ReaderGroupData);

            // An empty or missing group ID fails immediately, before any key lookup. The failure
            // message names the publisher, writer group and dataset writer.
            if (string.IsNullOrEmpty(securityGroupId))
            {
                var exception = new CustomException($"OPC UA PubSub security group ID is not configured in the " +
                                              $"dataset reader or reader group (publisher ID {publisherId}, " +
                                              $"writer group ID {writerGroupId}, dataset writer ID {dataSetWriterId}). " +
                                              $"The security group ID is needed to verify the message signatures " +
                                              $"and/or decrypt the message payload.");
                return ValueResult.Failure<ReceiverSecurityMethods>(exception);
            }

            var securityMethodsResult = ObtainReceiverSecurityMethods(securityKeyServices, securityGroupId,
                securityTokenId);
            // On failure, a detail naming the formatted publisher ID, writer group and dataset
            // writer is added to the result's exception. The same result object is then returned.
            if (!securityMethodsResult.Succeeded)
            {
                securityMethodsResult.Exception.AddDetail(
                    $"Publisher ID {PubSubUtilities.FormatPublisherId(publisherId)}, " +
                    $"writer group ID {writerGroupId}, dataset writer ID {dataSetWriterId}.");
            }
            return securityMethodsResult;
        }

        /// <inheritdoc />
        public override bool ShouldParsePromotedFields(object publisherId, ushort writerGroupId,
            uint groupVersion)
        {
            return false;
        }

        /// <summary>
        /// BITE
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<DataEventArgs<(PubSubConnectionDataType pubSubConnectionData,
                ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)>>
            Error;

        /// <summary>
        /// BITE
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<DataEventArgs<(PubSubConnectionDataType pubSubConnectionData,
                ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)>>
            ErrorCleared;

        /// <inheritdoc />
        protected override UadpDataSetPayloadProcessor CreateUadpDataSetPayloadProcessor()
        {
            // The payload processor receives this instance and the reordering area size from the
            // reader properties. Reading ReorderingAreaSize here evaluates its lazy value if no
            // earlier read has done so.
            return new ToolkitUadpDataSetPayloadProcessor(this) {ReorderingAreaSize = ReorderingAreaSize};
        }

        /// <inheritdoc />
        protected override void OnMessageReceiveTimeout(long messageInterval)
        {
            base.OnMessageReceiveTimeout(messageInterval);

            // A messageInterval of -1 means no message arrived at all within the timeout. Any
            // other value is the measured interval of a late message: for example, 2500 against a
            // timeout of 2000 produces the "received after" text. The error goes to the sink
            // first, and then Error is raised with the same connection, group and reader
            // configuration.
            var operationResult = OperationResult.Failure(
                new CustomException(messageInterval != -1
                    ? $"Dataset message received after the message receive timeout period ({messageInterval} > {MessageReceiveTimeout} milliseconds)."
                    : $"No dataset message received within message receive timeout period ({MessageReceiveTimeout} milliseconds)."));

            _dataSink.OnError(operationResult, PubSubConnectionData, ReaderGroupData, DataSetReaderData);

            var dataEventArgs = new DataEventArgs<(PubSubConnectionDataType pubSubConnectionData,
                ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)>(
                (PubSubConnectionData, ReaderGroupData, DataSetReaderData));
            Error?.Invoke(this, dataEventArgs);
        }

        /// <inheritdoc />
        protected override void OnMessageReceiveTimeoutCleared()
        {
            base.OnMessageReceiveTimeoutCleared();

            // ErrorCleared carries the same configuration triple as Error, so a handler can match
            // the two.
            var dataEventArgs = new DataEventArgs<(PubSubConnectionDataType pubSubConnectionData,
                ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)>((PubSubConnectionData,
                ReaderGroupData, DataSetReaderData));
            ErrorCleared?.Invoke(this, dataEventArgs);
        }

        /// <inheritdoc />
        protected override void OnParseFailure(OperationResult operationResult)
        {
            base.OnParseFailure(operationResult);

            // Report error
            ReportParsingError(operationResult);
        }

        /// <inheritdoc />
        protected override void OnUnsupportedNetworkMessageType(byte networkMessageType, object origin)
        {
            base.OnUnsupportedNetworkMessageType(networkMessageType, origin);

            // Report error
            var operationResult =
                OperationResult.Failure(
                    new CustomException(
                        $"Unsupported network message type ({networkMessageType}) originating from \"{origin}\" ({origin.GetType().Name}) in toolkit UADP NetworkMessage processor."));
            ReportParsingError(operationResult);
        }

        /// <summary>
        /// BITE
        /// </summary>
        protected void ReportParsingError([NotNull] OperationResult operationResult)
        {
        }

        /// <summary>
        /// BITE
        /// </summary>
        internal bool AcceptDataSetPayloadConfigurationVersion(uint majorVersion, uint minorVersion)
        {
            // A missing metadata or configuration version yields 0, and 0 in either part accepts
            // any value. With an expected version of 3.0, a payload at 3.7 passes and one at 4.0
            // is rejected.
            var expectedMajorVersion = DataSetReaderData.DataSetMetaData?.ConfigurationVersion?.MajorVersion ?? 0;
            var expectedMinorVersion = DataSetReaderData.DataSetMetaData?.ConfigurationVersion?.MinorVersion ?? 0;
            return
                (expectedMajorVersion == 0 || majorVersion == expectedMajorVersion) &&
                (expectedMinorVersion == 0 || minorVersion == expectedMinorVersion);
        }

        /// <summary>
        /// BITE
        /// </summary>
        internal bool AcceptDataSetPayloadDataSetWriterId(ushort dataSetWriterId)
        {
            // A configured DataSetWriterId of 0 accepts every dataset writer. Otherwise the IDs
            // must match.
            return DataSetReaderData.DataSetWriterId == 0 || dataSetWriterId == DataSetReaderData.DataSetWriterId;
        }

        /// <summary>
        /// BITE
        /// </summary>
        internal bool AcceptDataSetPayloadDataSetMessageType(byte dataSetMessageType)
        {
            return true;
        }

        /// <summary>
        /// BITE
        /// </summary>
        internal void ProcessDataDeltaFrameMessage([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetMessage uadpDataSetMessage,
            [NotNull] UadpDataDeltaFrameMessage uadpDataDeltaFrameMessage)
        {
            // Delta frames already carry values keyed by field index, so those values go into
            // DataSetData unchanged. The three trailing flags passed to OnDataSet differ by
            // message kind: true, false, true here; true, false, false for key frames; false,
            // true, false for events.
            var dataSetData = new DataSetData(uadpNetworkMessage, uadpDataSetMessage,
                uadpDataDeltaFrameMessage.DataSetMetaData, uadpDataDeltaFrameMessage.FieldDataValueDictionary);
            _dataSink.OnDataSet(PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                dataSetData, true, false, true);
        }

        /// <summary>
        /// BITE
        /// </summary>
        internal void ProcessDataKeyFrameMessage([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetMessage uadpDataSetMessage,
            [NotNull] UadpDataKeyFrameMessage uadpDataKeyFrameMessage)
        {
            // Field values are keyed by their position in the key frame, so fields [a, b, c]
            // become {0: a, 1: b, 2: c}.
            var fieldDataValueDictionary =
                uadpDataKeyFrameMessage.DataSetFields.Select((dataValue, i) => (dataValue, i))
                    .ToDictionary(source => (ushort) source.i, source => source.dataValue);
            var dataSetData = new DataSetData(uadpNetworkMessage, uadpDataSetMessage,
                uadpDataKeyFrameMessage.DataSetMetaData, fieldDataValueDictionary);
            _dataSink.OnDataSet(PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                dataSetData, true, false, false);
        }

        /// <summary>
        /// BITE
        /// </summary>
        internal void ProcessEventMessage([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetMessage uadpDataSetMessage,
            [NotNull] UadpEventMessage uadpEventMessage)
        {
            var fieldDataValueDictionary =
                uadpEventMessage.DataSetFields.Select((dataValue, i) => (dataValue, i))
                    .ToDictionary(source => (ushort) source.i, source => source.dataValue);
            // Event fields are keyed by position in the same way, and the metadata is passed as
            // null.
            var dataSetData = new DataSetData(uadpNetworkMessage, uadpDataSetMessage, null,
                fieldDataValueDictionary);
            _dataSink.OnDataSet(PubSubConnectionData, ReaderGroupData, DataSetReaderData,
                dataSetData, false, true, false);
        }

        /// <summary>
        /// BITE
        /// </summary>
        internal void ProcessKeepAliveMessage([NotNull] UadpNetworkMessage uadpNetworkMessage,
            [NotNull] UadpDataSetMessage uadpDataSetMessage,
            [NotNull] UadpKeepAliveMessage uadpKeepAliveMessage)
        {
            // Keepalive messages are not needed.
        }

        /// <summary>
        /// BITE
        /// </summary>
        internal void ReportProcessingError([NotNull] object source, [NotNull] OperationResult operationResult)
        {
            // Failures from per-message processors such as the keep-alive processor reach the sink
            // with this reader's configuration, in the same way as receive timeouts.
            _dataSink.OnError(operationResult, PubSubConnectionData, ReaderGroupData, DataSetReaderData);
        }

        /// <summary>
        /// BITE
        /// </summary>
        [NotNull]
        private ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(
            [NotNull] EndpointDescriptionCollection securityKeyServices, [NotNull] string securityGroupId,
            uint securityTokenId)
        {
            return SecurityMethodsProvider.ObtainReceiverSecurityMethods(securityGroupId, securityTokenId);
        }
    }
}
