/*
 * Observes UADP network messages, decodes each payload as a discovery probe and hands it to an
 * overridable hook. OnNext passes every tuple to Process, which reads the payload through a
 * read-only stream with one lazily built parser, then calls either OnParseFailure or
 * ProcessMessage. Unlike the announcement path, the parser gets only the stream and the hook gets
 * only the decoded probe.
 */
using JetBrains.Annotations;
using System;
using System.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpDiscoveryProbePayloadProcessor : IObserver<(Int64 SequenceNumber, Object Subscription, UadpNetworkMessage Message)>
    {
        [NotNull]
        private readonly Lazy<UadpDiscoveryProbePayloadParser> _lazyUadpDiscoveryProbePayloadParser;

        // self
        public UadpDiscoveryProbePayloadProcessor()
        {
            // Deferring the factory call to first use keeps a virtual call out of the constructor,
            // and Lazy creates a single parser instance.
            _lazyUadpDiscoveryProbePayloadParser = new Lazy<UadpDiscoveryProbePayloadParser>(CreateUadpDiscoveryProbePayloadParser);
        }

        // methods
        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        public void OnNext((Int64 SequenceNumber, Object Subscription, UadpNetworkMessage Message) value)
        {
            Process(value);
        }

        [NotNull]
        protected virtual UadpDiscoveryProbePayloadParser CreateUadpDiscoveryProbePayloadParser()
        {
            return new UadpDiscoveryProbePayloadParser();
        }

        [NotNull]
        protected UadpDiscoveryProbePayloadParser GetUadpDiscoveryProbePayloadParser()
        {
            return _lazyUadpDiscoveryProbePayloadParser.Value;
        }

        protected virtual void OnParseFailure([NotNull] OperationResult operationResult)
        {
        }

        /// <summary>
        /// Only the probe arrives here; the network message, sequence number and subscription are
        /// not available to an override.
        /// </summary>
        protected virtual void ProcessMessage([NotNull] UadpDiscoveryProbeMessage uadpDiscoveryProbeMessage)
        {
        }

        private void Process((Int64 SequenceNumber, Object Subscription, UadpNetworkMessage Message) input)
        {
            UadpNetworkMessage uadpNetworkMessage = input.Message;
            // The stream reads the payload array in place and is disposed on both the failure
            // return and the success path.
            using (MemoryStream payloadStream = new MemoryStream(uadpNetworkMessage.Payload, false))
            {
                ValueResult<UadpDiscoveryProbeMessage> parseResult =
                    GetUadpDiscoveryProbePayloadParser().Parse(payloadStream);

                // A failed parse stops here, so ProcessMessage only ever sees a decoded probe.
                if (!parseResult.Succeeded)
                {
                    OnParseFailure(parseResult);
                    return;
                }

                UadpDiscoveryProbeMessage uadpDiscoveryProbeMessage = parseResult.Value;

                ProcessMessage(uadpDiscoveryProbeMessage);
            }
        }
    }
}
