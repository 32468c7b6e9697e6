/*
 * Merges item subscriptions that share a server, an item and a locale into one inner subscription,
 * whatever update rate, deadband, callback or state each one asks for. Each caller subscription
 * gets its own outer handle, mapped both in the client-wide handle dictionary and in the blending
 * record that owns the shared inner subscription. The inner subscription's group parameters are
 * tightened when a stricter subscription joins, and loosened toward the strictest remaining one
 * when a member leaves or changes. Inner change events are recognised by the record held in their
 * State and fanned out as clones to every member, and the last event is cached so that a newly
 * blended subscriber gets it at once. Subscribe, change and multiple-unsubscribe take the inner
 * state lock first and then _serialize; the event path takes only _serialize.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Implementation;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation
{
    /// <summary>
    /// Subscription Blending.
    /// </summary>
    internal class SubscriptionBlendingEasyDAClient : ForwardingEasyDAClient
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="innerClient">Inner OPC Data Access client.</param>
        public SubscriptionBlendingEasyDAClient([NotNull] IEasyDAClient innerClient) : base(new StateLockingEasyDAClient(Check.PassThroughNonNull(innerClient, nameof(innerClient))))
        {
            _blendingComparer = new SubscriptionBlendingComparer(this);
            _equalityComparer = new SubscriptionEqualityComparer(this);
            // The state lock is queried from the inner client, and the subscribe, change and
            // multiple-unsubscribe methods hold it around all their work.
            _stateLocking = (IStateLocking) InnerClient.GetService(typeof(IStateLocking));
            // Records are keyed by their inner arguments under the equality comparer, so looking
            // up any caller's arguments with the same server, item and locale finds the shared
            // record.
            _blendingRecordKeyedCollection = new SelectorDefinedKeyedCollection<EasyDAItemSubscriptionArguments, SubscriptionBlendingRecord>(
                record => record.InnerItemSubscriptionArguments, _equalityComparer);
        }

        /// <summary>
        /// Parameters.
        /// </summary>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public object Parameters
        {
            get { return _parameters; }
            set
            {
                _parameters = value;
            }
        }

        /// <summary>
        /// Source of outer handles; ObtainNewHandle skips any value that is still in use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly CookieManager _cookieManager = CookieManager.Create(818000000, true);

        /// <summary>
        /// Orders arguments by requested update rate and percent deadband, and decides when the
        /// inner subscription must be tightened or loosened.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly SubscriptionBlendingComparer _blendingComparer;

        /// <summary>
        /// Holds one record per distinct server, item and locale, each owning exactly one inner
        /// subscription.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private readonly KeyedCollection<EasyDAItemSubscriptionArguments, SubscriptionBlendingRecord>
            _blendingRecordKeyedCollection;

        /// <summary>
        /// Maps each outer handle to its stored arguments and owning record; the same handle and
        /// arguments also appear in that record's ItemSubscriptionDictionary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Dictionary<int, (EasyDAItemSubscriptionArguments, SubscriptionBlendingRecord)>
            _itemSubscriptionDictionary = new Dictionary<int, (EasyDAItemSubscriptionArguments, SubscriptionBlendingRecord)>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly SubscriptionEqualityComparer _equalityComparer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IStateLocking _stateLocking;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object _parameters = new object();

        /// <summary>
        /// Guards the handle dictionary, the record collection and the records' contents, including
        /// on the event path.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Must run under _serialize, because it reads the handle dictionary to reject cookie
        /// values already used as keys.
        /// </summary>
        private int ObtainNewHandle()
        {
            return _cookieManager.NextCookieValueThat(h => !_itemSubscriptionDictionary.ContainsKey(h));
        }

        #region Blending implementation

        /// <summary>
        /// An empty array returns before any lock is taken.
        /// </summary>
        public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            int count = argumentsArray.Length;
            if (count == 0)
                return;

            // The state lock is taken before _serialize, in the same order as in
            // SubscribeMultipleItems and UnsubscribeMultipleItems.
            _stateLocking.LockState();
            try
            {
                lock (_serialize)
                {
                    // Go over the arguments and check they are all correct; get the old values from the dictionary (possibly not all wanted but all needed at once, we don't want to change half of the subscriptions and throw)
                    var tuples = new List<(EasyDAItemSubscriptionArguments, SubscriptionBlendingRecord, DAHandleGroupArguments)>();
                    for (int i = 0; i < count; i++)
                    {
                        var arguments = argumentsArray[i];
                        int handle = arguments.Handle;
                        // All handles are resolved before any change, so an unknown handle throws
                        // with its index while every subscription is still untouched.
                        if (!_itemSubscriptionDictionary.TryGetValue(handle, out var pair))
                            throw new System.ArgumentException(
                                $"""Attempt to change an item subscription using an unknown handle {handle} at index {i} in subscription blending OPC Data Access client.""")
                                .SetErrorId("BriviNex.{3862EC72}");
                        tuples.Add((pair.Item1, pair.Item2, arguments));
                    }
                    // The pairs were captured from the dictionary during validation and are now
                    // applied in array order.
                    tuples.ForEach(t => BlendingChangeItemSubscription(t.Item1, t.Item2, t.Item3));
                }
            }
            finally
            {
                _stateLocking.UnlockState();
            }
        }

        /// <summary>
        /// Returns the stored arguments object, which carries any group parameters set by later
        /// changes, not the object the caller originally passed.
        /// </summary>
        public override EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            lock (_serialize)
            {
                if (!_itemSubscriptionDictionary.TryGetValue(handle, out var tuple))
                    throw new System.ArgumentException(
                        $"""Attempt to get item subscription arguments using an unknown handle {handle} in subscription blending OPC Data Access client.""")
                        .SetErrorId("BriviNex.{5B1FDE83}");
                return tuple.Item1;
            }
        }

        /// <summary>
        /// The result array has one handle per input, in the same order; an empty input returns an
        /// empty array without locking.
        /// </summary>
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] argumentsArray)
        {
            int count = argumentsArray.Length;
            var resultArray = new int[count];
            if (count == 0)
                return resultArray;

            _stateLocking.LockState();
            try
            {
                lock (_serialize)
                {
                    for (int i = 0; i < count; i++)
                    {
                        var arguments = argumentsArray[i];
                        // Blending comes first, so the record exists, and its inner subscription
                        // is already tightened, before the handle is registered.
                        var blendingRecord = BlendingSubscribeItem(arguments);
                        int handle = ObtainNewHandle();
                        // Each handle gets its own arguments object, which is registered in both
                        // the record and the handle dictionary.
                        var argumentsCopy = new EasyDAItemSubscriptionArguments(arguments);
                        blendingRecord.ItemSubscriptionDictionary.Add(handle, argumentsCopy);
                        _itemSubscriptionDictionary.AddNew(handle, (argumentsCopy, blendingRecord));
                        resultArray[i] = handle;
                    }
                }
                return resultArray;
            }
            finally
            {
                _stateLocking.UnlockState();
            }
        }

        /// <summary>
        /// Only _serialize is held here, and every inner handle is released in a single call before
        /// both maps are cleared.
        /// </summary>
        public override void UnsubscribeAllItems()
        {
            lock (_serialize)
            {
                // The base call goes straight to the forwarding implementation; this class's own
                // override would treat inner handles as unknown outer handles.
                base.UnsubscribeMultipleItems(_blendingRecordKeyedCollection.Select(record => record.InnerHandle));
                _blendingRecordKeyedCollection.Clear();
                _itemSubscriptionDictionary.Clear();
            }
        }

        /// <summary>
        /// All handles are validated before any removal; an empty enumeration returns early, and
        /// the finally block still releases the state lock.
        /// </summary>
        public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            var recordHandlePairs = new List<(SubscriptionBlendingRecord, int)>();

            _stateLocking.LockState();
            try
            {
                lock (_serialize)
                {
                    // Go over the handles first and check they exist
                    int i = 0;
                    foreach (int handle in handlesToUnsubscribe)
                    {
                        if (!_itemSubscriptionDictionary.TryGetValue(handle, out var tuple))
                            throw new System.ArgumentException(
                                $"""Attempt to unsubscribe an item subscription using an unknown handle {handle} at index {i} in subscription blending OPC Data Access client.""")
                                .SetErrorId("BriviNex.{96149A2D}");

                        recordHandlePairs.Add((tuple.Item2, handle));
                        i++;
                    }

                    // Exit quickly if the recordHandlePairs list is empty
                    if (recordHandlePairs.Count == 0)
                        return;

                    foreach (var recordHandlePair in recordHandlePairs)
                    {
                        var blendingRecord = recordHandlePair.Item1;
                        int handle = recordHandlePair.Item2;
                        // Detaching from the record may release or loosen the inner subscription,
                        // and the handle-dictionary entry is removed afterwards.
                        BlendingItemUnsubscribe(blendingRecord, handle);
                        _itemSubscriptionDictionary.RemoveExisting(handle);
                    }
                }
            }
            finally
            {
                _stateLocking.UnlockState();
            }
        }

        /// <summary>
        /// One inner event becomes one event per member subscription; events not tied to this
        /// client's records pass through unchanged.
        /// </summary>
        protected override void InnerClientOnItemChanged(object sender, EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            UndelegateItemChangedEventArgs(itemChangedEventArgs).ForAll(InvokeItemChangedEventAndCallback);
        }

        /// <summary>
        /// The new arguments copy the old ones and replace only the group parameters, so the outer
        /// handle stays the same whichever path is taken below.
        /// </summary>
        private void BlendingChangeItemSubscription([NotNull] EasyDAItemSubscriptionArguments oldItemSubscriptionArguments, [NotNull] SubscriptionBlendingRecord oldBlendingRecord, [NotNull] DAHandleGroupArguments handleGroupArguments)
        {
            int handle = handleGroupArguments.Handle;
            var newItemSubscriptionArguments =
                new EasyDAItemSubscriptionArguments(oldItemSubscriptionArguments) { GroupParameters = handleGroupArguments.GroupParameters };

            // If the particular subscription cannot be moved to the new one, then unsubscribe it from the old one and create a new one (or blend into another one)
            if (!_equalityComparer.Equals(newItemSubscriptionArguments, oldItemSubscriptionArguments))
            {
                BlendingItemUnsubscribe(oldBlendingRecord, handle);
                var newBlendingRecord = BlendingSubscribeItem(newItemSubscriptionArguments);
                newBlendingRecord.ItemSubscriptionDictionary.Add(handle, newItemSubscriptionArguments);
                _itemSubscriptionDictionary.ReplaceExisting(handle, (newItemSubscriptionArguments, newBlendingRecord));
                return;
            }

            // If the subscription can be moved and the one in the old record is less than the new one, then change the inner subscription appropriately
            if (_blendingComparer.Compare(newItemSubscriptionArguments, oldBlendingRecord.InnerItemSubscriptionArguments) < 0)
            {
                var newInnerGroupParameters = newItemSubscriptionArguments.GroupParameters;
                oldBlendingRecord.InnerItemSubscriptionArguments.GroupParameters = newInnerGroupParameters;
                var innerHandleGroupArguments = new DAHandleGroupArguments(oldBlendingRecord.InnerHandle, newInnerGroupParameters);
                InnerClient.ChangeItemSubscription(innerHandleGroupArguments);
                oldBlendingRecord.ItemSubscriptionDictionary.ReplaceExisting(handle, newItemSubscriptionArguments);
                _itemSubscriptionDictionary.ReplaceExisting(handle, (newItemSubscriptionArguments, oldBlendingRecord));
            }
            else
            {
                // No tightening is needed, but this handle may have been the strictest member, so
                // the minimum is recomputed; e.g. the inner rate is 100 from this handle, another
                // member is at 500, and this handle changes to 1000, so the inner rate becomes
                // 500.
                oldBlendingRecord.ItemSubscriptionDictionary.ReplaceExisting(handle, newItemSubscriptionArguments);
                _itemSubscriptionDictionary.ReplaceExisting(handle, (newItemSubscriptionArguments, oldBlendingRecord));
                BlendingAdjustInnerSubscription(oldBlendingRecord);
            }
        }

        /// <summary>
        /// Returns the record for the given arguments, creating and subscribing an inner item when
        /// no record with the same server, item and locale exists.
        /// </summary>
        [NotNull]
        private SubscriptionBlendingRecord BlendingSubscribeItem([NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments)
        {
            if (!_blendingRecordKeyedCollection.TryGetValue(itemSubscriptionArguments, out var blendingRecord))
            {
                // Subscription blending record not found, create new
                var innerItemSubscriptionArguments = new EasyDAItemSubscriptionArguments(itemSubscriptionArguments) { Callback = null };
                blendingRecord = new SubscriptionBlendingRecord(this, innerItemSubscriptionArguments);
                // The record is placed in the inner State so UndelegateItemChangedEventArgs can
                // recognise the record's events; members keep their own State in their own
                // arguments.
                innerItemSubscriptionArguments.State = blendingRecord;
                // The record is added to the collection only after the inner subscribe returns, so
                // a throwing subscribe leaves no record behind.
                int innerHandle = InnerClient.SubscribeItem(innerItemSubscriptionArguments);
                blendingRecord.InnerHandle = innerHandle;
                _blendingRecordKeyedCollection.AddNew(blendingRecord);
                return blendingRecord;
            }

            // Subscription blending record found, check if the inner subscription needs to be adjusted
            if (_blendingComparer.Compare(itemSubscriptionArguments, blendingRecord.InnerItemSubscriptionArguments) < 0)
            {
                var newInnerGroupParameters = itemSubscriptionArguments.GroupParameters;
                blendingRecord.InnerItemSubscriptionArguments.GroupParameters = newInnerGroupParameters;
                var innerHandleGroupArguments = new DAHandleGroupArguments(blendingRecord.InnerHandle, newInnerGroupParameters);
                InnerClient.ChangeItemSubscription(innerHandleGroupArguments);
                return blendingRecord;
            }

            // Make sure that we will return the last value even if we are blending (this is not 100% type safe but I think it is fine)
            var lastItemChangedEventArgs = blendingRecord.LastItemChangedEventArgs;
            if (lastItemChangedEventArgs != null)
            {
                var innerItemChangedEventArgs = (EasyDAItemChangedEventArgs) lastItemChangedEventArgs.MemberwiseClone();
                innerItemChangedEventArgs.Arguments = itemSubscriptionArguments;
                InvokeItemChangedEventAndCallback(innerItemChangedEventArgs);
            }
            return blendingRecord;
        }

        /// <summary>
        /// Only the record is updated here; callers must update or remove the handle-dictionary
        /// entry themselves.
        /// </summary>
        private void BlendingItemUnsubscribe([NotNull] SubscriptionBlendingRecord blendingRecord, int handle)
        {
            blendingRecord.ItemSubscriptionDictionary.RemoveExisting(handle);

            // If the blending record is now empty, remove it and unsubscribe it
            if (blendingRecord.ItemSubscriptionDictionary.Count == 0)
            {
                // The last member is leaving, so the record is dropped and its inner subscription
                // released.
                _blendingRecordKeyedCollection.RemoveExisting(blendingRecord);
                InnerClient.UnsubscribeItem(blendingRecord.InnerHandle);
                return;
            }

            // If the blending record was not empty, check if inner subscription needs to be adjusted. We need to recalculate the minimum from the contained arguments.
            BlendingAdjustInnerSubscription(blendingRecord);
        }

        /// <summary>
        /// This method only loosens the inner subscription, when the members' minimum compares
        /// greater than it; e.g. a minimum of rate 500, deadband 0 against an inner rate 100,
        /// deadband 0 gives 1, so the inner rate becomes 500. Tightening is done by the callers at
        /// subscribe and change time.
        /// </summary>
        private void BlendingAdjustInnerSubscription([NotNull] SubscriptionBlendingRecord blendingRecord)
        {
            var minimumItemSubscriptionArguments = blendingRecord.GetItemSubscriptionArgumentsMinimum();
            if (_blendingComparer.Compare(minimumItemSubscriptionArguments, blendingRecord.InnerItemSubscriptionArguments) > 0)
            {
                var newInnerGroupParameters = minimumItemSubscriptionArguments.GroupParameters;
                blendingRecord.InnerItemSubscriptionArguments.GroupParameters = newInnerGroupParameters;
                var handleGroupArguments = new DAHandleGroupArguments(blendingRecord.InnerHandle, newInnerGroupParameters);
                InnerClient.ChangeItemSubscription(handleGroupArguments);
            }
        }

        /// <summary>
        /// An iterator: its body runs lazily while ForAll enumerates the result.
        /// </summary>
        [NotNull]
        private IEnumerable<EasyDAItemChangedEventArgs> UndelegateItemChangedEventArgs([NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            if (itemChangedEventArgs.Arguments.State is not SubscriptionBlendingRecord blendingRecord
                || blendingRecord.SubscriptionBlendingClient != this)
            {
                yield return itemChangedEventArgs;
                yield break;
            }

            EasyDAItemSubscriptionArguments[] argumentsArray;

            // The lock covers only caching the event and snapshotting the member arguments, so
            // member callbacks run outside _serialize on a stable array.
            lock (_serialize)
            {
                // Cache the new event args instance for eventual use in blending (i.e. new subscription may just report the last value to its callback)
                blendingRecord.LastItemChangedEventArgs = new EasyDAItemChangedEventArgs(itemChangedEventArgs);
                argumentsArray = blendingRecord.ItemSubscriptionDictionary.Values.ToArray();
            }

            // Undelegate to user-created items
            foreach (var itemSubscriptionArgument in argumentsArray)
            {
                // Each member gets a shallow clone of the inner event, with Arguments set to that
                // member's own arguments.
                var innerItemChangedEventArgs = (EasyDAItemChangedEventArgs) itemChangedEventArgs.MemberwiseClone();
                innerItemChangedEventArgs.Arguments = itemSubscriptionArgument;
                yield return innerItemChangedEventArgs;
            }
        }

        #endregion

        /// <summary>
        /// Subscription blending comparer.
        /// </summary>
        private class SubscriptionBlendingComparer : IComparer<EasyDAItemSubscriptionArguments>
        {
            public SubscriptionBlendingComparer([NotNull] SubscriptionBlendingEasyDAClient subscriptionBlendingClient)
            {
                _subscriptionBlendingClient = subscriptionBlendingClient;
            }

            /// <summary>
            /// Returns -1 when x has a lower update rate or a lower deadband than y, 0 when both
            /// are equal, and 1 otherwise; e.g. x (rate 100, deadband 5) against y (rate 200,
            /// deadband 0) gives -1 from the rate test. A null x yields 0.
            /// </summary>
            public int Compare(EasyDAItemSubscriptionArguments x, EasyDAItemSubscriptionArguments y)
            {
                if (x == null)
                    return 0;

                if (x.GroupParameters.RequestedUpdateRate < y.GroupParameters.RequestedUpdateRate)
                    return -1;
                if (x.GroupParameters.PercentDeadband < y.GroupParameters.PercentDeadband)
                    return -1;
                if (x.GroupParameters.RequestedUpdateRate == y.GroupParameters.RequestedUpdateRate && x.GroupParameters.PercentDeadband == y.GroupParameters.PercentDeadband)
                    return 0;
                return 1;
            }

            [NotNull]
            private readonly SubscriptionBlendingEasyDAClient _subscriptionBlendingClient;
        }

        /// <summary>
        /// Subscription blending record.
        /// </summary>
        private class SubscriptionBlendingRecord
        {
            public SubscriptionBlendingRecord([NotNull] SubscriptionBlendingEasyDAClient subscriptionBlendingClient, [NotNull] EasyDAItemSubscriptionArguments innerItemSubscriptionArguments)
            {
                InnerItemSubscriptionArguments = innerItemSubscriptionArguments;
                SubscriptionBlendingClient = subscriptionBlendingClient;
            }

            /// <summary>
            /// Stays at the int default until the inner subscribe returns and BlendingSubscribeItem
            /// stores the inner handle.
            /// </summary>
            public int InnerHandle { get; set; }

            /// <summary>
            /// Its GroupParameters are replaced in place when tightening or loosening; the record's
            /// key stays valid because every replacement comes from arguments with the same locale.
            /// </summary>
            [NotNull]
            public EasyDAItemSubscriptionArguments InnerItemSubscriptionArguments { get; }

            /// <summary>
            /// Set on each inner event, and replayed to later joiners that do not tighten the
            /// subscription.
            /// </summary>
            [CanBeNull]
            public EasyDAItemChangedEventArgs LastItemChangedEventArgs { get; set; }

            /// <summary>
            /// Outer handles of the members; when it becomes empty, the record and its inner
            /// subscription are removed.
            /// </summary>
            [NotNull]
            [ElementsNotNull]
            public Dictionary<int, EasyDAItemSubscriptionArguments> ItemSubscriptionDictionary { get; } = new Dictionary<int, EasyDAItemSubscriptionArguments>();

            [NotNull]
            public SubscriptionBlendingEasyDAClient SubscriptionBlendingClient { get; }

            /// <summary>
            /// A linear scan keeps the first argument that compares below the current minimum; e.g.
            /// rates 500, 100 and 300 at equal deadband yield 100. Callers call it only while the
            /// record has a member, since an empty record gives null.
            /// </summary>
            [NotNull]
            public EasyDAItemSubscriptionArguments GetItemSubscriptionArgumentsMinimum()
            {
                EasyDAItemSubscriptionArguments minimumItemSubscriptionArguments = null;

                foreach (var itemSubscriptionArgument in ItemSubscriptionDictionary.Values)
                {
                    if (minimumItemSubscriptionArguments == null || SubscriptionBlendingClient._blendingComparer.Compare(itemSubscriptionArgument, minimumItemSubscriptionArguments) < 0)
                        minimumItemSubscriptionArguments = itemSubscriptionArgument;
                }

                return minimumItemSubscriptionArguments;
            }
        }

        /// <summary>
        /// Subscription equality comparer.
        /// </summary>
        private class SubscriptionEqualityComparer : IEqualityComparer<EasyDAItemSubscriptionArguments>
        {
            public SubscriptionEqualityComparer([NotNull] SubscriptionBlendingEasyDAClient subscriptionBlendingClient)
            {
                _subscriptionBlendingClient = subscriptionBlendingClient;
            }

            [MustUseReturnValue]
            [Pure]
            public bool Equals(EasyDAItemSubscriptionArguments x, EasyDAItemSubscriptionArguments y)
            {
                // Two nulls are equal, and null against a non-null value is not equal.
                if (x == null || y == null)
                    return (x == y);

                // Update rate, deadband, callback and state are ignored, so subscriptions that
                // differ only in those share a record.
                return x.ServerDescriptor.Equals(y.ServerDescriptor) && x.ItemDescriptor.Equals(y.ItemDescriptor)
                    && x.GroupParameters.Locale == y.GroupParameters.Locale;
            }

            [MustUseReturnValue]
            [Pure]
            public int GetHashCode(EasyDAItemSubscriptionArguments obj)
            {
                // Combines exactly the three values compared in Equals, so arguments that are
                // equal always hash alike.
                return obj.ServerDescriptor.GetHashCode() ^ obj.ItemDescriptor.GetHashCode() ^ obj.GroupParameters.Locale.GetHashCode();
            }

            [NotNull]
            private readonly SubscriptionBlendingEasyDAClient _subscriptionBlendingClient;
        }
    }
}
