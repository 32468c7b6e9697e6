/*
 * Parses the payload of a UADP discovery announcement network message and forwards the result to a
 * callback chosen by the announcement's runtime type. OnNext calls Process, which reports messages
 * that have no payload buffer and parses the rest with the parser from the virtual Create method.
 * Process adds details to parse failures and reports them, and otherwise calls ProcessMessage.
 * Completion and error notifications are ignored.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;
using System.IO;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpDiscoveryAnnouncementPayloadProcessor: MessageProcessor,
    IObserver<(long TickReceivedOrGenerated, DateTimeOffset DateTimeOffsetReceivedOrGenerated, object Origin, UadpNetworkMessage Message)>
{
    public UadpDiscoveryAnnouncementPayloadProcessor([NotNull] IUadpDiscoveryAnnouncementPayloadParserCallbacks uadpDiscoveryAnnouncementPayloadParserCallbacks, 
        [NotNull] IUadpDiscoveryAnnouncementPayloadProcessorCallbacks uadpDiscoveryAnnouncementPayloadProcessorCallbacks)
    {
        this.UadpDiscoveryAnnouncementPayloadProcessorCallbacks = uadpDiscoveryAnnouncementPayloadProcessorCallbacks;
        this.UadpDiscoveryAnnouncementPayloadParserCallbacks = uadpDiscoveryAnnouncementPayloadParserCallbacks;
        // The parser comes from the virtual Create method through this wrapper, and
        // GetUadpDiscoveryAnnouncePayloadParser reads its Value, so a subclass can supply its own
        // parser.
        _initializeUadpDiscoveryAnnouncePayloadParser = new Initialize<UadpDiscoveryAnnouncementPayloadParser>(CreateUadpDiscoveryAnnouncePayloadParser);
    }

    [NotNull]
    private readonly Initialize<UadpDiscoveryAnnouncementPayloadParser> _initializeUadpDiscoveryAnnouncePayloadParser;

    public int LastProcessedSequenceNumber { get; }

    [NotNull]
    public IUadpDiscoveryAnnouncementPayloadParserCallbacks UadpDiscoveryAnnouncementPayloadParserCallbacks { get; }

    [NotNull]
    public IUadpDiscoveryAnnouncementPayloadProcessorCallbacks UadpDiscoveryAnnouncementPayloadProcessorCallbacks { get; }

    #region // CreateUadpDiscoveryAnnouncePayloadParser

    [NotNull]
    protected virtual UadpDiscoveryAnnouncementPayloadParser CreateUadpDiscoveryAnnouncePayloadParser()
    {
        return new UadpDiscoveryAnnouncementPayloadParser();
    }
    #endregion
    #region // GetUadpDiscoveryAnnouncePayloadParser

    [NotNull]
    protected UadpDiscoveryAnnouncementPayloadParser GetUadpDiscoveryAnnouncePayloadParser()
    {
        return _initializeUadpDiscoveryAnnouncePayloadParser.Value;
    }
    #endregion

    /// <summary>
    /// A type-pattern switch over five announcement kinds. Anything else, including a derived type
    /// not listed here, goes to OnUnknownMessageType with its runtime type.
    /// </summary>
    protected virtual void ProcessMessage([NotNull] UadpNetworkMessage uadpNetworkMessage, 
        [NotNull] UadpDiscoveryAnnouncementMessage uadpDiscoveryAnnouncementMessage)
    {
        switch (uadpDiscoveryAnnouncementMessage)
        {
            case UadpServerEndpointsAnnouncementMessage message:
                this.UadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnServerEndpointsMessage(uadpNetworkMessage, message);
                break;
            case UadpDataSetMetaDataAnnouncementMessage message:
                this.UadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnDataSetMetaDataMessage(uadpNetworkMessage, message);
                break;
            case UadpDataSetWriterConfigurationAnnouncementMessage message:
                this.UadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnDataSetWriterConfigurationMessage(uadpNetworkMessage, message);
                break;
            case UadpPubSubConnectionConfigurationAnnouncementMessage message:
                this.UadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnPubSubConnectionConfigurationMessage(uadpNetworkMessage, message);
                break;
            case UadpOpcUAApplicationInformationAnnouncementMessage message:
                this.UadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnOpcUAApplicationInformationMessage(uadpNetworkMessage, message);
                break;
            default:
                this.UadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnUnknownMessageType(uadpDiscoveryAnnouncementMessage.GetType());
                break;
        }
    }

    #region // Process

    private void Process((long TickReceivedOrGenerated, DateTimeOffset DateTimeOffsetReceivedOrGenerated, object Origin, UadpNetworkMessage Message) input)
    {
        var message = input.Message;
        var buffer = message.Payload;
        // A missing payload buffer goes to OnUnparsedAnnouncement instead of the parser.
        if (buffer is null)
        {
            this.UadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnUnparsedAnnouncement(message);
            return;
        }

        using (var stream = new MemoryStream(buffer, false))
        {
            var payloadParser = this.GetUadpDiscoveryAnnouncePayloadParser();
            var operationResult = payloadParser.Parse(message.TickReceivedOrGenerated, message.DateTimeOffsetReceivedOrGenerated, 
                message.Origin, stream, UadpDiscoveryAnnouncementPayloadParserCallbacks, true);
            if (!operationResult.Succeeded)
            {
                // The exception gets the origin and publisher id, then the buffer and bytes
                // consumed while the stream is still open. The locators carry only the publisher
                // id, with 0 for the writer group and writer.
                AddOriginAndPublisherId(operationResult.Exception, message.Origin, message.PublisherId);
                AddBufferAndBytesConsumed(operationResult.Exception, buffer, stream);
                this.UadpDiscoveryAnnouncementPayloadProcessorCallbacks.OnParseFailure(message.TickReceivedOrGenerated, message.DateTimeOffsetReceivedOrGenerated,
                    this, payloadParser, operationResult, new PubSubLocators(message.PublisherId, 0, 0));
                return;
            }

            var uadpDiscoveryAnnouncementMessage = operationResult.Value;
            // ProcessMessage runs inside the using block, so the callbacks are invoked while the
            // payload stream is still open.
            this.ProcessMessage(message, uadpDiscoveryAnnouncementMessage);
        }
    }
    #endregion

    #region // IObserver<...> methods

    /// <summary>
    /// Completion and errors are ignored; only OnNext does any work.
    /// </summary>
    public void OnCompleted() {}
    public void OnError(Exception error) { }
    public void OnNext((long TickReceivedOrGenerated, DateTimeOffset DateTimeOffsetReceivedOrGenerated, object Origin, UadpNetworkMessage Message) value) => Process(value);

    #endregion
}
