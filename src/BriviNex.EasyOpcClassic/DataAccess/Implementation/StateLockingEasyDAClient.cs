using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.Implementation;

/// <summary>
/// Implements <see cref="BriviNex.BaseLib.Internal.IStateLocking"/> interface on top of <see cref="HandleMappingEasyDAClient"/> base class.
/// </summary>
internal class StateLockingEasyDAClient : HandleMappingEasyDAClient, BriviNex.BaseLib.Internal.IStateLocking
{
    /// <summary>
    /// Subscriptions made while locked, keyed by the external handle already handed to the caller;
    /// nothing reaches the inner client until the last unlock.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _addSubscriptionArgumentsDictionary =
        new Dictionary<int, EasyDAItemSubscriptionArguments>();
    /// <summary>
    /// Pending group parameter changes for subscriptions that already exist on the inner client.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<int, DAGroupParameters> _changeSubscriptionParametersDictionary =
        new Dictionary<int, DAGroupParameters>();
    /// <summary>
    /// Existing handles unsubscribed while locked; a handle is never in both this set and the add
    /// dictionary.
    /// </summary>
    [NotNull]
    private readonly HashSet<int> _removeHandleSet = new HashSet<int>();

    /// <summary>
    /// Nesting depth of LockState calls; the state counts as locked while it is nonzero.
    /// </summary>
    private int _stateLockCount;

    [NotNull]
    private readonly object _serialize = new object();

    #region Construction

    /// <summary>
    /// Handles are allocated starting from a fixed base value passed to the handle-mapping base
    /// class.
    /// </summary>
    public StateLockingEasyDAClient([NotNull] IEasyDAClient innerClient)
        :
        base(156000000, Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
    }

    #endregion

    /// <inheritdoc />
    public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
    {
        lock (_serialize)
        {
            if (!IsStateLocked)
            {
                base.ChangeMultipleItemSubscriptions(argumentsArray);
                return;
            }

            // While locked, the inner client is not touched; the change is only recorded for
            // replay on unlock.
            LockedChangeMultipleItemSubscriptions(argumentsArray);
        }
    }

    /// <inheritdoc />
    [Pure]
    public override EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
    {
        lock (_serialize)
        {
            return !IsStateLocked
                ? base.GetItemSubscriptionArguments(handle)
                : LockedGetItemSubscriptionArguments(handle);
        }
    }

    /// <inheritdoc />
    [Pure]
    public override bool IsKnownItemSubscriptionHandle(int handle)
    {
        lock (_serialize)
        {
            return !IsStateLocked
                ? base.IsKnownItemSubscriptionHandle(handle)
                : LockedIsKnownItemSubscriptionHandle(handle);
        }
    }

    /// <inheritdoc />
    public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        lock (_serialize)
        {
            return !IsStateLocked
                ? base.SubscribeMultipleItems(itemSubscriptionArgumentsArray)
                : LockedSubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }
    }

    /// <inheritdoc />
    public override void UnsubscribeAllItems()
    {
        lock (_serialize)
        {
            if (!IsStateLocked)
            {
                base.UnsubscribeAllItems();
                return;
            }

            LockedUnsubscribeAllItems();
        }
    }

    /// <inheritdoc />
    public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
    {
        lock (_serialize)
        {
            if (!IsStateLocked)
            {
                base.UnsubscribeMultipleItems(handlesToUnsubscribe);
                return;
            }

            LockedUnsubscribeMultipleItems(handlesToUnsubscribe);
        }
    }

    #region Implementation of IStateLocking

    /// <summary>
    /// Read without taking _serialize; callers in this class already hold it.
    /// </summary>
    public bool IsStateLocked => _stateLockCount != 0;

    public void LockState()
    {
        lock (_serialize)
        {
            // Locks nest: two LockState calls need two UnlockState calls before pending changes
            // are applied.
            _stateLockCount++;
            if (_stateLockCount == 1)
            {
                OnFirstLockState();
            }
        }
    }

    public void UnlockState()
    {
        lock (_serialize)
        {
            // Unbalanced UnlockState drives the count negative, which still reads as locked and
            // never reaches the commit.
            _stateLockCount--;
            if (_stateLockCount == 0)
            {
                // Pending work is applied while still holding _serialize, so no other call sees a
                // half-applied state.
                OnLastUnlockState();
            }
        }
    }

    #endregion

    /// <inheritdoc />
    protected override object GetService(System.Type serviceType)
    {
        if (serviceType == typeof(BriviNex.BaseLib.Internal.IStateLocking))
        {
            return this;
        }

        return base.GetService(serviceType);
    }

    private void LockedChangeItemSubscription([NotNull] DAHandleGroupArguments handleGroupArguments)
    {
        var handle = handleGroupArguments.Handle;
        var groupParameters = handleGroupArguments.GroupParameters;

        // A handle subscribed during this lock has no inner subscription yet, so its stored
        // arguments are edited directly instead of recording a change.
        if (_addSubscriptionArgumentsDictionary.TryGetValue(handle, out var innerItemSubscriptionArguments))
        {
            // For this particular handle, we only change record in the dictionary of items to be added
            if (innerItemSubscriptionArguments.GroupParameters == groupParameters)
            {
                return;
            }

            // A new arguments object is built rather than mutating the stored one, because that
            // object may have been returned to a caller.
            var itemSubscriptionArguments = new EasyDAItemSubscriptionArguments(innerItemSubscriptionArguments)
            {
                GroupParameters = new DAGroupParameters(groupParameters)
            };
            _addSubscriptionArgumentsDictionary.ReplaceExisting(handle, itemSubscriptionArguments);
        }
        else
        {
            // Existing subscription: compare against the parameters the inner client currently
            // has.
            innerItemSubscriptionArguments = base.GetItemSubscriptionArguments(handle);

            // Optimization: if the change matches what is already on the server, we just remove any missed change record
            if (groupParameters == innerItemSubscriptionArguments.GroupParameters)
            {
                // Changing back to the current parameters cancels any earlier pending change, e.g.
                // A to B then B to A leaves nothing to send.
                _changeSubscriptionParametersDictionary.Remove(handle);
                return;
            }

            // We simply record the change in the dictionary of changes to be made (later committed by calling the inner client)
            _changeSubscriptionParametersDictionary[handle] = groupParameters;
        }
    }

    private void LockedChangeMultipleItemSubscriptions([NotNull] [ItemNotNull] DAHandleGroupArguments[] argumentsArray)
    {
        // Check all indices
        for (var index = 0; index < argumentsArray.Length; index++)
        {
            var handle = argumentsArray[index].Handle;
            if (!LockedIsKnownItemSubscriptionHandle(handle))
            {
                throw new System.ArgumentException(
                    $"Attempt to change an item subscription using an unknown handle {handle} at index {index} in state locking OPC Data Access client.")
                    .SetErrorId("BriviNex.{F4E1649F}");
            }
        }

        // Change all item subscriptions
        argumentsArray.ForAll(LockedChangeItemSubscription);
    }

    [NotNull]
    private EasyDAItemSubscriptionArguments LockedGetItemSubscriptionArguments(int handle)
    {
        // Calls the public override, which re-enters _serialize; this works because C# monitors
        // are reentrant.
        if (!IsKnownItemSubscriptionHandle(handle))
        {
            throw new System.ArgumentException(
                $"Attempt to get item subscription arguments using an unknown handle {handle} in state locking OPC Data Access client.")
                    .SetErrorId("BriviNex.{89A0ADE9}");
        }

        // Handles added during the lock are answered from the pending record.
        if (_addSubscriptionArgumentsDictionary.TryGetValue(handle, out var result))
        {
            // Optimization: When this particular handle is only to be added, return the dictionary value.
            return result;
        }

        // Optimization: We may create a copy of item subscription arguments only when needed, i.e. when there is
        // a change record for such handle. Otherwise, we may access the inner (locked) client.
        result = base.GetItemSubscriptionArguments(handle);
        // A pending change is overlaid on a copy so the caller sees the parameters that will apply
        // after unlock.
        if (_changeSubscriptionParametersDictionary.TryGetValue(handle, out var groupParameters))
        {
            result = new EasyDAItemSubscriptionArguments(result)
            {
                GroupParameters = new DAGroupParameters(groupParameters)
            };
        }

        return result;
    }

    private bool LockedIsKnownItemSubscriptionHandle(int handle)
    {
        if (_addSubscriptionArgumentsDictionary.ContainsKey(handle))
        {
            return true;
        }

        // Checked before the base lookup because an unsubscribed handle is still known to the
        // inner client until unlock.
        if (_removeHandleSet.Contains(handle))
        {
            return false;
        }

        // For all other cases, use the normal non-state-locked functionality.
        return base.IsKnownItemSubscriptionHandle(handle);
    }

    private void LockedSubscribeItem(
        [NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments, int newHandle)
    {
        // Caller's arguments are copied so later changes by the caller do not alter the pending
        // subscription.
        var cloneArguments = new EasyDAItemSubscriptionArguments(itemSubscriptionArguments);
        _addSubscriptionArgumentsDictionary.AddNew(newHandle, cloneArguments);
    }

    [NotNull]
    private int[] LockedSubscribeMultipleItems(
        [NotNull] [ItemNotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        // We avoid touching the underlying client at all, all we do is prepare some data structures for it.
        var inLength = itemSubscriptionArgumentsArray.Length;
        var newHandleArray = new int[inLength];
        for (var index = 0; index < inLength; index++)
        {
            var itemSubscriptionArguments = itemSubscriptionArgumentsArray[index];
            // Obtain a new external handle
            var newHandle = ObtainNewHandle();
            LockedSubscribeItem(itemSubscriptionArguments, newHandle);
            newHandleArray[index] = newHandle;
        }

        return newHandleArray;
    }

    private void LockedUnsubscribeAllItems()
    {
        // Existing handles not already marked for removal, plus all pending adds; the union avoids
        // passing a handle twice.
        var handlesToUnsubscribe = GetItemSubscriptionHandles().Except(_removeHandleSet)
            .Union(_addSubscriptionArgumentsDictionary.Keys);
        LockedUnsubscribeMultipleItems(handlesToUnsubscribe);
    }

    private void LockedUnsubscribeMultipleItems([NotNull] IEnumerable<int> handlesToUnsubscribe)
    {
        // Materialized once because the sequence is enumerated twice and may be lazy.
        var handlesToUnsubscribeList = handlesToUnsubscribe.ToList();

        // Validate everything first so a bad handle throws before any pending state is modified.
        for (var index = 0; index < handlesToUnsubscribeList.Count; index++)
        {
            var handle = handlesToUnsubscribeList[index];
            if (!LockedIsKnownItemSubscriptionHandle(handle))
            {
                throw new System.ArgumentException(
                    $"Attempt to unsubscribe an item subscription using an unknown handle {handle} at index {index} in state locking OPC Data Access client.")
                        .SetErrorId("BriviNex.{B729A915}");
            }
        }

        // Remove all subscription
        handlesToUnsubscribeList.ForEach(LockedUnsubscribeItem);
    }

    private void LockedUnsubscribeItem(int oldHandle)
    {
        // A pending add is simply dropped, so subscribing and unsubscribing in one lock never
        // touches the inner client.
        if (_addSubscriptionArgumentsDictionary.TryGetValue(oldHandle, out _))
        {
            // The unsubscribed item was an add-subscription, it never went through. Just fix internal data structures.
            _addSubscriptionArgumentsDictionary.RemoveExisting(oldHandle);
        }
        else
        {
            // Remove any change
            _changeSubscriptionParametersDictionary.Remove(oldHandle);

            // Existing item subscription. Mark it for removal. Actual removal will be done later when unlocking.
            _removeHandleSet.AddNew(oldHandle);
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void OnFirstLockState()
    {
        // Nothing specific has to be done.
    }

    /// <summary>
    /// Commit order: removals and reuse first, then group changes, then new subscriptions.
    /// </summary>
    private void OnLastUnlockState()
    {
        // Nothing to do?
        if (_addSubscriptionArgumentsDictionary.Count == 0 && _removeHandleSet.Count == 0 &&
            _changeSubscriptionParametersDictionary.Count == 0)
        {
            return;
        }

        // We must go and touch the underlying client. 
        var subscribeTogetherInnerHandleList = new List<int>();

        // Calculate mapping from data structures, so that it is easy to search for a new subscription.
        var entryTogetherDictionary =
            new Dictionary<EasyDAItemSubscriptionArguments, IList<int>>();
        // Groups pending adds by equal arguments; e.g. three adds of the same item give one key
        // with three handles.
        foreach (var keyValuePair in _addSubscriptionArgumentsDictionary)
        {
            var externalHandle = keyValuePair.Key;
            var entry = keyValuePair.Value;
            if (!entryTogetherDictionary.TryGetValue(entry, out var together))
            {
                together = new List<int>();
                entryTogetherDictionary.AddNew(entry, together);
            }

            together.Add(externalHandle);
        }

        // We don't intend to modify the _removeHandleSet unless we really change the underlying client.
        var removeHandlesToBeRemoved = new List<int>();
        foreach (var unsubscribeExternalHandle in _removeHandleSet)
        {
            // Arguments of an existing subscription due for removal; if an equal pending add
            // exists, the existing one is reused.
            var itemSubscriptionArguments = base.GetItemSubscriptionArguments(unsubscribeExternalHandle);
            if (!entryTogetherDictionary.TryGetValue(itemSubscriptionArguments, out var together))
            {
                // This item has to be removed from the server.
                subscribeTogetherInnerHandleList.Add(unsubscribeExternalHandle);
                continue;
            }

            // There is a new entry that can be *replacing* this item. We remove the entry from all structures,
            // so that it won't be added to the server.
            var subscribeExternalHandle = together[0];
            // Each reuse consumes one waiting handle so one existing subscription never serves two
            // new handles.
            together.RemoveAt(0);
            if (together.Count == 0)
            {
                entryTogetherDictionary.RemoveExisting(itemSubscriptionArguments);
            }

            // Map those two external handles
            RemapHandle(unsubscribeExternalHandle, subscribeExternalHandle);

            // Send the old handle to be removed from the underlying client outside this loop and postpone the removal from _removeHandleSet.
            removeHandlesToBeRemoved.Add(unsubscribeExternalHandle);
            // The reused handle must no longer be subscribed by MappedSubscribeMultipleItems
            // below.
            _addSubscriptionArgumentsDictionary.RemoveExisting(subscribeExternalHandle);
        }

        // Actually remove all those handles from the remove set
        removeHandlesToBeRemoved.ForEach(handle => _removeHandleSet.RemoveExisting(handle));

        if (subscribeTogetherInnerHandleList.Count != 0)
        {
            // Only removals with no matching new entry reach the inner client.
            base.UnsubscribeMultipleItems(subscribeTogetherInnerHandleList);
        }

        // Cleared after the inner call; if that call throws, the pending removals remain.
        _removeHandleSet.Clear();

        // Update group parameters
        var changeGroupHandleArgumentArray =
            _changeSubscriptionParametersDictionary.Select(
                pair => new DAHandleGroupArguments(pair.Key, pair.Value)).ToArray();
        if (changeGroupHandleArgumentArray.Length != 0)
        {
            // Group changes are sent after removals so handles being dropped are not updated
            // needlessly.
            base.ChangeMultipleItemSubscriptions(changeGroupHandleArgumentArray);
        }
        _changeSubscriptionParametersDictionary.Clear();

        // Subscribe the rest (entryTogetherDictionary)
        MappedSubscribeMultipleItems(_addSubscriptionArgumentsDictionary);
        _addSubscriptionArgumentsDictionary.Clear();
    }
}
