/*
 * Answers a JSON PubSub message parser's questions for one DataSetReader: whether a message's
 * type, writer group, writer, data set index and metadata version pass the reader's filters, and
 * which content masks and default message type to decode with. Filter values come from the reader
 * configuration passed in and from custom properties built from it at construction, and none of
 * this state changes afterwards. In capture mode, every message type passes and data set field
 * values are left unparsed. Publisher ID strings are converted to the type of the configured
 * PublisherId, and failures and rejections are written to a shared trace source, prefixed with a
 * per-instance lineage identifier.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json;
using BriviNex.BaseLib.OperationModel;
using Opc.Ua;

/// <summary>
/// JSON network message parsing callbacks for DataPlane RPC.
/// </summary>
internal class ToolkitDataPlaneJsonMessageParserCallbacks : IJsonMessageParserCallbacks, ITraceable
{
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.Toolkit.ToolkitDataPlaneJsonMessageParserCallbacks";

    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitDataPlaneJsonMessageParserCallbacks([NotNull]
        DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull]
        ReaderGroupDataType readerGroupData, [NotNull]
        DataSetReaderDataType dataSetReaderData, [NotNull]
        JsonDataSetReaderMessageDataType jsonDataSetReaderMessageData, bool captureMode)
    {
        CaptureMode = captureMode;
        DataSetReaderData = dataSetReaderData;
        JsonDataSetReaderMessageData = jsonDataSetReaderMessageData;
        ReaderGroupData = readerGroupData;
        // Derived from the schema header and reader data, this supplies the DataSetIndex,
        // DataSetWriterName, WriterGroupName and AssumeTopicTree values that the Accept methods
        // filter on.
        ToolkitDataSetReaderDataCustomProperties =
            new ToolkitDataSetReaderDataCustomProperties(dataTypeSchemaHeader, dataSetReaderData);
    }

    /// <inheritdoc/>
    public bool ShouldParseDataSetDataFields
    {
        get
        {
            // Capture mode turns field decoding off, while metadata and discovery bodies are still
            // parsed.
            return !CaptureMode;
        }
    }

    /// <inheritdoc/>
    public bool ShouldParseDataSetMetaData
    {
        get { return true; }
    }

    /// <inheritdoc/>
    public bool ShouldParseDiscoveryMessageBodies
    {
        get { return true; }
    }

    /// <inheritdoc/>
    public bool AcceptDataSetIndex(object? publisherId, Guid dataSetClassId, int dataSetIndex)
    {
        // A negative configured index disables this filter. For example, a configured -1 accepts
        // any index, while a configured 2 accepts only index 2.
        var result = ToolkitDataSetReaderDataCustomProperties.DataSetIndex < 0 ||
                     dataSetIndex == ToolkitDataSetReaderDataCustomProperties.DataSetIndex;
        return result;
    }

    /// <inheritdoc/>
    public bool AcceptDataSetMessageType(object? publisherId, ushort dataSetWriterId, string? dataSetWriterName,
        JsonDataSetMessageType jsonDataSetMessageType)
    {
        return true;
    }

    /// <inheritdoc/>
    public bool AcceptDataSetWriterId(object? publisherId, Guid dataSetClassId, ushort dataSetWriterId)
    {
        // A configured writer ID of 0 acts as a wildcard. With 5 configured, only messages from
        // writer 5 pass.
        return DataSetReaderData.DataSetWriterId == 0 || dataSetWriterId == DataSetReaderData.DataSetWriterId;
    }

    /// <inheritdoc/>
    public bool AcceptDataSetWriterName(object? publisherId, Guid dataSetClassId, ushort dataSetWriterId,
        string? dataSetWriterName)
    {
        // Because && binds tighter than ||, a message passes when no name is configured, when the
        // names match exactly (ordinal, case-sensitive), or when AssumeTopicTree is set and the
        // message carries no name at all.
        var result =
            String.IsNullOrEmpty(ToolkitDataSetReaderDataCustomProperties.DataSetWriterName) ||
            dataSetWriterName == ToolkitDataSetReaderDataCustomProperties.DataSetWriterName ||
            ToolkitDataSetReaderDataCustomProperties.AssumeTopicTree && String.IsNullOrEmpty(dataSetWriterName);
        return result;
    }

    /// <inheritdoc/>
    public bool AcceptMetaDataVersion(object? publisherId, Guid dataSetClassId, ushort dataSetWriterId,
        string? dataSetWriterName, uint majorVersion, uint minorVersion)
    {
        // A missing metadata or configuration version yields 0 below, which disables that part of
        // the check.
        var dataSetMetaData = DataSetReaderData.DataSetMetaData;
        var configurationVersion = dataSetMetaData?.ConfigurationVersion;
        var wantedMajorVersion = configurationVersion?.MajorVersion ?? 0;
        var wantedMinorVersion = configurationVersion?.MinorVersion ?? 0;
        // The major version must match exactly, and the minor version must be at least the wanted
        // one. With 3.5 wanted, 3.5 and 3.7 pass, while 3.4 and 4.6 are rejected.
        var result = (wantedMajorVersion == 0 || majorVersion == wantedMajorVersion) &&
                     (wantedMinorVersion == 0 || minorVersion >= wantedMinorVersion);
        return result;
    }

    /// <inheritdoc/>
    public bool AcceptMessageType(string? messageType)
    {
        // Capture mode lets every message type through, including a null type.
        if (CaptureMode) return true;
        // Otherwise only these two exact strings pass, and a null message type is rejected.
        var result = Equals(messageType, "ua-data") ||
                     Equals(messageType, "ua-metadata");
        return result;
    }

    /// <inheritdoc/>
    public bool AcceptStatus(object? publisherId, Guid dataSetClassId, ushort dataSetWriterId,
        string? dataSetWriterName, uint status)
    {
        return true;
    }

    /// <inheritdoc/>
    public bool AcceptWriterGroupName(object? publisherId, string? writerGroupName)
    {
        // Uses the same three-way rule as AcceptDataSetWriterName, applied to the writer group
        // name.
        var result = String.IsNullOrEmpty(ToolkitDataSetReaderDataCustomProperties.WriterGroupName) ||
                     writerGroupName == ToolkitDataSetReaderDataCustomProperties.WriterGroupName ||
                     ToolkitDataSetReaderDataCustomProperties.AssumeTopicTree && String.IsNullOrEmpty(writerGroupName);
        return result;
    }

    /// <inheritdoc/>
    public DataSetFieldContentMask GetDataSetFieldContentMask(object? publisherId, Guid dataSetClassId, ushort dataSetWriterId, string? dataSetWriterName)
    {
        // The cast goes through int because the configuration enum and the parser enum are
        // different types, so the flag bits are carried over numerically.
        return (DataSetFieldContentMask)(int) DataSetReaderData.DataSetFieldContentMask;
    }

    /// <inheritdoc/>
    public JsonDataSetMessageContentMask GetDataSetMessageContentMask(object? publisherId, Guid dataSetClassId)
    {
        return (JsonDataSetMessageContentMask)(int) JsonDataSetReaderMessageData.DataSetMessageContentMask;
    }

    /// <inheritdoc/>
    public JsonDataSetMessageType GetDefaultDataSetMessageType(object? publisherId, int dataSetMessageIndex,
        ushort dataSetWriterId, string? dataSetWriterName)
    {
        // Every data set message whose type is not stated in the message is treated as a key
        // frame.
        return JsonDataSetMessageType.KeyFrame;
    }

    /// <inheritdoc/>
    public bool GetMultipleNetworkMessages() => false;

    /// <inheritdoc/>
    public JsonNetworkMessageContentMask GetNetworkMessageContentMask()
    {
        // The value is reinterpreted numerically through int, as with the other masks.
        return (JsonNetworkMessageContentMask)(int)JsonDataSetReaderMessageData.NetworkMessageContentMask;
    }

    /// <inheritdoc/>
    public object? IngestPublisherId(string? publisherIdString)
    {
        if (publisherIdString is null) return null;
        // The target type is taken from the value held in the configured PublisherId, so an empty
        // configured ID leaves the string as it is.
        var publisherIdType = DataSetReaderData.PublisherId.Value?.GetType();
        if (publisherIdType is null) return publisherIdString;
        // A non-null return from TryChangeType is treated as a failed conversion, and the raw
        // string is then returned instead of a converted value.
        if (ConvertUtilities.TryChangeType(publisherIdString, publisherIdType, CultureInfo.InvariantCulture,
                out var publisherIdObject) != null) return publisherIdString;
        return publisherIdObject;
    }

    /// <inheritdoc/>
    public void OnDataSetFailure(object? publisherId, Guid dataSetClassId, OperationResult operationResult) =>
        TraceSource.TraceEvent(TraceEventType.Warning, 0, "{0:B} DataSet failure ({1}, {2}): {3}",
            TracingLineage, publisherId, dataSetClassId, operationResult);


    /// <inheritdoc/>
    public void OnDataSetRejected(
        object? publisherId, Guid dataSetClassId,
        JsonDataSetMessageRejectionReasons rejectionReason, object? info)
    {
        // Rejections are traced at Information level, and failures at Warning level. The trace
        // source attributes name "Error" as the default switch level.
        TraceSource.TraceEvent(TraceEventType.Information, 0,
            "{0:B} DataSet rejected ({1}, {2}) '{3}': {4}", TracingLineage, publisherId,
            dataSetClassId, rejectionReason, info);
    }

    /// <inheritdoc/>
    public void OnMetaDataFailure(object? publisherId, Guid dataSetClassId,
        uint majorVersion, uint minorVersion, OperationResult operationResult)
    {
        // The version numbers are included so that a failure can be matched to the metadata
        // version that was being decoded.
        TraceSource.TraceEvent(TraceEventType.Warning, 0,
            "{0:B} MetaData failure ({1}, {2}, {3}, {4}): {5}", TracingLineage,
            publisherId, dataSetClassId, majorVersion, minorVersion, operationResult);
    }

    /// <summary>Whether the callbacks operate in capture mode.</summary>
    protected bool CaptureMode { get; }

    /// <summary>DataSetReader object.</summary>
    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }

    /// <summary>Own JSON message data.</summary>
    [NotNull]
    protected JsonDataSetReaderMessageDataType JsonDataSetReaderMessageData { get; }

    /// <summary>Own reader group data.</summary>
    [NotNull]
    protected ReaderGroupDataType ReaderGroupData { get; }

    /// <summary>Toolkit-specific properties.</summary>
    [NotNull]
    protected ToolkitDataSetReaderDataCustomProperties ToolkitDataSetReaderDataCustomProperties { get; }

    /// <inheritdoc/>
    public Luid TracingLineage { get; } = Luid.NewLuid();

    /// <summary>
    /// Trace source. Never <c>null</c>.
    /// </summary>
    [NotNull]
    [Switch("BriviNex.EasyOpc.UA.Toolkit.ToolkitDataPlaneJsonMessageParserCallbacks", typeof(SourceSwitch),
        SwitchDescription = "JSON network message parser callbacks.")]
    [SwitchDefault("BriviNex.EasyOpc.UA.Toolkit.ToolkitDataPlaneJsonMessageParserCallbacks",
        "Error")]
    [TraceSource("BriviNex.EasyOpc.UA.Toolkit.ToolkitDataPlaneJsonMessageParserCallbacks")]
    private static TraceSource TraceSource { get; } =
        TraceSourceManager.Instance.ProtectedGetTraceSource(
            "BriviNex.EasyOpc.UA.Toolkit.ToolkitDataPlaneJsonMessageParserCallbacks");
}
