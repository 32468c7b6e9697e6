using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk;

/// <summary>
/// Tracks, per subscription, the last pending sequence number and the missing numbers before it,
/// stored as distances below that last number.
/// </summary>
internal class ToolkitSubscriptionEntry
{
    public ToolkitSubscriptionEntry(int acknowledgedMessagesLimit, int pendingMessagesLimit)
    {
        AcknowledgedMessagesLimit = acknowledgedMessagesLimit;
        PendingMessagesLimit = pendingMessagesLimit;
        _acknowledgedMessages = CreateAcknowledgedMessages();
    }

    public int AcknowledgedMessagesLimit { get; private set; }

    public uint LastPendingSequenceNumber
    {
        get { return _lastPendingSequenceNumber; }
        private set
        {
            var oldValue = _lastPendingSequenceNumber;
            _lastPendingSequenceNumber = value;
            if (_lastPendingSequenceNumber != oldValue)
            {
                OnLastSequenceNumberChanged(oldValue);
            }
        }
    }

    public int PendingMessagesLimit { get; private set; }

    // Returns false if the PendingMessagesLimit was exceeded at one point.
    public bool RecordPendingSequenceNumber(uint sequenceNumber, bool isRepublish)
    {
        // Stays true unless pending entries had to be dropped in this call.
        var result = true;

        // The sequence number immediately following the previous one is very common, we check for it here as
        // a special case for performance. Also, it bypasses the removal code in the loop that would get inefficient
        // if the number of pending messages is high.
        var expectedSequenceNumber = LastPendingSequenceNumber + 1;
        // (The wraparound 0 is to be skipped.)
        if (expectedSequenceNumber == 0) { expectedSequenceNumber = 1; }

        // The next consecutive number or a repeat of the last number skips all gap bookkeeping.
        if (sequenceNumber != expectedSequenceNumber
            && sequenceNumber != LastPendingSequenceNumber) // Exclude republishes.
        {
            // Use this algorithm:
            // https://reference.opcfoundation.org/v104/Core/docs/Part6/6.7.2/
            if (ToolkitSession.IsPastSequenceNumber(sequenceNumber, LastPendingSequenceNumber))
            {
                // Distance below the last number; example, last 100 and number 97 gives key 3.
                // Wraps correctly through the unchecked uint subtraction.
                var relativePosition = LastPendingSequenceNumber - sequenceNumber;
                // Use the indexer that creates or replaces
                _pendingMessagesRelative[relativePosition] = null; // Null means "no data to return".
            }
            else
            {
                // Sequence just started or rolled over.
                _pendingMessagesRelative.Add(0, null);
            }

            // Remove uninterrupted sequence of numbers when enough messages got acknowledged.
            while (_pendingMessagesRelative.Keys.Count >= 2 && _pendingMessagesRelative.Keys[0] == _pendingMessagesRelative.Keys[1] + 1)
            {
                _pendingMessagesRelative.RemoveAt(0);
            }
            // Special case for wraparound
            if (_pendingMessagesRelative.Count >= 1 && _pendingMessagesRelative.Keys[0] == 1)
            {
                _pendingMessagesRelative.RemoveAt(0);
            }

            // Remove oldest messages if there are too many
            var downloadWasRequired = false;
            // Drops entries from the start of the descending list, i.e. the largest distances
            // farthest from the last number.
            while (_pendingMessagesRelative.Count > PendingMessagesLimit)
            {
                _pendingMessagesRelative.RemoveAt(0);
                downloadWasRequired = true;
            }
            if (downloadWasRequired)
            {
                result = false;
            }
        }

        // Check the sequence of republished messages - first will come with a new sequence number,
        // all others will have sequentially lower numbers.
        if (!isRepublish && !ToolkitSession.IsPastSequenceNumber(sequenceNumber, LastPendingSequenceNumber))
        {
            LastPendingSequenceNumber = sequenceNumber;
        }
        return result;
    }

    [NotNull]
    private Queue<uint> CreateAcknowledgedMessages()
    {
        // An alternative is to just put ushort.MaxValue, but there is no need tu use this much memory.
        // Note .NET Queue will increase by powers of 2 anyway.
        return new Queue<uint>(System.Math.Min(AcknowledgedMessagesLimit, 100)); // Preallocate at most 100 elements initially.
    }

#pragma warning disable 169
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
#pragma warning restore 169

    /// <summary>
    /// Rebases every stored distance by how far the last number moved, wrapping through zero.
    /// Example: old 4294967290, new 3 gives 9.
    /// </summary>
    private void OnLastSequenceNumberChanged(uint oldValue)
    {
        // Note the addition may overflow (mathematically, by design).
        var relAddition = _lastPendingSequenceNumber >= oldValue
            ? _lastPendingSequenceNumber - oldValue
            : uint.MaxValue - oldValue + _lastPendingSequenceNumber + 1;
        // For a simplest solution, duplicate the sorted list, with the offset added to sequence numbers
        var newList = CreateMessagesRelativeList(_pendingMessagesRelative.Capacity);
        foreach (var pair in _pendingMessagesRelative)
        {
            newList.Add(pair.Key + relAddition, pair.Value);
        }
        _pendingMessagesRelative = newList;
    }

    [ElementsNotNull]
    [NotNull]
    private static SortedList<uint, object> CreateMessagesRelativeList(int preallocateCapacity)
    {
        // Sorted list descending for faster removal of beginning parts
        return new SortedList<uint, object>(preallocateCapacity, Comparer<uint>.Default.Invert());
    }

    [NotNull]
    private readonly Queue<uint> _acknowledgedMessages;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private uint _lastPendingSequenceNumber;

    /// <summary>
    /// A sorted list that can have from 0 to PendingMessagesLimit elements. The key is the numerical distance from
    /// the last pending sequence number
    /// </summary>
    [NotNull]
    [ElementsCanBeNull]
    private SortedList<uint, object>
        _pendingMessagesRelative = CreateMessagesRelativeList(2); // Only the sequence numbers are important
}
