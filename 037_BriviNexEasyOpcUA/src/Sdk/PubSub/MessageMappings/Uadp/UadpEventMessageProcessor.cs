/*
 * Overrides the inherited Process step to decode a dataset message's MessageData into an event
 * message with one lazily created parser. A failed parse goes to OnParseFailure. A successful
 * parse goes to ProcessMessage along with the network and dataset messages. Both hooks are empty
 * virtual methods for subclasses to fill in.
 */
using JetBrains.Annotations;
using System;
using System.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpEventMessageProcessor : UadpDataSetMessageProcessor
    {
        [NotNull]
        private readonly Lazy<UadpEventMessageParser> _lazyUadpEventMessageParser;

        // self
        public UadpEventMessageProcessor()
        {
            // The factory runs on first parse rather than during construction, so an override can
            // rely on subclass state, and Lazy keeps one parser.
            _lazyUadpEventMessageParser = new Lazy<UadpEventMessageParser>(CreateUadpEventMessageParser);
        }

        // methods
        [NotNull]
        protected virtual UadpEventMessageParser CreateUadpEventMessageParser()
        {
            return new UadpEventMessageParser();
        }

        [NotNull]
        protected UadpEventMessageParser GetUadpEventMessageParser()
        {
            return _lazyUadpEventMessageParser.Value;
        }

        protected virtual void OnParseFailure([NotNull] OperationResult operationResult)
        {
        }

        protected override void Process(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage)
        {
            // The body is read from MessageData in place through a non-writable stream, which is
            // disposed on both exit paths.
            using (MemoryStream payloadStream = new MemoryStream(uadpDataSetMessage.MessageData, false))
            {
                // Encoding flags, timestamp, picoseconds and status come from the dataset
                // message's already decoded header and go to the parser beside the body stream,
                // not from the stream itself.
                ValueResult<UadpEventMessage> parseResult = GetUadpEventMessageParser().Parse(uadpDataSetMessage.EncodingFlags,
                    uadpDataSetMessage.Timestamp, uadpDataSetMessage.Picoseconds, uadpDataSetMessage.Status, payloadStream);

                if (!parseResult.Succeeded)
                {
                    OnParseFailure(parseResult);
                    return;
                }

                UadpEventMessage uadpEventMessage = parseResult.Value;

                // All three objects go to the hook, so an override sees the network and dataset
                // headers as well as the decoded event.
                ProcessMessage(uadpNetworkMessage, uadpDataSetMessage, uadpEventMessage);
            }
        }

        protected virtual void ProcessMessage(
            [NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMessage uadpDataSetMessage,
            [NotNull] UadpEventMessage uadpEventMessage)
        {
        }
    }
}
