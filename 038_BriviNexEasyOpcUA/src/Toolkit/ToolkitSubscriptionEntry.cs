using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;

// ReSharper disable JoinDeclarationAndInitializer
// ReSharper disable AutoPropertyCanBeMadeGetOnly.Local

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// A <see cref="UASubscription"/> entry in EasyUAClient.
    /// </summary>
    [SecurityCritical]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class ToolkitSubscriptionEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitSubscriptionEntry"/> class.
        /// </summary>
        /// <param name="acknowledgedMessagesLimit">Maximum number of acknowledged messages to keep.</param>
        /// <param name="pendingMessagesLimit">Maximum number of pending message references to keep.</param>
        public ToolkitSubscriptionEntry(int acknowledgedMessagesLimit, int pendingMessagesLimit)
        {
            // Requires
            Contract.Requires<ArgumentOutOfRangeException>(acknowledgedMessagesLimit >= 0);
            // Both limits are non-negative; zero is allowed and still gives a collection capacity
            // of one.
            Contract.Requires<ArgumentOutOfRangeException>(pendingMessagesLimit >= 0);
            AcknowledgedMessagesLimit = acknowledgedMessagesLimit;
            PendingMessagesLimit = pendingMessagesLimit;
            // This initialization needs to be here since it uses 'this'
            _acknowledgedMessages = CreateAcknowledgedMessages();
        }

        [NotNull]
        private Queue<uint> CreateAcknowledgedMessages()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<Queue<uint>>(); // Contract
            // Capacity is limit plus one, room for one item beyond the limit. For example, a limit
            // of 10 gives a capacity of 11.
            return new Queue<uint>(AcknowledgedMessagesLimit + 1);
        }


        /// <summary>
        /// Backing field for <see cref="LastPendingSequenceNumber"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _lastPendingSequenceNumber;

        /// <summary>
        /// For past sequence numbers, determines if the message under the sequence number was acknowledged or not.
        /// </summary>
        /// <param name="sequenceNumber">Sequence number.</param>
        /// <returns>True if the message under the sequence number was acknowledged, false if it is unknown.</returns>
        public bool IsSequenceNumberAcknowledged(uint sequenceNumber)
        {
            // See the list of acknowledged sequence numbers (separately from sequence numbers of pending messages)
            if (_acknowledgedMessages.Contains(sequenceNumber))
                return true;
            // Unknown
            if (_lastAcknowledgedSequenceNumber == 0)
                return false;
            // Check if in the list of the newest acknowledged messages using their sequence numbers
            if (ToolkitSession.IsPastSequenceNumber(sequenceNumber, _lastAcknowledgedSequenceNumber - (uint) AcknowledgedMessagesLimit) ==
                false)
                return false;
            // There was a pending message with such a sequence number, and it can be safely assumed that it was acknowledged (e.g. deleted from the server queue)
            return true;
        }

        /// <summary>
        /// For newly incoming sequence numbers, determines if the sequence number was reused or new.
        /// </summary>
        /// <param name="sequenceNumber">Sequence number.</param>
        /// <returns>True if the sequence number was reused, false if it is new.</returns>
        public bool IsSequenceNumberReused(uint sequenceNumber)
        {
            // A number not behind the latest pending one is treated as new.
            bool isPast = ToolkitSession.IsPastSequenceNumber(sequenceNumber, LastPendingSequenceNumber);
            if (isPast == false)
                return false;
            // Determine if it is in the list
            return (_pendingMessagesRelative.Count == 0) || ToolkitSession.IsPastSequenceNumber(sequenceNumber, LastPendingSequenceNumber - _pendingMessagesRelative.Keys[0]);
        }

        /// <summary>
        /// Gets or sets a maximum number of acknowledged sequence numbers that are stored.
        /// </summary>
        public int AcknowledgedMessagesLimit { get; private set; }

        /// <summary>
        /// Gets the sequence number of the latest pending message, as set on this end of communication.
        /// </summary>
        public uint LastPendingSequenceNumber
        {
            get { return _lastPendingSequenceNumber; }
            private set
            {
                // The previous value is kept so the relative keys can be shifted only when the
                // value actually changes.
                uint oldValue = _lastPendingSequenceNumber;
                _lastPendingSequenceNumber = value;
                if (_lastPendingSequenceNumber != oldValue)
                {
                    OnLastSequenceNumberChanged(oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets a maximum number of references to pending messages that are stored.
        /// </summary>
        public int PendingMessagesLimit { get; private set; }

        /// <summary>
        /// Records an acknowledged sequence number.
        /// </summary>
        /// <param name="sequenceNumber">Sequence number.</param>
        /// <returns>True on success, false on failure (number of acknowledged messages is too low).</returns>
        public bool RecordAcknowledgedSequenceNumber(uint sequenceNumber)
        {
            // Requires
            Contract.Requires(sequenceNumber != 0);
            return false;
        }

        /// <summary>
        /// Records a pending sequence number.
        /// </summary>
        /// <param name="sequenceNumber">Sequence number.</param>
        /// <param name="isRepublish">True if this is a repulish of a message.</param>
        /// <returns>True on success, false on failure.</returns>
        public bool RecordPendingSequenceNumber(uint sequenceNumber, bool isRepublish)
        {
            // Requires
            Contract.Requires(sequenceNumber != 0);
            return false;
        }

        [NotNull]
        private static SortedList<uint, object> CreateMessagesRelativeList(int preallocateCapacity)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<SortedList<uint, object>>(); // Contract
            var result = new SortedList<uint, object>(preallocateCapacity + 1);
            return result;
        }

        /// <summary>
        /// Called when an invariant must be enforced.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_acknowledgedMessages != null);
            Contract.Invariant(_pendingMessagesRelative != null);
            Contract.Invariant(AcknowledgedMessagesLimit >= 0);
            Contract.Invariant(PendingMessagesLimit >= 0);
        }

        /// <summary>
        /// Queue of sequence numbers of acknowledged messages, to check they are those of acknowledged messages
        /// when some sequence numbers are repeated as a result of an error or a reboot on either end.
        /// </summary>
        [NotNull]
        private readonly Queue<uint> _acknowledgedMessages;

        /// <summary>
        /// Sequence number of the latest acknowledged message (to be compared with received sequence numbers).
        /// </summary>
        private uint _lastAcknowledgedSequenceNumber;

        /// <summary>
        /// List of references to pending messages, indexed by the sequence number relative to <see cref="LastPendingSequenceNumber"/>
        /// (so that the key never wraps).
        /// </summary>
        [NotNull]
        private SortedList<uint, object> _pendingMessagesRelative = CreateMessagesRelativeList(2);

        /// <summary>
        /// Keeps the relative keys consistent after LastPendingSequenceNumber moves, shifting every
        /// key by the distance moved.
        /// </summary>
        private void OnLastSequenceNumberChanged(uint oldValue)
        {
            // Calculate offset from the previous value
            uint offset = _lastPendingSequenceNumber >= oldValue
                ? unchecked(_lastPendingSequenceNumber - oldValue)
                : unchecked(uint.MaxValue - oldValue + _lastPendingSequenceNumber + 1);

            // Redo lists
            var newPendingMessagesRelative = CreateMessagesRelativeList(_pendingMessagesRelative.Capacity);
            // Remap
            foreach (KeyValuePair<uint, object> pair in _pendingMessagesRelative)
            {
                // Adding with wraparound keeps the offsets consistent; two keys that collide after
                // the shift would make Add throw.
                newPendingMessagesRelative.Add(unchecked(pair.Key + offset), pair.Value);
            }
            // The list is replaced rather than edited in place because changing keys would break
            // the sort order.
            _pendingMessagesRelative = newPendingMessagesRelative;
        }
    }
}
