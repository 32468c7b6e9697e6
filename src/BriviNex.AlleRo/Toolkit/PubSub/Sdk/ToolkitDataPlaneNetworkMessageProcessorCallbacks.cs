/*
 * Handles the callbacks that a PubSub network message processor makes for one dataset reader. It
 * filters message origins against a filter taken from the reader's custom properties, and passes
 * parse failures to the transport's data sink. When a capture sink was supplied, it also turns
 * each raw transport message and each parsed network message into a capture notification. The
 * constructor fixes all context once: transport, reader group, dataset reader, mapping name and
 * the parsed custom properties. Every callback after that only reads this state. Each capture
 * notification pairs a header, built from both mapping names and the message origin, with either
 * the raw buffer or the parsed payload.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub.Services;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using System;
using System.Runtime.InteropServices;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Data plane network message processor callbacks optimized for toolkit implementation.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class ToolkitDataPlaneNetworkMessageProcessorCallbacks :
    INetworkMessageProcessorCallbacks,
    IParsingErrorCallback
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitDataPlaneNetworkMessageProcessorCallbacks([NotNull] string messageMappingName,
        [NotNull] Transport transport,
        [NotNull] ReaderGroupDataType readerGroupData,
        [NotNull] [ItemCanBeNull] KeyValuePairCollection customProperties,
        [NotNull] DataSetReaderDataType dataSetReaderData,
        [CanBeNull] ICaptureSink captureSink,
        bool captureMode)
    {
        // Validate
        Always.RequiresNotNull(messageMappingName, nameof(messageMappingName));
        // captureSink is not checked, because null is a valid value that turns capturing off.
        Always.RequiresNotNull(transport, nameof(transport));
        Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
        Always.RequiresNotNull(customProperties, nameof(customProperties));
        Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));

        // Save
        this.CaptureMode = captureMode;
        // The sink is tested on every OnNetworkMessage and OnTransportMessage call, so null here
        // disables capture for the life of this instance.
        this.CaptureSink = captureSink;
        this.DataSetReaderData = dataSetReaderData;
        this.MessageMappingName = messageMappingName;
        this.ReaderGroupData = readerGroupData;
        // Transport must be assigned before the custom properties are built, because its
        // DataTypeSchemaHeader is read in the next step.
        this.Transport = transport;

        // Do pre-parsing of custom properties, so that they do not need to be parsed each time at runtime
        this.ToolkitDataSetReaderDataCustomProperties = new ToolkitDataSetReaderDataCustomProperties(
            this.Transport.DataTypeSchemaHeader,
            dataSetReaderData);
    }

    #region Implementation of INetworkMessageProcessorCallbacks

    /// <summary>
    /// Determines if the message origin passes the filter.
    /// </summary>
    public bool AllowMessageOrigin(object origin)
    {
        // Validate
        Always.RequiresNotNull(origin, nameof(origin));

        // A null or empty filter lets every origin through.
        if (string.IsNullOrEmpty(this.ToolkitDataSetReaderDataCustomProperties.MessageOriginFilter))
            return true;

        // Otherwise the origin's string form must equal the filter exactly, using ordinal,
        // case-sensitive comparison; for example, filter "A" rejects an origin whose ToString
        // returns "a".
        return origin.ToString() == this.ToolkitDataSetReaderDataCustomProperties.MessageOriginFilter;
    }

    /// <summary>
    /// Called when the parsing of a network message succeeds.
    /// </summary>
    public void OnNetworkMessage(NetworkMessage networkMessage)
    {
        // Validate
        Always.RequiresNotNull(networkMessage, nameof(networkMessage));

        // Capture, if capturing
        {
            // A parsed message is only captured here, and only when a sink exists; otherwise the
            // call does nothing.
            if (this.CaptureSink is {} captureSink)
            {
                // The notification takes its tick and timestamp from the message itself and is
                // typed NetworkMessage, with the parsed payload.
                var captureNotification = this.CreateCaptureNotification(networkMessage);
                // The sink also receives the connection data from the transport and this
                // instance's reader group and dataset reader, so each capture shows which reader
                // produced it.
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }
        }
    }

    #endregion // Implementation of INetworkMessageProcessorCallbacks

    #region Implementation of IParsingErrorCallback

    /// <summary>
    /// OnParseFailure
    /// </summary>
    public void OnParseFailure(long tick, DateTimeOffset dateTimeOffset, object? target, object? source,
        OperationResult operationResult, PubSubLocators pubSubLocators)
    {
        // target and source are declared nullable, but null for either still throws here.
        Always.RequiresNotNull(target, nameof(target));
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(operationResult, nameof(operationResult));
        Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));

        // The failure goes to the transport's data sink, with the reader context attached; when
        // the transport has no data sink, the failure is dropped.
        this.Transport.DataSink?.OnError(operationResult, this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, pubSubLocators);
    }

    #endregion // Implementation of IParsingErrorCallback
    
    #region Implementation of ITransportMessageCallback
    
    /// <summary>
    /// Called when a transport message is received.
    /// </summary>
    public void OnTransportMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) transportMessage)
    {
        // A negative tick throws ArgumentOutOfRangeException before any capture is attempted.
        Always.Requires<ArgumentOutOfRangeException>(tickReceived >= 0, nameof(tickReceived));
        
        // Capture, if capturing
        {
            // Raw messages use the same sink check as parsed ones, so with capture on, one
            // received message can reach the sink both as TransportMessage and as NetworkMessage.
            if (this.CaptureSink is {} captureSink)
            {
                // The tick and timestamp come from the arguments, and the raw buffer, which may be
                // null, becomes the payload.
                var captureNotification = this.CreateCaptureNotification(tickReceived, dateTimeOffsetReceived, transportMessage);
                captureSink.OnCapture(this.Transport.PubSubConnectionData, this.ReaderGroupData, this.DataSetReaderData, captureNotification);
            }
        }
    }
    
    #endregion // Implementation of ITransportMessageCallback

    #region Other operations
    
    protected bool CaptureMode { get; }

    /// <summary>
    /// Null when no capture is wanted.
    /// </summary>
    [CanBeNull]
    protected ICaptureSink? CaptureSink { get; }

    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }

    [NotNull]
    protected string MessageMappingName { get; }

    [NotNull]
    protected ReaderGroupDataType ReaderGroupData { get; }

    /// <summary>
    /// Built once in the constructor; AllowMessageOrigin reads its MessageOriginFilter on every
    /// call.
    /// </summary>
    [NotNull]
    protected ToolkitDataSetReaderDataCustomProperties ToolkitDataSetReaderDataCustomProperties { get; }

    /// <summary>
    /// Supplies the connection data, data sink and transport mapping name used in notifications and
    /// error reports.
    /// </summary>
    [NotNull]
    protected Transport Transport { get; }

    [NotNull]
    private CaptureNotification CreateCaptureNotification([NotNull] NetworkMessage networkMessage)
    {
        // This overload is for parsed messages and reports them with the NetworkMessage capture
        // type.
        var notificationHeader = this.CreateNotificationHeader(networkMessage);
        return new CaptureNotification(
            networkMessage.TickReceivedOrGenerated,
            networkMessage.DateTimeOffsetReceivedOrGenerated,
            UAPubSubCaptureTypes.NetworkMessage, 
            notificationHeader,
            networkMessage.Payload
        );
    }
    
    [NotNull]
    private CaptureNotification CreateCaptureNotification(long tickReceived, DateTimeOffset dateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) transportMessage)
    {
        // This overload is for raw messages and reports them with the TransportMessage capture
        // type.
        var notificationHeader = this.CreateNotificationHeader(transportMessage);
        return new CaptureNotification(
            tickReceived,
            dateTimeOffsetReceived,
            UAPubSubCaptureTypes.TransportMessage, 
            notificationHeader,
            transportMessage.Buffer
        );
    }
    
    [NotNull]
    private NotificationHeader CreateNotificationHeader([NotNull] NetworkMessage networkMessage)
    {
        // A parsed message also contributes its publisher id, dataset class id and signed and
        // encrypted flags to the header.
        return new NotificationHeader(
            this.Transport.MappingName, 
            networkMessage.Origin, 
            this.MessageMappingName,
            networkMessage.PublisherId,
            networkMessage.DataSetClassId,
            networkMessage.Signed,
            networkMessage.Encrypted,
            networkMessage.Retain,
            networkMessage.Compressed);
    }

    [NotNull]
    private NotificationHeader CreateNotificationHeader((object? Origin, byte[]? Buffer, bool Retain, bool Compressed) transportMessage)
    {
        // A raw message has not been parsed, so its header carries only the mapping names, the
        // origin, and the retain and compressed flags from the transport tuple.
        return new NotificationHeader(
            this.Transport.MappingName, 
            transportMessage.Origin,
            this.MessageMappingName,
            transportMessage.Retain,
            transportMessage.Compressed);
    }

    #endregion // Other operations
}
