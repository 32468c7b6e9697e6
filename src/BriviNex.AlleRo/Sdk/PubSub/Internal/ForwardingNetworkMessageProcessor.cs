/*
 * Wraps another network message processor: OnNext, OnError and OnCompleted go straight to the
 * inner processor, and its MessageAccepted and ParsingFailed events come back out re-raised with
 * this wrapper as sender. Every pass-through member is virtual, so a subclass can act on a message
 * or event before or after the forwarding. Each instance carries its own tracing identifier.
 */
using System;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Internal
{
    internal class ForwardingNetworkMessageProcessor : INetworkMessageProcessor, ITraceable
    {
        [NotNull]
        private readonly INetworkMessageProcessor _innerNetworkMessageProcessor;

        /// <summary>
        /// A new Luid is generated per instance, so two wrappers around the same inner processor
        /// still trace as distinct.
        /// </summary>
        public Luid TracingLineage { get; } = Luid.NewLuid();

        public ForwardingNetworkMessageProcessor([NotNull] INetworkMessageProcessor innerNetworkMessageProcessor)
        {
            _innerNetworkMessageProcessor = innerNetworkMessageProcessor;
            // The delegates bind to the virtual handlers, so a subclass's overrides of the
            // protected handlers are what run whenever the inner processor raises its events.
            _innerNetworkMessageProcessor.MessageAccepted += InnerNetworkMessageProcessorOnMessageAccepted;
            _innerNetworkMessageProcessor.ParsingFailed += InnerNetworkMessageProcessorOnParsingFailed;
        }

        // ReSharper disable InconsistentNaming
        public virtual void OnNext((long TickReceived, DateTimeOffset DateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage) value)
        {
            _innerNetworkMessageProcessor.OnNext(value);
        }

        public virtual void OnError(Exception error)
        {
            _innerNetworkMessageProcessor.OnError(error);
        }

        public virtual void OnCompleted()
        {
            _innerNetworkMessageProcessor.OnCompleted();
        }
        // ReSharper restore InconsistentNaming

        [field: NonSerialized]
        public event EventHandler<ValueEventArgs<NetworkMessage>>? MessageAccepted;

        [field: NonSerialized]
        public event OperationEventHandler? ParsingFailed;

        protected virtual void InnerNetworkMessageProcessorOnMessageAccepted([NotNull] object sender, [NotNull] ValueEventArgs<NetworkMessage> e)
        {
            OnDataSetMessageAccepted(e);
        }

        protected virtual void InnerNetworkMessageProcessorOnParsingFailed([NotNull] object sender, [NotNull] OperationEventArgs e)
        {
            OnParsingFailed(e);
        }

        private void OnDataSetMessageAccepted([NotNull] ValueEventArgs<NetworkMessage> e)
        {
            MessageAccepted?.Invoke(this, e);
        }

        private void OnParsingFailed([NotNull] OperationEventArgs e)
        {
            ParsingFailed?.Invoke(this, e);
        }
    }
}
