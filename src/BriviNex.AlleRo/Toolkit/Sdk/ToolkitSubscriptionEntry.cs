using System;
using System.Collections.Generic;
using System.Diagnostics;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

/// <summary>
/// For one subscription, tracks the newest sequence number seen and the holes behind it, bounded by
/// PendingMessagesLimit.
/// </summary>
internal class ToolkitSubscriptionEntry
{
    #region Construction

    /// <param name="acknowledgedMessagesLimit">The limit of acknowledged messages (used to block growing indefinitely).</param>
    /// <param name="pendingMessagesLimit">
    /// The limit of "pending" messages (which become part of the acknowledged list when the "hole" is fixed).
    /// </param>
    public ToolkitSubscriptionEntry(int acknowledgedMessagesLimit, int pendingMessagesLimit)
    {
        this.AcknowledgedMessagesLimit = acknowledgedMessagesLimit;
        this.PendingMessagesLimit = pendingMessagesLimit;
        // Initial capacity is min(limit, 100); for example, a limit of 1000 preallocates 100 and
        // the queue grows beyond that.
        this._acknowledgedMessages = this.CreateAcknowledgedMessages();
    }

    [NotNull]
    [ElementsNotNull]
    private static SortedList<uint, object> CreateMessagesRelativeList(int preallocateCapacity)
    {
        // The inverted comparer sorts keys in descending order. Keys are last minus seq, so index
        // 0 holds the oldest entry.
        return new SortedList<uint, object>(preallocateCapacity, Comparer<uint>.Default.Invert());
    }

    #endregion

    #region Instance Properties

    public int AcknowledgedMessagesLimit { get; private set; }

    [NotNull]
    private readonly Queue<uint> _acknowledgedMessages;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private uint _lastPendingSequenceNumber;

    public uint LastPendingSequenceNumber
    {
        get => this._lastPendingSequenceNumber;
        private set
        {
            var oldValue = this._lastPendingSequenceNumber;
            this._lastPendingSequenceNumber = value;
            // Relative keys are rebased only when the value actually changes.
            if (this._lastPendingSequenceNumber != oldValue)
            {
                this.OnLastSequenceNumberChanged(oldValue);
            }
        }
    }

    /// <summary>
    /// A limit on the number of pending messages, both the received ones in the list, as well as the hole in the middle.
    /// </summary>
    public int PendingMessagesLimit { get; private set; }

    // Pending messages, keyed by their sequence numbers relative to the last pending sequence number,
    // sorted in descending order.
    [ElementsCanBeNull]
    [NotNull]
    private SortedList<uint, object> _pendingMessagesRelative = CreateMessagesRelativeList(2);

    /// <summary>
    /// Returns false when entries were dropped to stay within PendingMessagesLimit.
    /// </summary>
    public bool RecordPendingSequenceNumber(uint sequenceNumber, bool isRepublish)
    {
        bool isInLimit = true;
        // The next expected sequence number.
        var nextNormalSequenceNumber = unchecked(this.LastPendingSequenceNumber + 1);
        // After 4294967295 the next expected number is 1, not 0.
        if (nextNormalSequenceNumber == 0)
        {
            // 0 is not a valid sequence number, skip it when generating
            nextNormalSequenceNumber = 1;
        }
        // The next expected number, or a repeat of the last one, leaves the pending list
        // untouched.
        if (sequenceNumber != nextNormalSequenceNumber && sequenceNumber != this.LastPendingSequenceNumber)
        {
            // There is a hole!
            // Eventually, it will be both remembered and reported out-of-order, but we need to wait
            // for publish responses in between filled.

            // Add the "hole" in any case
            if (ToolkitSession.IsPastSequenceNumber(sequenceNumber, this.LastPendingSequenceNumber))
            {
                // Normal new message, or a republish message
                var relativeNumber = this.LastPendingSequenceNumber - sequenceNumber;
                this._pendingMessagesRelative[relativeNumber] = null;
            }
            else
            {
                // Hole in the initial phase, before messages 1, etc. arrive
                this._pendingMessagesRelative.Add(0, null);
            }

            // Advance the first hole as much as possible
            while (!((this._pendingMessagesRelative.Keys.Count < 2) ||
                      (this._pendingMessagesRelative.Keys[0] != this._pendingMessagesRelative.Keys[1] + 1)))
            {
                // While the two oldest keys are consecutive, for example 5 and 4, the oldest is
                // dropped, collapsing the filled run at the old end.
                this._pendingMessagesRelative.RemoveAt(0);
            }
            // If there is a first gap to be advanced, advance it
            if (this._pendingMessagesRelative.Count >= 1)
            {
                // Key 1 is directly behind last, so no gap remains before it.
                if (this._pendingMessagesRelative.Keys[0] == 1)
                {
                    this._pendingMessagesRelative.RemoveAt(0);
                }
            }


            // If over the hole size limit, advance the start of the hole to be at the limit 
            var repeatedLimitReached = false;
            // Removes the largest keys, those farthest from last (the oldest), until the count
            // fits. For example, limit 2 turns keys {9, 6, 3} into {6, 3}.
            while (this._pendingMessagesRelative.Count > this.PendingMessagesLimit)
            {
                this._pendingMessagesRelative.RemoveAt(0);
                repeatedLimitReached = true;
            }

            // Report out-of-limit event if there is a possibility that a message was discarded due to limit
            if (repeatedLimitReached)
            {
                isInLimit = false;
            }
        }

        // If this was a new message, remember the fact
        if (!isRepublish)
        {
            // Republished messages never move LastPendingSequenceNumber, and new messages only
            // move it forward.
            if (!ToolkitSession.IsPastSequenceNumber(sequenceNumber, this.LastPendingSequenceNumber))
            {
                this.LastPendingSequenceNumber = sequenceNumber;
            }
        }
        return isInLimit;
    }

    [NotNull]
    private Queue<uint> CreateAcknowledgedMessages()
    {
        return new Queue<uint>(Math.Min(this.AcknowledgedMessagesLimit, 100)); // Note magic constant
    }

    #endregion

    #region Auxiliary

    [UsedImplicitly]
    private void ObjectInvariant() {}

    #endregion

    private void OnLastSequenceNumberChanged(uint oldValue)
    {
        unchecked
        {
            uint delta;
            // delta is the forward distance modulo 2^32. For example, old 4294967295 and new 1
            // give a delta of 2.
            if (this._lastPendingSequenceNumber >= oldValue)
            {
                delta = this._lastPendingSequenceNumber - oldValue;
            }
            else
            {
                delta = uint.MaxValue - oldValue + this._lastPendingSequenceNumber + 1;
            }

            // Adjust all relative sequence numbers
            var newPendingMessagesRelative = CreateMessagesRelativeList(this._pendingMessagesRelative.Capacity);
            foreach (var pair in this._pendingMessagesRelative)
            {
                // Adding delta keeps each entry at the same absolute number, because the key is
                // last minus seq and last grew by delta.
                newPendingMessagesRelative.Add(unchecked(pair.Key + delta), pair.Value);
            }
            this._pendingMessagesRelative = newPendingMessagesRelative;
        }
    }
}
