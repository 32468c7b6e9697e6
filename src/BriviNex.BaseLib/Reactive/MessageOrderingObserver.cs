using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

#pragma warning disable 649
#pragma warning disable 169

namespace BriviNex.BaseLib.Reactive
{
    /// <summary>
    /// Reorders messages that contain sequence number(s).
    /// </summary>
    [ComVisible(false)]
    public class MessageOrderingObserver<TMessage> : IObserver<TMessage>
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="circularCounterType">
        /// Metatype of the counter wrapping the individual sequence numbers.
        /// </param>
        /// <param name="getSequenceNumberFunction">
        /// Function which, given a message, returns its sequence number.
        /// </param>
        /// <param name="reorderingAreaSize">
        /// Size of the reordering area, i.e. the number of messages which can wait in which to
        /// be put to their correct order.
        /// </param>
        /// <param name="sequenceRestartThreshold">
        /// If this number of sequence values are missing, the sequence is considered restarted.
        /// </param>
        /// <param name="orderedMessageObserver">
        /// Observer of ordered messages.
        /// </param>
        /// <param name="droppedMessageObserver">
        /// Observer of dropped messages.
        /// </param>
        /// <remarks>
        /// The ordering key is calculated as:
        /// <c>highOrderPart * counterMetatype.NumberOfValues + sequenceNumber</c>.
        /// The <c>sequenceNumber</c> in the expression above is equal to:
        /// <c>sequenceNumberParameter - counterMetatype.MinimumValue</c>.
        /// </remarks>
        public MessageOrderingObserver([NotNull] CircularCounterType circularCounterType, [NotNull] Func<TMessage, long> getSequenceNumberFunction, int reorderingAreaSize,
            int sequenceRestartThreshold, [NotNull] IObserver<TMessage> orderedMessageObserver, [NotNull] IObserver<TMessage> droppedMessageObserver)
        {
            // Only the arguments listed here are checked. SequenceRestartThreshold is not checked,
            // and any integer is accepted for it.
            Always.RequiresNotNull(circularCounterType, nameof(circularCounterType));
            Always.RequiresNotNull(getSequenceNumberFunction, nameof(getSequenceNumberFunction));
            Always.Requires(reorderingAreaSize >= 0, nameof(reorderingAreaSize));
            Always.RequiresNotNull(orderedMessageObserver, nameof(orderedMessageObserver));
            Always.RequiresNotNull(droppedMessageObserver, nameof(droppedMessageObserver));

            _circularCounterType = circularCounterType;
            DroppedMessageObserver = droppedMessageObserver;
            GetSequenceNumberFunction = getSequenceNumberFunction;
            OrderedMessageObserver = orderedMessageObserver;
            ReorderingAreaSize = reorderingAreaSize;
            SequenceRestartThreshold = sequenceRestartThreshold;

            // A size of 0 leaves the area null. Every message then takes the immediate-emit branch
            // in ReorderMessage, so nothing is ever queued.
            _messageReorderingArea = reorderingAreaSize == 0 ? null : new SortedList<long, TMessage>();
            // One high-order step equals one full counter cycle. For example, with NumberOfValues
            // 256 the ordering key advances by 256 per wraparound.
            _counterSummand = _circularCounterType.NumberOfValues;
            // Keys are kept within two counter cycles, 0 to 2*N-1. With N = 256 the maximum key is
            // 511. Rebasing shifts everything by one cycle whenever a key would leave that range.
            _maximumOrderingKey = _counterSummand * 2 - 1;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// <para>
        /// Size of the reordering area, i.e. the number of messages which can wait in which to
        /// be put to their correct order.
        /// </para>
        /// </summary>
        /// <remarks>
        /// Value of <c>0</c> means that no reordering takes place; messages are always sent to the output immediatelly.
        /// </remarks>
        public int ReorderingAreaSize { get; }

        /// <summary>
        /// <para>
        /// If this number of sequence values are missing, the sequence is considered restarted.
        /// </para>
        /// </summary>
        /// <value>
        /// The value of the property can be any integer, including negative.
        /// </value>
        public int SequenceRestartThreshold { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Notifies the observer that the provider has finished sending push-based notifications.
        /// </summary>
        public void OnCompleted()
        {
            // No guarantee that timeout queue holds only messages with increasing sequence numbers.
            Flush();
            // Queued messages are flushed first, so every buffered message reaches the ordered
            // observer before it sees completion.
            OrderedMessageObserver.OnCompleted();
            DroppedMessageObserver.OnCompleted();
        }

        /// <summary>
        /// Notifies the observer that the provider has experienced an error condition.
        /// </summary>
        /// <param name="error">An object that provides additional information about the error.</param>
        public void OnError(Exception error)
        {
            Always.RequiresNotNull(error, nameof(error));

            // No guarantee that timeout queue holds only messages with increasing sequence numbers.
            Flush();
            // Flushing before forwarding the error means buffered messages are delivered ahead of
            // the error notification.
            OrderedMessageObserver.OnError(error);
            DroppedMessageObserver.OnError(error);
        }

        /// <summary>
        /// Provides the observer with new data.
        /// </summary>
        public void OnNext(TMessage value)
        {
            Always.RequiresNotNull(value, nameof(value));

            // Process the value
            ReorderMessage(value);
        }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Observer for messages which cannot be reordered.
        /// </summary>
        [NotNull]
        protected IObserver<TMessage> DroppedMessageObserver { get; }

        /// <summary>
        /// Function which, given a message, returns its sequence number.
        /// </summary>
        [NotNull]
        protected Func<TMessage, long> GetSequenceNumberFunction { get; }

        /// <summary>
        /// Observer of ordered messages.
        /// </summary>
        [NotNull]
        protected IObserver<TMessage> OrderedMessageObserver { get; }
        #endregion

        #region Private Properties

        /// <summary>
        /// The value -1 means nothing has been emitted yet. Every check of the form "&gt;= 0"
        /// relies on this sentinel.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _lastEmittedOrderingKey = -1;

        /// <summary>
        /// The value -1 means no message has arrived yet, so the next message takes the fresh-start
        /// branch.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _lastReceivedOrderingKey = -1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull, ElementsNotNull]
        private SortedList<long, TMessage> _messageReorderingArea;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly CircularCounterType _circularCounterType;

        private readonly long _counterSummand;

        /// <summary>
        /// The ordering key which is 2 * NumberOfValues - 1 (to allow requeueing and changing the order of another NumberOfValues - 1 elements).
        /// </summary>
        private readonly long _maximumOrderingKey;

        private const long MinimumOrderingKey = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long MaximumOrderingKey
        {
            [Pure]
            get { return _maximumOrderingKey; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long OrderingKeyHighOrderBase
        {
            [Pure]
            get { return _counterSummand; }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// The caller must ensure the area is non-null and non-empty. Index 0 holds the smallest
        /// key, because SortedList keeps its keys in ascending order.
        /// </summary>
        private void EmitAndRemoveFirstMessage()
        {
            // Emit the message on position 0
            TMessage message = _messageReorderingArea.Values[0];
            // The message is emitted before the key is recorded and the entry is removed. The
            // last-emitted key therefore becomes the key of the message just sent.
            EmitMessage(message);

            // Remember the key as last emitted
            _lastEmittedOrderingKey = _messageReorderingArea.Keys[0];

            // Remove the first element
            _messageReorderingArea.RemoveAt(0);
        }

        /// <summary>
        /// Emits messages in the beginning the reordering area, as far as they are reordered.
        /// </summary>
        /// <param name="consecutiveOnly">
        /// Defines whether it stops emitting when a gap is found.
        /// </param>
        private void EmitAndRemoveReorderedMessages(bool consecutiveOnly)
        {
            // The last emitted ordering key (calculated from sequence number)
            long lastEmittedSequenceNumber = SequenceNumber(_lastEmittedOrderingKey);

            // Iterate through the whole reordering list
            while (_messageReorderingArea.Count >= 1)
            {
                // The first message's ordering key (calculated from sequence number)
                long firstSequenceNumber = SequenceNumber(_messageReorderingArea.Keys[0]);

                // Check for re-ordered ordering keys
                if (consecutiveOnly && _circularCounterType.Displacement(firstSequenceNumber, lastEmittedSequenceNumber) != 1) // Not consecutive
                {
                    // Stops at the first gap, leaving later messages queued until the missing
                    // number arrives or the area overflows.
                    break;
                }

                // Emit the message on position 0, and remove it
                EmitAndRemoveFirstMessage();

                // Update last emitted ordering key
                lastEmittedSequenceNumber = firstSequenceNumber;
            }

            // Length check
            if (_messageReorderingArea.Count > ReorderingAreaSize) // Check for message timeouts
            {
                // Remove the first one
                EmitAndRemoveFirstMessage();
            }
        }

        /// <summary>
        /// Finally emits the specified message to the output.
        /// </summary>
        private void EmitMessage([NotNull] TMessage message)
        {
            OrderedMessageObserver.OnNext(message);
        }

        /// <summary>
        /// Flushes all queued messages to the output.
        /// </summary>
        private void Flush()
        {
            // no messages at all
            if (_messageReorderingArea == null)
            {
                // The area is null when ReorderingAreaSize is 0; in that case nothing is ever
                // buffered.
                return;
            }

            while (_messageReorderingArea.Count >= 1)
            {
                EmitAndRemoveFirstMessage();
            }
        }

        /// <summary>
        /// Returns high-order part of the ordering key based on a sequence number.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        private long HighOrderPart(long orderingKey)
        {
            // Integer division gives the counter cycle. With N = 256, key 300 belongs to cycle 1.
            long highOrderPart = orderingKey / OrderingKeyHighOrderBase;
            return highOrderPart;
        }

        /// <summary>
        /// Rebases all internal ordering keys by adding a given offset to all of them.
        /// </summary>
        private void Rebase(long rebasingDelta)
        {
            // With a zero delta every key would stay the same, so copying the list is skipped.
            if (rebasingDelta == 0)
            {
                return;
            }

            _lastEmittedOrderingKey += rebasingDelta;

            if (_messageReorderingArea != null)
            {
                // SortedList keys cannot be changed in place, so a new list is built. All keys
                // shift by the same delta, so their relative order is preserved.
                var newMessageReorderingArea = new SortedList<long, TMessage>();

                foreach (var keyValuePair in _messageReorderingArea)
                {
                    long key = keyValuePair.Key;
                    long newKey = key + rebasingDelta;
                    newMessageReorderingArea.Add(newKey, keyValuePair.Value);
                }

                _messageReorderingArea = newMessageReorderingArea;
            }
        }

        /// <summary>
        /// Reorders the input message.
        /// </summary>
        /// <param name="message">A new message arriving to the input.</param>
        private void ReorderMessage([NotNull] TMessage message)
        {
            // Update previous order key in case of a message overflow ...
            long sequenceNumber = GetSequenceNumberFunction(message);
            // The high-order part (to keep continuous ordering of message arriving post overflow
            // when sequence number restarts
            long highOrderPart = _lastReceivedOrderingKey >= 0 ? HighOrderPart(_lastReceivedOrderingKey) : -1;
            // SequenceNumber returns the counter value, including MinimumValue. It is compared
            // against the raw sequence number from the message.
            long lastSequenceNumber = _lastReceivedOrderingKey >= 0 ? SequenceNumber(_lastReceivedOrderingKey) : -1;
            long orderingKey;

            // first message
            if (_lastReceivedOrderingKey < 0)
            {
                // Fresh start
                orderingKey = OrderingKey(sequenceNumber, 0);
            }
            else
            {
                // Check for overflow, and overcome it ...
                int cyclicCompare = _circularCounterType.Compare(sequenceNumber, lastSequenceNumber);

                // Wrapping around to minimum counter value.
                if (cyclicCompare < 0 && sequenceNumber > lastSequenceNumber)
                {
                    // Overflow condition
                    orderingKey = OrderingKey(sequenceNumber, highOrderPart - 1);

                    // If it was the first one in the programs run, we need to free space for requeueing ourselves
                    if (orderingKey < 0)
                    {
                        // Cycle 0 has no predecessor, so every stored key is shifted up one cycle.
                        // The late message can then take cycle 0.
                        long rebasingDelta = OrderingKeyHighOrderBase;
                        Rebase(rebasingDelta);
                        orderingKey += rebasingDelta;
                    }
                }
                // Wrapping around to maximum counter value.
                else if (cyclicCompare > 0 && sequenceNumber < lastSequenceNumber)
                {
                    // Underflow condition
                    orderingKey = OrderingKey(sequenceNumber, highOrderPart + 1);

                    // Keep the ordering keys within the maximum ordering key by rebasing downwards.
                    // ReSharper disable once InvertIf
                    if (orderingKey > MaximumOrderingKey)
                    {
                        // Shifting everything down one cycle keeps the new key at or below
                        // MaximumOrderingKey.
                        long rebasingDelta = -OrderingKeyHighOrderBase;
                        Rebase(rebasingDelta);
                        orderingKey += rebasingDelta;
                    }
                }
                else
                {
                    // The message is in the same cycle as the last one received.
                    orderingKey = OrderingKey(sequenceNumber, highOrderPart);
                }
            }

            // Remember last ordering key
            _lastReceivedOrderingKey = orderingKey;

            // Discard duplicate messages
            if (orderingKey == _lastEmittedOrderingKey || (_messageReorderingArea?.ContainsKey(orderingKey) ?? false))
            {
                DroppedMessageObserver.OnNext(message);
                return;
            }

            // Discard an old message when the sequence seems restarted ...
            if (_lastEmittedOrderingKey >= 0 && orderingKey < _lastEmittedOrderingKey)
            {
                // If the intervals between last received and emitted message fit within refreshing interval
                if (_lastEmittedOrderingKey - orderingKey >= SequenceRestartThreshold)
                {
                    // Without a reordering area the message is emitted immediately
                    if (_messageReorderingArea == null)
                    {
                        EmitMessage(message);
                        _lastEmittedOrderingKey = orderingKey;
                        return;
                    }

                    // Emit independently all existing messages
                    EmitAndRemoveReorderedMessages(false); // Independently
                    // Start again ...
                    _messageReorderingArea.Add(orderingKey, message);
                    return;
                }

                // Report the message as dropped
                DroppedMessageObserver.OnNext(message);
                return;
            }

            // If it is the first message (or out of reordered window) but it is not initial message, emit it immediatelly, as we cannot reorder it anyway
            if (_lastEmittedOrderingKey < 0 || _messageReorderingArea == null)
            {
                // Emit it and reset the reordering key range
                EmitMessage(message);
                // With no reordering area, every message is emitted in arrival order and becomes
                // the new last-emitted key.
                _lastEmittedOrderingKey = orderingKey;
            }
            else
            {
                // We know that all other messages have ordering keys in cyclic order - smaller keys first (because we checked for sequence restarting already)
                _messageReorderingArea.Add(orderingKey, message);

                // Stick messages to original position
                EmitAndRemoveReorderedMessages(true);
            }
        }

        /// <summary>
        /// Returns sequence number (0 based) based on an ordering key.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        private long SequenceNumber(long orderingKey)
        {
            // Example with MinimumValue 1 and N = 256: key 300 gives 300 % 256 + 1 = 45.
            long sequenceNumber = (orderingKey % OrderingKeyHighOrderBase) + _circularCounterType.MinimumValue;
            return sequenceNumber;
        }

        /// <summary>
        /// Converts a sequence number and high-order part to an ordering key.
        /// </summary>
        [MustUseReturnValue]
        [Pure]
        private long OrderingKey(long sequenceNumber, long highOrderPart)
        {
            // The inverse of SequenceNumber. Example with MinimumValue 1 and N = 256: number 45 in
            // cycle 1 gives 44 + 256 = 300.
            long orderingKey = (sequenceNumber - _circularCounterType.MinimumValue) + highOrderPart * OrderingKeyHighOrderBase;
            return orderingKey;
        }
        #endregion
    }
}
