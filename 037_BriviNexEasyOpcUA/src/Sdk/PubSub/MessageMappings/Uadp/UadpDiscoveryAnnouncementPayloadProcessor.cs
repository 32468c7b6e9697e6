/*
 * Receives UADP network messages as an observer, decodes each payload into a discovery
 * announcement and routes it to a handler for its type. OnNext hands every tuple to Process, which
 * reads the payload through a read-only stream with one lazily created parser. A failed parse goes
 * to OnParseFailure; a successful one goes to ProcessMessage, which dispatches on the runtime
 * type. Every hook here is an empty virtual method, so subclasses supply the real handling.
 */
using JetBrains.Annotations;
using System;
using System.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpDiscoveryAnnouncementPayloadProcessor : IObserver<(Int64 SequenceNumber, Object Subscription, UadpNetworkMessage Message)>
    {
        /// <summary>
        /// Holds the virtual factory so the parser is built on first use, not in the constructor,
        /// which lets a subclass override run after the subclass's own fields are set; Lazy's
        /// default thread-safe mode yields one shared parser.
        /// </summary>
        [NotNull]
        private readonly Lazy<UadpDiscoveryAnnouncementPayloadParser> _lazyUadpDiscoveryAnnouncePayloadParser;

        // self
        public UadpDiscoveryAnnouncementPayloadProcessor()
        {
            _lazyUadpDiscoveryAnnouncePayloadParser = new Lazy<UadpDiscoveryAnnouncementPayloadParser>(CreateUadpDiscoveryAnnouncePayloadParser);
        }

        // properties
        public Int32 LastProcessedSequenceNumber
        {
            get;
        }

        // methods
        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        /// <summary>
        /// Nothing in this path catches exceptions, so a throw from the parser or a hook reaches
        /// the caller of OnNext.
        /// </summary>
        public void OnNext((Int64 SequenceNumber, Object Subscription, UadpNetworkMessage Message) value)
        {
            Process(value);
        }

        /// <summary>
        /// Override to supply a different parser; it runs at most once, on the first parse.
        /// </summary>
        [NotNull]
        protected virtual UadpDiscoveryAnnouncementPayloadParser CreateUadpDiscoveryAnnouncePayloadParser()
        {
            return new UadpDiscoveryAnnouncementPayloadParser();
        }

        [NotNull]
        protected UadpDiscoveryAnnouncementPayloadParser GetUadpDiscoveryAnnouncePayloadParser()
        {
            return _lazyUadpDiscoveryAnnouncePayloadParser.Value;
        }

        protected virtual void OnParseFailure([NotNull] OperationResult operationResult)
        {
        }

        protected virtual void OnUnknownMessageType([NotNull] Type messageType)
        {
        }

        protected virtual void ProcessMessage(
            [NotNull]UadpNetworkMessage uadpNetworkMessage, 
            [NotNull] UadpDiscoveryAnnouncementMessage uadpDiscoveryAnnouncementMessage)
        {
            // Type patterns are tested top to bottom and the first match wins; a message matching
            // none of the three subtypes falls to the default branch.
            switch (uadpDiscoveryAnnouncementMessage)
            {
                case UadpPublisherEndpointsMessage publisherEndpointsMessage:
                    ProcessPublisherEndpointsMessage(uadpNetworkMessage, publisherEndpointsMessage);
                    break;

                case UadpDataSetMetaDataMessage dataSetMetaDataMessage:
                    ProcessDataSetMetaDataMessage(uadpNetworkMessage, dataSetMetaDataMessage);
                    break;

                case UadpDataSetWriterConfigurationMessage dataSetWriterConfigurationMessage:
                    ProcessDataSetWriterConfigurationMessage(uadpNetworkMessage, dataSetWriterConfigurationMessage);
                    break;

                default:
                    OnUnknownMessageType(typeof(UadpDiscoveryAnnouncementMessage));
                    break;
            }
        }

        protected virtual void ProcessDataSetMetaDataMessage(
            [NotNull]UadpNetworkMessage uadpNetworkMessage,
            [NotNull]UadpDataSetMetaDataMessage uadpDataSetMetaDataMessage)
        {
        }

        protected virtual void ProcessDataSetWriterConfigurationMessage(
            [NotNull]UadpNetworkMessage uadpNetworkMessage,
            [NotNull]UadpDataSetWriterConfigurationMessage uadpDataSetWriterConfigurationMessage)
        {
        }

        protected virtual void ProcessPublisherEndpointsMessage(
            [NotNull]UadpNetworkMessage uadpNetworkMessage,
            [NotNull]UadpPublisherEndpointsMessage uadpPublisherEndpointsMessage)
        {
        }

        private void Process((Int64 SequenceNumber, Object Subscription, UadpNetworkMessage Message) input)
        {
            // Only the Message element is used; the sequence number and subscription are ignored.
            UadpNetworkMessage uadpNetworkMessage = input.Message;
            // Wraps the payload array in a non-writable stream without copying it, and a null
            // Payload throws here before parsing; the using block disposes the stream on the
            // failure return and after dispatch.
            using (MemoryStream payloadStream = new MemoryStream(uadpNetworkMessage.Payload, false))
            {
                // The network message's RequestOrResponseType goes to the parser with the stream,
                // so the parser gets the header field as well as the raw bytes.
                ValueResult<UadpDiscoveryAnnouncementMessage> parseResult = GetUadpDiscoveryAnnouncePayloadParser().Parse(
                    uadpNetworkMessage.RequestOrResponseType, payloadStream);

                // On failure the whole result goes to the hook and nothing is dispatched.
                if (!parseResult.Succeeded)
                {
                    OnParseFailure(parseResult);
                    return;
                }

                UadpDiscoveryAnnouncementMessage uadpDiscoveryAnnouncementMessage = parseResult.Value;

                ProcessMessage(uadpNetworkMessage, uadpDiscoveryAnnouncementMessage);
            }
        }
    }
}
