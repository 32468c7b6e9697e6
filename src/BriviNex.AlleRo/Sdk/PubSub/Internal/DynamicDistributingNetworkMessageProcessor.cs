/*
 * Routes each received network message (receive tick, receive time, and the
 * origin/buffer/retain/compressed tuple) to whichever processors a selector function returns for
 * it, with the distribution itself done by the DynamicDistributingObserver base. The processors in
 * the supplied set are subscribed once, at construction. Their MessageAccepted and ParsingFailed
 * events are re-raised by this object with itself as sender, so a consumer can listen in one place
 * for all of them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Reactive;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Internal
{
    /// <summary>
    /// <see cref="IObserver{T}"/> that dynamically distributes values to network message processors
    /// determined by a function based on the value.
    /// </summary>
    internal class DynamicDistributingNetworkMessageProcessor :
        DynamicDistributingObserver<(long TickReceived, DateTimeOffset DateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage)>, INetworkMessageProcessor
    {
        /// <summary>
        /// The base receives a new HashSet copied from the supplied set after every element is
        /// checked non-null. Adding to or removing from the caller's set later changes neither the
        /// base's processors nor the event subscriptions made below.
        /// </summary>
        public DynamicDistributingNetworkMessageProcessor(
            [NotNull] [ItemNotNull] ISet<INetworkMessageProcessor> networkMessageProcessorSet,
            [NotNull] Func<(long TickReceived, DateTimeOffset DateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage), IEnumerable<INetworkMessageProcessor>> getNetworkMessageProcessorsFunction) :
            base(new HashSet<IObserver<(long TickReceived, DateTimeOffset DateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage)>>(Check.PassThroughAllNonNull(networkMessageProcessorSet, nameof(networkMessageProcessorSet))), Check.PassThroughNonNull(getNetworkMessageProcessorsFunction, nameof(getNetworkMessageProcessorsFunction)))
        {
            // Only processors in the set get their events relayed; a processor the selector
            // function returns that is not in the set has no handler attached here.
            foreach (var networkMessageProcessor in networkMessageProcessorSet)
            {
                networkMessageProcessor.MessageAccepted += NetworkMessageProcessorOnMessageAccepted;
                networkMessageProcessor.ParsingFailed += NetworkMessageProcessorOnParsingFailed;
            }
        }

        [field: NonSerialized]
        public event EventHandler<ValueEventArgs<NetworkMessage>>? MessageAccepted;

        [field: NonSerialized]
        public event OperationEventHandler? ParsingFailed;

        private void NetworkMessageProcessorOnParsingFailed([NotNull] object sender, [NotNull] OperationEventArgs e)
        {
            OnParsingFailed(e);
        }

        // ReSharper disable once InconsistentNaming
        private void NetworkMessageProcessorOnMessageAccepted([NotNull] object sender, [NotNull] ValueEventArgs<NetworkMessage> e)
        {
            OnDataSetMessageAccepted(e);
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
