/*
 * Keeps OPC Data Access item subscriptions alive on one server. Items are grouped into server-side
 * subscriptions by update rate and locale, and value changes and errors go to each item's callback
 * and to the ItemChanged event. Public calls only check state under lock(this) and enqueue work in
 * _tasks. A one-shot timer then runs due tasks in order, and every queued task takes
 * _privateActionLock before it touches the two item maps. Failed server operations leave their
 * items in the work list, which is queued again after TopicRetrialDelay. Server status changes
 * invalidate subscriptions, rebuild them or report errors, and cancellation destroys server
 * subscriptions and frees handles before disposal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
// ReSharper disable once RedundantNameQualifier
internal class NetApiSubscription : IDisposable
{

    #region Re-serializable Members

    #region Constructor

    /// <summary>
    /// Stores the collaborators and starts no server work. Nothing runs until a public method
    /// enqueues a task.
    /// </summary>
    public NetApiSubscription(Guid subscriptionSetId, [NotNull] ServerDescriptor serverDescriptor, [NotNull] NetApiEasyDAClient netApiEasyDAClient, [NotNull] NetApiSubscriptionHandleManager subscriptionHandleManager, [NotNull] NetApiOpcServerCache opcServerCache, [NotNull] Action<NetApiSubscription> subscriptionCanceled)
    {
        SubscriptionSetId = subscriptionSetId;
        // A fresh Guid is assigned per instance and is not reassigned in this class, so Equals and
        // GetHashCode below are stable for the object's lifetime.
        SubscriptionId = Guid.NewGuid();
        // Keeps a new ServerDescriptor built from the argument, not the caller's instance.
        _serverDescriptor = new ServerDescriptor(serverDescriptor);
        _netApiEasyDAClient = netApiEasyDAClient;
        _opcServerCache = opcServerCache;
        // The single-argument Timer constructor leaves the timer unarmed. AddTask arms it with
        // Change when the first due task arrives.
        _timer = new Timer(OnTimer);
        _subscriptionHandleManager = subscriptionHandleManager;
        // Invoked from CancelSubscriptionTask after server subscriptions are destroyed and handles
        // freed, so the owner can drop this instance.
        _subscriptionCanceled = subscriptionCanceled;
    }

    #endregion

    #region Re-serializable Properties

    [NotNull]
    public ServerDescriptor ServerDescriptor => _serverDescriptor;

    public Guid SubscriptionId { get; private set; }

    public Guid SubscriptionSetId { get; private set; }

    /// <summary>
    /// Raised by OnItemChanged after the item's own callback, or in a batch through RaiseMessages.
    /// Exceptions thrown by handlers are swallowed there.
    /// </summary>
    [field: NonSerialized]
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once PublicEvent
    public event EasyDAItemChangedEventHandler ItemChanged;

    #endregion

    #region Methods

    /// <summary>
    /// Two instances are equal when their SubscriptionId values match. Any other type, or null,
    /// compares unequal.
    /// </summary>
    public override bool Equals([CanBeNull] object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        var subscription = obj as NetApiSubscription;
        if (subscription != null) return subscription.SubscriptionId == SubscriptionId;
        return false;
    }

    /// <summary>
    /// Hashes the same Guid that Equals compares, so the pair stays consistent for use as a
    /// dictionary or set key.
    /// </summary>
    public override int GetHashCode()
    {
        return SubscriptionId.GetHashCode();
    }

    #endregion

    #endregion

    #region Re-serializable Properties

    /// <summary>
    /// Guards lazy creation, connection and disposal of _server. GetServer and Dispose(bool) both
    /// take it.
    /// </summary>
    [NotNull]
    private readonly object _serverLock = new object();

    /// <summary>
    /// Serializes every queued task and the status-change handler, so _subscribedItemsByHandles and
    /// _subscribedItemsBySubscription are only mutated by one thread at a time.
    /// </summary>
    [NotNull]
    private readonly object _privateActionLock = new object();

    /// <summary>
    /// Null until the first GetServer call. Dispose(bool) disposes it and sets it back to null.
    /// </summary>
    [CanBeNull]
    private NetApiOpcDaServerLink _server;

    /// <summary>
    /// Refreshed on every GetServer call and passed to ToDAVtqResult when data-change values are
    /// converted.
    /// </summary>
    private OpcTechnologies _lastTechnology;

    #endregion

    #region Methods


    /// <summary>
    /// Disposes the object.
    /// </summary>
    public void Dispose()
    {
        // Set before taking the lock so that a timer tick or task already running sees the flag
        // and returns early instead of waiting.
        _canceled = true;
        lock (this)
        {
            // Running under lock(this) keeps disposal from interleaving with the public methods
            // that enqueue tasks under the same lock.
            Dispose(true);
        }
        GC.SuppressFinalize(this);
    }

    #endregion

    #region Backstage

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ServerDescriptor _serverDescriptor;

    [NotNull]
    private readonly NetApiEasyDAClient _netApiEasyDAClient;

    [NotNull]
    private readonly NetApiOpcServerCache _opcServerCache;

    /// <summary>
    /// Read without a lock as a cheap early exit, then read again after the lock is taken. volatile
    /// makes a write from another thread visible to those reads.
    /// </summary>
    private volatile bool _canceled;

    /// <summary>
    /// Only the first Interlocked.Exchange from 0 to 1 gets past the guard in Dispose(bool), so
    /// concurrent or repeated disposal runs the body once.
    /// </summary>
    private int _disposeEntered;

    /// <summary>
    /// Set only at the end of Dispose(bool). Until then, the code that runs during disposal still
    /// sees the object as not disposed.
    /// </summary>
    private volatile bool _disposed;

    [NotNull]
    private readonly Timer _timer;
    # region volatile

    /// <summary>
    /// Maps each live server-side subscription to the items attached to it.
    /// DestroyUnusedSubscriptions destroys entries whose item list is empty.
    /// </summary>
    [NotNull]
    private readonly MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments> _subscribedItemsBySubscription = new MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();

    /// <summary>
    /// Taken only by Destroy.
    /// </summary>
    [NotNull]
    private readonly object _subscriptionLock = new object();

    [NotNull]
    private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager;

    [NotNull]
    private readonly Action<NetApiSubscription> _subscriptionCanceled;
    # endregion
    # region Tasks

    /// <summary>
    /// Every item this instance knows about, keyed by its handle. Items in permanent error stay
    /// here too, so their handles can be freed on cancel.
    /// </summary>
    [NotNull]
    private readonly Dictionary<int, NetApiDaItemSubscriptionArguments> _subscribedItemsByHandles = new Dictionary<int, NetApiDaItemSubscriptionArguments>();

    /// <summary>
    /// Pending work ordered by due time. The head is the task that is due first, and OnTimer always
    /// takes tasks from index 0.
    /// </summary>
    [NotNull]
    private readonly SortedListWithSameKey<TickCountWithPeriod, Action> _tasks = new SortedListWithSameKey<TickCountWithPeriod, Action>();

    /// <summary>
    /// Serializes Change calls on _timer between AddTask, StartCanceling and OnTimer.
    /// </summary>
    [NotNull]
    private readonly object _timerLock = new object();
    # endregion
    #endregion
    # region Operations
    /// <summary>
    /// Adds items to the subscription.
    /// </summary>
    /// <param name="opcItemSubscriptionArgumentsArray"></param>
    public void AddItems([NotNull] IEnumerable<NetApiDaItemSubscriptionArguments> opcItemSubscriptionArgumentsArray)
    {
        // Unlocked checks give a fast exit. The same checks are repeated under the lock because
        // another thread may cancel in between.
        if (_disposed) return;
        if (_canceled) return;

        lock (this)
        {
            if (_disposed) return;
            if (_canceled) return;

            var itemsToAdd = new List<NetApiDaItemSubscriptionArguments>();
            var itemsToEvent = new List<NetApiDaItemSubscriptionArguments>();
            List<int> handles = new List<int>();
            foreach (var subscriptionInput in opcItemSubscriptionArgumentsArray)
            {
                // Inputs that already carry an exception are not sent to the server. They are
                // marked to have that error raised once by EventItems.
                if (subscriptionInput.Exception == null)
                    itemsToAdd.Add(subscriptionInput);
                else
                { // Move to permanent error
                    subscriptionInput.SubscriptionState = NetApiItemSubscriptionState.PermanentErrorToEvent;
                    itemsToEvent.Add(subscriptionInput);
                }
                // A handle is collected for every input, errored ones included, so all of them are
                // assigned to this subscription.
                handles.Add(subscriptionInput.Handle);
            }
            // Handles are assigned at once, while the server work itself is deferred to the task
            // queue.
            _subscriptionHandleManager.AssignHandles(handles.ToArray(), this);

            // The error-event task is queued before the add task. Both use delay 0, so they run on
            // the next timer tick rather than on the caller's thread.
            if (itemsToEvent.Any())
                AddTask(() => EventItems(itemsToEvent, null), 0);
            if (itemsToAdd.Any())
                AddTask(() => AddItems(itemsToAdd), 0);
        }
    }

    /// <summary>
    /// Cancels the subscription.
    /// </summary>
    public void CancelSubscription()
    {
        // Unlike the other public methods, this one does not return when already canceled. A
        // repeated call enqueues another cancel work item.
        if (_disposed) return;
        lock (this)
        {
            if (_disposed) return;
            _canceled = true;
            // StartCancelTask stops the timer and clears queued tasks at once, then tears down the
            // server state on a thread-pool thread.
            StartCancelTask();
        }
    }

    /// <summary>
    /// Removes items from the subscription.
    /// </summary>
    /// <param name="handles"></param>
    public void RemoveItems([NotNull] int[] handles)
    {
        // Returns without effect after cancellation or disposal, so handles passed in then are not
        // unassigned here.
        if (_disposed) return;
        if (_canceled) return;

        lock (this)
        {
            if (_disposed) return;
            if (_canceled) return;

            // Handles are unassigned from the manager right away. Server-side removal and freeing
            // of the handles happen later in RemoveItemsL1.
            _subscriptionHandleManager.UnassignHandles(handles);
            // An empty array unassigns nothing and queues no task.
            if (handles.Any())
                AddTask(() => RemoveItemsL1(handles), 0);
        }
    }

    /// <summary>
    /// Modifies Handles of group arguments
    /// </summary>
    /// <param name="argumentsArray"></param>
    public void ModifyItems([NotNull] DAHandleGroupArguments[] argumentsArray)
    {
        // The new group parameters are applied later by ModifyItems0 on the timer thread.
        if (_disposed) return;
        if (_canceled) return;

        lock (this)
        {
            if (_disposed) return;
            if (_canceled) return;

            if (argumentsArray.Any())
                AddTask(() => ModifyItems0(argumentsArray), 0);
        }
    }

    /// <summary>
    /// Runs as a queued task. It resolves handles to known items and decides per item whether a
    /// server modification is needed.
    /// </summary>
    private void ModifyItems0([NotNull] IEnumerable<DAHandleGroupArguments> argumentsArray)
    {
        if (_canceled || _disposed) return;

        lock (_privateActionLock)
        {
            if (_canceled || _disposed) return;

            var itemsToModify = new List<NetApiDaItemSubscriptionArguments>();
            foreach (var handleGroup in argumentsArray)
            {
                NetApiDaItemSubscriptionArguments subscriptionItem;
                // Unknown handles, and items that are invalid or in permanent error, are skipped
                // without any event.
                if (_subscribedItemsByHandles.TryGetValue(handleGroup.Handle, out subscriptionItem) &&
                    !subscriptionItem.IsInvalidOrPermanentError())
                {
                    // Items that can be modified get the target parameters stored aside in
                    // GroupParametersToModified. The server call happens in the private
                    // ModifyItems, and GroupParameters is not changed here.
                    if (subscriptionItem.CanBeModified())
                    {
                        subscriptionItem.GroupParametersToModified = new DAGroupParameters(handleGroup.GroupParameters);
                        itemsToModify.Add(subscriptionItem);
                    }
                    else if (subscriptionItem.IsWaitingToAdd())
                    {
                        // An item still waiting to be added has no server subscription yet. Its
                        // parameters are changed in place, so the pending add uses them.
                        NetApiEasyToOpcNetApi.SetItemParameters(subscriptionItem.Item, handleGroup.GroupParameters);
                        subscriptionItem.GroupParameters = new DAGroupParameters(handleGroup.GroupParameters);
                    }
                }
            }

            // Calls the private list overload directly while _privateActionLock is held. The lock
            // is re-entrant on this thread.
            ModifyItems(itemsToModify);
        }
    }

    #endregion

    #region Other

    /// <summary>
    /// Teardown order matters. Queued work is stopped first, then server subscriptions are
    /// destroyed and handles freed, then the timer and server link are released.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        // The return value is the previous value of the flag, so only the first caller sees 0 and
        // continues.
        if (Interlocked.Exchange(ref _disposeEntered, 1) != 0)
            return;
        if (_disposed) return;
        if (disposing)
        {
            // Clears the task queue and disarms the timer, so no new task starts while the
            // subscriptions below are being destroyed.
            StartCanceling();
            // Passing null instead of true keeps CancelSubscriptionTask from calling Dispose again
            // from inside disposal.
            CancelSubscriptionTask(null);
            // Disposed only after StartCanceling, so no code path arms the timer again after it is
            // gone.
            _timer.Dispose();

            // The server link is released under _serverLock so that a concurrent GetServer cannot
            // use it while it is being disposed.
            lock (_serverLock)
            {
                if (_server != null)
                {
                    _server.Dispose();
                    _server = null;
                }
            }
        }
        _disposed = true;

    }

    # region Tasks

    /// <summary>
    /// Queues a task to run after delay milliseconds. It only arms the timer when the new task
    /// becomes the head of the queue.
    /// </summary>
    private void AddTask([NotNull] Action task, int delay, bool ifSameKeyInsertBefore = false)
    {
        if (_canceled) return;
        lock (_tasks)
        {
            if (_canceled) return;
            // All existing keys are recalculated against the same tick count as the new key, so
            // their remaining delays and the new delay are compared on one time base.
            var tickCount = Environment.TickCount;

            // Recalculate periods on all tasks
            for (int i = 0; i < _tasks.Count; i++)
                _tasks.ElementAt(i).Key.Recalculate(tickCount);

            // Now add the new task
            _tasks.Add(new TickCountWithPeriod(tickCount, delay), task, ifSameKeyInsertBefore);

            // The timer is armed only when the new task is at the head of the queue. Otherwise
            // OnTimer is running, or is already armed for the head task, and re-arms itself from
            // the head's remaining delay.
            if (_tasks.Count == 1 || ReferenceEquals(_tasks.ElementAt(0).Value, task))
            {
                lock (_timerLock)
                {
                    // A period of -1 (Timeout.Infinite) makes the timer one-shot. OnTimer decides
                    // whether and when it fires again.
                    _timer.Change(delay, -1);
                }
            }
        }
    }

    /// <summary>
    /// Sets _canceled first, so AddTask rejects new work. Then the queue is emptied and the timer
    /// disarmed with both values -1.
    /// </summary>
    private void StartCanceling()
    {
        _canceled = true;
        lock (_tasks)
        {
            _tasks.Clear();
            lock (_timerLock)
            {
                // Both values -1 disable the timer entirely until Change is called again.
                _timer.Change(-1, -1);
            }
        }
    }

    /// <summary>
    /// Stops queued work at once. The blocking server teardown and the final Dispose run later on a
    /// thread-pool thread.
    /// </summary>
    private void StartCancelTask()
    {
        StartCanceling();
        // The boxed true tells CancelSubscriptionTask to call Dispose once it has torn down the
        // subscriptions.
        ThreadPool.QueueUserWorkItem(CancelSubscriptionTask, true);
    }

    /// <summary>
    /// Timer callback. It runs every due task in queue order and re-arms the timer for the first
    /// task that is not yet due.
    /// </summary>
    private void OnTimer([CanBeNull] object state)
    {
        Action task;
        do
        {
            if (_canceled) return;
            task = null;
            lock (_tasks)
            {
                if (_tasks.Count > 0)
                {
                    // Only the head is examined, because _tasks is sorted and a later entry cannot
                    // be due before it.
                    var item = _tasks.ElementAt(0);
                    var tickCount = Environment.TickCount;
                    // This is the remaining delay of the head task at this tick. Zero or less
                    // means it is due now.
                    var recalculatedPeriod = item.Key.GetRecalculatedPeriod(tickCount);
                    // For example, a task queued with delay 2000 and checked 2500 ms later is due.
                    // Checked 500 ms later, the timer is re-armed for about 1500 ms.
                    if (recalculatedPeriod <= 0)
                    {
                        task = item.Value;
                        _tasks.RemoveAt(0);
                    }
                    else
                        lock (_timerLock)
                        {
                            // Re-arming here leaves task null, which ends the loop. The next tick
                            // starts again from the head.
                            _timer.Change(recalculatedPeriod, -1);
                        }
                }
            }

            // The task runs outside the _tasks lock, so it can call AddTask without blocking. It
            // takes its own locks.
            if (task != null)
                task();

        }
        // Loop for the next task that may be ready
        while (task != null);
    }

    # endregion

    # region Control methods

    /// <summary>
    /// Creates one server-side subscription for the given update rate and locale. It returns null
    /// with the exception set when connecting, converting the locale or creating the subscription
    /// fails.
    /// </summary>
    [CanBeNull]
    // ReSharper disable once RedundantNameQualifier
    private NetApiOpcDaSubscription CreateSubscription([NotNull] NetApiSubscriptionGlobalParameters parameters, [CanBeNull] out Exception exception)
    {
        Opc.Da.ISubscription subscription = null;
        // GetServer connects on every call. A failed connect is reported only through exception,
        // so the server object is not used here in that case.
        var server = GetServer(out exception);
        if (exception != null) return null;
        var locale = server.ToLocale(parameters.Locale, out exception);
        if (exception != null) return null;
        Opc.Da.SubscriptionState subscriptionStateViewer;
        // The server reports the state it actually applied in subscriptionStateViewer. The rate
        // and locale it accepted can differ from the ones requested.
        subscription = server.Server.CreateSubscription(
            new Opc.Da.SubscriptionState
            {
                UpdateRate = parameters.UpdateRate,
                Locale = locale
            },
            Subscription_DataChanged,
            out subscriptionStateViewer,
            out exception);
        if (exception != null) return null;

        // When the server kept the requested locale, the caller's original locale value is reused.
        // Otherwise the server's locale is mapped back through GetLocale.
        var longLocale = (locale == subscriptionStateViewer.Locale)
                            ? parameters.Locale
                            : server.GetLocale(subscriptionStateViewer.Locale);
        var eot = new NetApiOpcDaSubscription(new NetApiSubscriptionGlobalParameters(subscriptionStateViewer.UpdateRate, longLocale), subscription);
        // Registers the subscription as a key with no item yet. Items are attached in ParseResult
        // once the server has accepted them.
        _subscribedItemsBySubscription.Add(eot, null);

        return eot;
    }

    /// <summary>
    /// Sends unsubscribe call to the server
    /// </summary>
    /// <param name="subscription"></param>
    /// <returns>true if successful, false otherwise</returns>
    private bool DestroySubscription([NotNull] NetApiOpcDaSubscription subscription)
    {
        // Returns true when the server cancels the subscription. The subscription is then disposed
        // and its key removed, so Destroy can iterate a snapshot while entries disappear.
        Exception exception = null;
        try
        {
            var server = GetServer(out exception);
            if (exception == null)
                server.Server.CancelSubscription(subscription.Subscription, Subscription_DataChanged, out exception);
            if (exception == null)
            {
                subscription.Subscription.Dispose();
                // The key can already be absent, for example after RestoreSubscriptions cleared
                // the map, so removal is guarded.
                if (_subscribedItemsBySubscription.ContainsKey(subscription))
                    _subscribedItemsBySubscription.Remove(subscription);
                return true;
            }
        }
        catch (Exception ex)
        {
            exception = ex;
        }

        // This point is reached on any failure: a connect error, a cancel error, or an exception
        // thrown inside the try block.
        NetApiEasyDAClient.CheckException(exception, false);

        var itemsToEvent = new List<NetApiDaItemSubscriptionArguments>();
        List<NetApiDaItemSubscriptionArguments> subscriptionItems;
        // Only items still marked subscribed are told about the failure. Items in other states
        // attached to this subscription stay silent.
        if (_subscribedItemsBySubscription.TryGetValue(subscription, out subscriptionItems))
        {
            foreach (var subscriptionItem in subscriptionItems)
            {
                if (subscriptionItem.IsSubscribed())
                    itemsToEvent.Add(subscriptionItem);
            }
        }

        // EventItems also registers these items in _subscribedItemsByHandles if missing, so their
        // handles can still be freed later.
        EventItems(itemsToEvent, exception);
        return false;
    }

    /// <summary>
    /// Receives back preset callbacks from the group
    /// </summary>
    /// <param name="subscriptionHandle"></param>
    /// <param name="requestHandle"></param>
    /// <param name="values"></param>
    private void Subscription_DataChanged([CanBeNull] object subscriptionHandle, [CanBeNull] object requestHandle, [CanBeNull] Opc.Da.ItemValueResult[] values)
    {
        // A null or empty batch raises nothing, not even an empty RaiseMessages call.
        if (values == null) return;
        if (!values.Any()) return;
        var cacheEventArgs = new NetApiCacheEventArgs();
        foreach (var itemValueResult in values)
        {
            // The client handle of each value is the item arguments object itself. Values whose
            // handle is not such an object, or whose item cannot raise events, are dropped.
            var subscriptionItem = itemValueResult.ClientHandle as NetApiDaItemSubscriptionArguments;
            if (subscriptionItem != null && subscriptionItem.CanRaiseEvent())
                RaiseMessage(subscriptionItem, itemValueResult, cacheEventArgs);
        }
        // All values of one callback are collected first, then delivered in a single batch.
        RaiseMessages(cacheEventArgs);
    }

    /// <summary>
    /// Sends unsubscribe call to all known subscriptions.
    /// </summary>
    /// <returns>true if successful, false otherwise</returns>
    private bool Destroy()
    {
        // Keeps going after a failed destroy. It returns false if at least one subscription could
        // not be destroyed.
        bool destroyedAll = true;
        lock (_subscriptionLock)
        {
            // Iterates a copy of the keys, because a successful DestroySubscription removes its
            // key from the dictionary being read.
            foreach (var subscription in _subscribedItemsBySubscription.Keys.ToArray())
                if (!DestroySubscription(subscription))
                    destroyedAll = false;
        }
        return destroyedAll;
    }

    /// <summary>
    /// Cancel subscription. Must be called only after StartCanceling method call.
    /// </summary>
    /// <param name="callDispose"></param>
    private void CancelSubscriptionTask([CanBeNull] object callDispose)
    {
        // Can be reached twice during cancellation: once from the thread pool, and again from
        // Dispose(bool) with null. Only _disposed stops the second run.
        if (_disposed) return;
        lock (_privateActionLock)
        {
            if (_disposed) return;
            // The result is ignored. Items whose subscription failed to destroy were already
            // notified inside DestroySubscription.
            Destroy();
            foreach (var subscriptionItem in _subscribedItemsByHandles)
            {
                // InvalidateHandle returns the handle that was released, or 0 when the item had
                // none. Only non-zero handles go back to the manager.
                var handle = subscriptionItem.Value.InvalidateHandle();
                if (handle != 0)
                    _subscriptionHandleManager.FreeHandle(handle);
            }
            _subscribedItemsByHandles.Clear();

            // The owner is notified while _privateActionLock is still held, after both maps have
            // been emptied.
            _subscriptionCanceled(this);
        }

        // Only the thread-pool path passes a boxed true. The Dispose path passes null, so this
        // does not recurse.
        if (callDispose is bool && (bool)callDispose)
            Dispose();
    }

    private void RestoreSubscriptions()
    {
        // Called after the server is back. Server-side subscriptions are forgotten and every item
        // that was pending or active is queued to be added again.
        if (_canceled || _disposed) return;
        lock (_privateActionLock)
        {
            if (_canceled || _disposed) return;
            // Holding _tasks keeps the timer from taking the retry task before the item states and
            // maps are consistent.
            lock (_tasks)
            {
                List<NetApiDaItemSubscriptionArguments> retryItems = new List<NetApiDaItemSubscriptionArguments>();
                List<NetApiDaItemSubscriptionArguments> itemsToRemove = new List<NetApiDaItemSubscriptionArguments>();
                foreach (NetApiDaItemSubscriptionArguments subscriptionItem in _subscribedItemsByHandles.Values)
                    if (!subscriptionItem.IsInvalidOrPermanentError())
                        if (subscriptionItem.IsWaitingToAddOrActive())
                        {
                            // The item goes back to the waiting-to-add state, so the later
                            // AddItems treats it as a fresh add.
                            subscriptionItem.PreparedToAdd();
                            retryItems.Add(subscriptionItem);
                        }
                        else
                            itemsToRemove.Add(subscriptionItem);
                // Old subscription objects are dropped without any server call. Items still point
                // at them until ParseResult attaches new ones.
                _subscribedItemsBySubscription.Clear();

                if (itemsToRemove.Any())
                    RemoveItemsAndFreeHandles(itemsToRemove);
                // The retry uses delay 0 and inserts before tasks with the same key, so restoring
                // runs ahead of other work due at the same moment.
                if (retryItems.Any())
                    AddTask(() => AddItems(retryItems), 0, true);
            }
        }
    }

    /// <summary>
    /// Runs on disconnect. It only marks each known server subscription invalid and leaves the item
    /// maps unchanged.
    /// </summary>
    private void InvalidateSubscriptions()
    {
        if (_canceled || _disposed) return;
        lock (_privateActionLock)
        {
            if (_canceled || _disposed) return;
            lock (_tasks)
            {
                foreach (NetApiOpcDaSubscription subscription in _subscribedItemsBySubscription.Keys)
                    subscription.InvalidateSubscription();
            }
        }
    }

    /// <summary>
    /// Queued task. It groups the items by update rate and locale, creates one server subscription
    /// per group, and re-queues whatever did not succeed.
    /// </summary>
    private void AddItems([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd)
    {
        if (_canceled || _disposed) return;
        lock (_privateActionLock)
        {
            if (_canceled || _disposed) return;

            // Items whose group parameters give equal global parameters share one key, and
            // therefore one new server subscription.
            MultipleItemsForOneKeyDictionary<NetApiSubscriptionGlobalParameters, NetApiDaItemSubscriptionArguments> itemsBySubscriptionParameters = new MultipleItemsForOneKeyDictionary<NetApiSubscriptionGlobalParameters, NetApiDaItemSubscriptionArguments>();
            // remove invalid or permanent error items from retry and group them by their subscription parameters
            for (int i = itemsToAdd.Count - 1; i >= 0; i--)
            {
                var subscriptionItem = itemsToAdd[i];
                if (!subscriptionItem.IsInvalidOrPermanentError())
                {
                    // An item may already be registered from an earlier attempt, so it is added
                    // only when its handle is missing.
                    if (!_subscribedItemsByHandles.ContainsKey(subscriptionItem.Handle))
                        _subscribedItemsByHandles.Add(subscriptionItem.Handle, subscriptionItem);
                    subscriptionItem.SubscriptionState = NetApiItemSubscriptionState.None;
                    // For example, items with rates 1000, 1000 and 500 and the same locale give
                    // two keys: one with two items and one with one item.
                    itemsBySubscriptionParameters.Add(new NetApiSubscriptionGlobalParameters(subscriptionItem.GroupParameters), subscriptionItem);
                }
                else itemsToAdd.RemoveAt(i);
            }
            // The list is emptied and then used to collect the leftovers of every group. The retry
            // task captures this same list.
            itemsToAdd.Clear(); // take out all items to resubscribe and then process the list
            // prepare collection of item values
            var cacheEventArgs = new NetApiCacheEventArgs();
            foreach (var itemsBySubscriptionParameter in itemsBySubscriptionParameters)
            {
                var subscriptionParameters = itemsBySubscriptionParameter.Key;
                var items = itemsBySubscriptionParameter.Value;
                // After the call, items holds only the entries that failed or got no result.
                // Successful items were taken out by ParseResult.
                AddItemsToNewSubscription(subscriptionParameters, items, cacheEventArgs);
                // Items left here are queued again after TopicRetrialDelay. An empty list queues
                // nothing.
                itemsToAdd.AddRange(items); // these are items which are still to resubscribe
            }
            RaiseMessages(cacheEventArgs);
        }
        // Queued outside _privateActionLock. AddTask returns without queuing if cancellation
        // started meanwhile.
        if (itemsToAdd.Any())
            AddTask(() => AddItems(itemsToAdd), NetApiEasyDAClient.SharedParameters.TopicParameters.TopicRetrialDelay);
    }

    /// <summary>
    /// Creates a server subscription for one parameter group and adds the items to it in one call.
    /// ParseResult then records states and events.
    /// </summary>
    private void AddItemsToNewSubscription([NotNull] NetApiSubscriptionGlobalParameters subscriptionParameters, [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd, [NotNull] NetApiCacheEventArgs cacheEventsArgs)
    {
        if (_canceled || _disposed) return;

        var items = new List<Opc.Da.Item>();
        // Every item is reset to None before the server call. ParseResult later sets Added or
        // AddError, depending on the result.
        for (int i = itemsToAdd.Count - 1; i >= 0; i--)
        {
            var subscriptionItem = itemsToAdd[i];
            items.Add(subscriptionItem.Item);
            subscriptionItem.SubscriptionState = NetApiItemSubscriptionState.None;
        }


        if (itemsToAdd.Any())
        { // with preset callbacks it is necessary to have subscription and items bundled together
            Opc.Da.ItemResult[] results = null;
            // If this fails, results stays null and e is set. ParseResult then treats every item
            // as unknown and reports e to each of them.
            var subscription = CreateSubscription(subscriptionParameters, out var e);
            OpcTechnologies technology = OpcTechnologies.None;
            if (e == null)
            {
                var server = GetServer(out e);
                if (e == null)
                {
                    results = server.Server.Subscription_AddItems(subscription, items.ToArray(), out e);
                    // Failed per-item results raise an error event immediately only when the
                    // server's technology is COM.
                    technology = server.Server.Technology;
                }
            }
            NetApiEasyDAClient.CheckException(e, false);

            // On success the item is saved from the result and attached to the new subscription.
            // Failed and unknown items get AddError and stay in itemsToAdd for the retry.
            ParseResult(results, e, itemsToAdd, false, false, false,
                      NetApiItemSubscriptionState.Added, NetApiItemSubscriptionState.AddError, NetApiItemSubscriptionState.AddError,
                      true, subscription, technology == OpcTechnologies.Com, true, cacheEventsArgs);
        }
    }

    /// <summary>
    /// Queued task for the public RemoveItems. It drops the items for the given handles from the
    /// handle map and frees their handles before the server removal.
    /// </summary>
    private void RemoveItemsL1([NotNull] IEnumerable<int> handles)
    {
        if (_canceled || _disposed) return;
        lock (_privateActionLock)
        {
            if (_canceled || _disposed) return;

            List<NetApiDaItemSubscriptionArguments> itemsToRemove = new List<NetApiDaItemSubscriptionArguments>();
            foreach (var handle in handles)
            {
                NetApiDaItemSubscriptionArguments subscriptionItem;
                // Handles that are not in the map are ignored.
                if (_subscribedItemsByHandles.TryGetValue(handle, out subscriptionItem))
                {
                    _subscribedItemsByHandles.Remove(handle);

                    // The handle is freed here, before the server confirms the removal.
                    int freeHandle = subscriptionItem.InvalidateHandle();
                    if (freeHandle != 0)
                        _subscriptionHandleManager.FreeHandle(freeHandle);

                    itemsToRemove.Add(subscriptionItem);
                }
            }
            // Items already in the list are processed by the same list overload that is used for
            // retries.
            RemoveItems(itemsToRemove);
        }
    }

    /// <summary>
    /// Removes items from their server subscriptions, grouped per subscription. Failures are
    /// retried, then empty subscriptions are destroyed.
    /// </summary>
    private void RemoveItems([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToRemove)
    {
        if (_canceled || _disposed) return;
        lock (_privateActionLock)
        {
            if (_canceled || _disposed) return;

            MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments> itemsBySubscription = new MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();
            // remove items which are not subscribed and group them by their subscription
            for (int i = itemsToRemove.Count - 1; i >= 0; i--)
            {
                var subscriptionItem = itemsToRemove[i];
                // Only subscribed items that have a subscription need a server call. All others
                // leave the list at once, and their handles are freed if still held.
                if (subscriptionItem.IsSubscribed() && subscriptionItem.Subscription != null)
                {
                    subscriptionItem.SubscriptionState = NetApiItemSubscriptionState.WaitForRemove;
                    itemsBySubscription.Add(subscriptionItem.Subscription, subscriptionItem);
                }
                else
                {
                    itemsToRemove.RemoveAt(i);
                    var handle = subscriptionItem.InvalidateHandle();
                    if (handle != 0)
                        _subscriptionHandleManager.FreeHandle(handle);
                }
            }

            // take out all items which needs to be removed and then process the list
            if (itemsToRemove.Any())
            {
                // The list is reused to collect the items whose removal failed or got no result.
                // The retry task captures it.
                itemsToRemove.Clear(); // result (items to remove) will be stored in this variable, which was cleared first
                var cacheEventArgs = new NetApiCacheEventArgs();
                foreach (var itemsBySubscriptionParameter in itemsBySubscription)
                {
                    var subscription = itemsBySubscriptionParameter.Key;
                    var items = itemsBySubscriptionParameter.Value;
                    // clear handle only for succeeded items
                    RemoveItemsFromOneSubscription(subscription, items, true, cacheEventArgs);
                    // After RemoveItemsFromOneSubscription, items holds only the failures and
                    // unknowns for this subscription.
                    itemsToRemove.AddRange(items);
                }
                RaiseMessages(cacheEventArgs);
            }
            // remove items which got error (we wait for DataChanged event to be raised to get information about removal of these items):
            if (itemsToRemove.Any())
                AddTask(() => RemoveItems(itemsToRemove), NetApiEasyDAClient.SharedParameters.TopicParameters.TopicRetrialDelay, true);

            // destroy unused subscriptions
            DestroyUnusedSubscriptions();
        }
    }

    /// <summary>
    /// Destroys subscriptions that have no items left. Once no item remains, it also cancels this
    /// whole object.
    /// </summary>
    private void DestroyUnusedSubscriptions()
    {
        // save which subscriptions needs to be destroyed
        List<NetApiOpcDaSubscription> subscriptionsToDestroy = new List<NetApiOpcDaSubscription>();
        // Candidates are collected first, because DestroySubscription removes keys from the
        // dictionary being enumerated.
        foreach (var subscriptionParameter in _subscribedItemsBySubscription)
            if (subscriptionParameter.Value.Count == 0)
                subscriptionsToDestroy.Add(subscriptionParameter.Key);

        foreach (NetApiOpcDaSubscription subscription in subscriptionsToDestroy)
            DestroySubscription(subscription);

        // With no item left by handle, CancelSubscription stops the timer, clears queued tasks and
        // starts teardown, which also drops any retry queued just before.
        if(_subscribedItemsByHandles.Count <= 0)
            CancelSubscription();

    }

    /// <summary>
    /// Sends RemoveItems call to the existing subscription. This method doesn't remove previous subscription.
    /// </summary>
    /// <param name="subscription"></param>
    /// <param name="itemsToRemove"></param>
    /// <param name="freeHandleForSucceeded"></param>
    /// <param name="cacheEventsArgs"></param>
    private void RemoveItemsFromOneSubscription([NotNull] NetApiOpcDaSubscription subscription,
                                                [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToRemove,
                                                bool freeHandleForSucceeded,
                                                [NotNull] NetApiCacheEventArgs cacheEventsArgs)
    {
        // Sends one RemoveItems call for the subscribed items of one subscription. Items that are
        // not subscribed are taken out of the list first.
        if (_canceled || _disposed) return;

        var items = new List<Opc.ItemIdentifier>();
        // Walks the list backwards so RemoveAt does not shift the entries still to be visited.
        for (int i = itemsToRemove.Count - 1; i >= 0; i--)
        {
            var subscriptionItem = itemsToRemove[i];
            if (subscriptionItem.IsSubscribed())
            {
                items.Add(subscriptionItem.Item);
                subscriptionItem.SubscriptionState = NetApiItemSubscriptionState.WaitForRemove;
            }
            else
            {
                itemsToRemove.RemoveAt(i);
                // Handles of items that were not subscribed are freed only when the caller asked
                // for it. ModifyItems passes false because it re-adds the moved items.
                if (freeHandleForSucceeded)
                {
                    var handle = subscriptionItem.InvalidateHandle();
                    if (handle != 0)
                        _subscriptionHandleManager.FreeHandle(handle);
                }
            }
        }

        // A list left empty by the filter causes no server call.
        if (itemsToRemove.Any())
        {
            Opc.IdentifiedResult[] ret = null;
            var server = GetServer(out var e);
            if (e == null)
                ret = server.Server.Subscription_RemoveItems(subscription, items.ToArray(), out e);
            NetApiEasyDAClient.CheckException(e, false);
            // Success marks the item Removed and detaches it from its subscription. With
            // freeHandleForSucceeded, it also drops it from both maps and frees its handle.
            // Failures stay in the list as RemoveError.
            ParseResult(ret, e, itemsToRemove, freeHandleForSucceeded, false, false,
                      NetApiItemSubscriptionState.Removed, NetApiItemSubscriptionState.RemoveError, NetApiItemSubscriptionState.RemoveError,
                      true, null, false, false, cacheEventsArgs);
        }
    }

    /// <summary>
    /// Modifies items of different groups.
    /// It will create new subscription for moved groups and will remove moved items from the current subscription.
    /// </summary>
    /// <param name="itemsToModify"></param>
    private void ModifyItems([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToModify)
    {
        // Applies pending GroupParametersToModified. Each affected subscription is either changed
        // in place or some of its items are moved to new subscriptions, and failures are retried.
        if (_canceled || _disposed) return;
        lock (_privateActionLock)
        {
            if (_canceled || _disposed) return;

            MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments> itemsBySubscription = new MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();
            // group items by their subscription
            for (int i = itemsToModify.Count - 1; i >= 0; i--)
            {
                var subscriptionItem = itemsToModify[i];
                // Only items with a valid handle, a subscription and pending parameters are
                // grouped. The rest are dropped from this pass.
                if (subscriptionItem.IsHandleValid()
                    && subscriptionItem.CanBeModified()
                    && subscriptionItem.Subscription != null
                    && subscriptionItem.GroupParametersToModified != null)
                    itemsBySubscription.Add(subscriptionItem.Subscription, subscriptionItem);
            }

            // take out all items which needs to be removed and then process the list
            itemsToModify.Clear();
            var cacheEventArgs = new NetApiCacheEventArgs();
            foreach (var itemsBySubscriptionParameter in itemsBySubscription)
            {
                var subscription = itemsBySubscriptionParameter.Key;
                var items = itemsBySubscriptionParameter.Value;
                // separate items which can be modified from those which needs new subscription
                var itemsToModifyWithSameGroupParameters = new MultipleItemsForOneKeyDictionary<NetApiSubscriptionGlobalParameters, NetApiDaItemSubscriptionArguments>();
                var itemsToRemain = new List<NetApiDaItemSubscriptionArguments>();
                // Items whose target parameters match the current subscription stay as they are.
                // The others are grouped by their target parameters.
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    var subscriptionItem = items[i];
                    if (subscriptionItem.GroupParametersToModified != null)
                    {
                        var itemParameters = new NetApiSubscriptionGlobalParameters(subscriptionItem.GroupParametersToModified);
                        // Equality covers the update rate and locale held in the global
                        // parameters, not the full item group parameters.
                        if (subscription.Parameters.Equals(itemParameters))
                            itemsToRemain.Add(subscriptionItem);
                        else
                            itemsToModifyWithSameGroupParameters.Add(itemParameters, subscriptionItem);
                    }
                }

                // The subscription must keep its current parameters if any item stays, or if it
                // has members that are not in this batch.
                bool itemsRemainNoChange = itemsToRemain.Count > 0;
                if (!itemsRemainNoChange)
                {
                    List<NetApiDaItemSubscriptionArguments> groupItems;
                    // For example, if a subscription holds A, B and C and only A and B change, C
                    // is not in items, so A and B are moved and the subscription is left
                    // untouched.
                    if (_subscribedItemsBySubscription.TryGetValue(subscription, out groupItems) &&
                        groupItems.Any(subscriptionItem => !items.Contains(subscriptionItem)))
                        itemsRemainNoChange = true;
                }

                // decide whether to let the items stay in its subscription or to resubscribe them:
                List<NetApiDaItemSubscriptionArguments> itemsToKeep = new List<NetApiDaItemSubscriptionArguments>();
                NetApiSubscriptionGlobalParameters parametersOfChange = null;
                // When every member changes, the first target group keeps the subscription. For
                // example, if A, B and C all move to rate 500, the subscription itself is switched
                // to 500 and no item moves.
                if (itemsRemainNoChange)
                    itemsToKeep = itemsToRemain;
                else if (itemsToModifyWithSameGroupParameters.Any())
                {
                    parametersOfChange = itemsToModifyWithSameGroupParameters.ElementAt(0).Key;
                    itemsToKeep = itemsToModifyWithSameGroupParameters.ElementAt(0).Value;
                }
                // Items to move are all items of this subscription minus the ones kept. Their
                // server-side removal comes first.
                var itemsToRemove = new List<NetApiDaItemSubscriptionArguments>(items);
                itemsToRemove.RemoveRange(itemsToKeep);
                var itemsToAdd = new List<NetApiDaItemSubscriptionArguments>(itemsToRemove);

                bool optimize = true;
                // freeHandleForSucceeded is false because the moved items keep their handles and
                // are added again below.
                RemoveItemsFromOneSubscription(subscription, itemsToRemove, false, cacheEventArgs); // remove items from current subscription
                // add items to new subscription
                if (itemsToRemove.Any())
                {
                    // Items whose removal failed are retried with the next modify pass. They are
                    // not added to a new subscription.
                    itemsToModify.AddRange(itemsToRemove);
                    itemsToAdd.RemoveRange(itemsToRemove); // remove items whose removal failed
                    optimize = false;
                }
                if (itemsToAdd.Any())
                {
                    foreach (var itemToAdd in itemsToAdd)
                        itemToAdd.PreparedToAdd();
                    // Successfully removed items go back to waiting-to-add, and the add runs on
                    // the next tick under the new parameters.
                    AddTask(() => AddItems(itemsToAdd), 0);
                }

                // optimize group which didn't have change in its members
                if (optimize)
                {
                    // Kept items are modified only when every removal succeeded. The subscription
                    // state is changed first, when needed.
                    bool modifyTopic = true;
                    if (parametersOfChange != null)
                        modifyTopic = ModifyItemsForOneSubscription(subscription, parametersOfChange, cacheEventArgs);
                    if (modifyTopic && itemsToKeep.Any())
                        ModifyItemsForOneSubscription(subscription, itemsToKeep, cacheEventArgs);

                    // After ModifyItemsForOneSubscription, itemsToKeep holds only items that
                    // failed. If the state change failed, it holds all of them, and they are
                    // retried.
                    itemsToModify.AddRange(itemsToKeep);
                }
            }

            RaiseMessages(cacheEventArgs);

            // Retries run after TopicRetrialDelay, while the lock is still held. AddTask itself
            // only queues.
            if (itemsToModify.Any())
                AddTask(() => ModifyItems(itemsToModify), NetApiEasyDAClient.SharedParameters.TopicParameters.TopicRetrialDelay);
        }
    }

    /// <summary>
    /// Sends ModifyItem call to the existing subscription.
    /// </summary>
    /// <param name="subscription"></param>
    /// <param name="itemsToModify"></param>
    /// <param name="cacheEventsArgs"></param>
    private void ModifyItemsForOneSubscription([NotNull] NetApiOpcDaSubscription subscription,
                                               [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToModify,
                                               [NotNull] NetApiCacheEventArgs cacheEventsArgs)
    {
        // Sends one ModifyItems call for items that can be modified and accept
        // PrepareToModifyItem. The others leave the list.
        if (_canceled || _disposed) return;
        var items = new List<Opc.Da.Item>();
        for (int i = itemsToModify.Count - 1; i >= 0; i--)
        {
            var subscriptionItem = itemsToModify[i];
            // The condition is short-circuited, so PrepareToModifyItem is only called on items
            // that can be modified.
            if (subscriptionItem.CanBeModified() && subscriptionItem.PrepareToModifyItem())
            {
                items.Add(subscriptionItem.Item);
            }
            else
                itemsToModify.RemoveAt(i);
        }

        if (itemsToModify.Any())
        {
            Opc.Da.ItemResult[] results = null;
            var server = GetServer(out var e);
            if (e == null)
                results = server.Server.Subscription_ModifyItems(subscription, 128, items.ToArray(), out e);
            NetApiEasyDAClient.CheckException(e, false);

            // States are left unchanged for all outcomes. Successful items are saved from the
            // result and taken out of the list, and failed or unknown items remain.
            ParseResult(results, e, itemsToModify, false, false, false,
                      NetApiItemSubscriptionState.None, NetApiItemSubscriptionState.None, NetApiItemSubscriptionState.None,
                      false, null, false, true, cacheEventsArgs);
            // The items still in the list at this point failed or were not returned, and they are
            // rolled back with RevertModifyItem.
            foreach (var opcItem in itemsToModify)
                opcItem.RevertModifyItem();
        }
    }

    /// <summary>
    /// Changes the update rate and locale of an existing server subscription. It returns false,
    /// after reporting the exception to every member item, when the change fails.
    /// </summary>
    private bool ModifyItemsForOneSubscription([NotNull] NetApiOpcDaSubscription subscription,
                                               [NotNull] NetApiSubscriptionGlobalParameters parameters,
                                               [NotNull] NetApiCacheEventArgs cacheEventsArgs)
    {
        if (_canceled || _disposed) return false;
        bool resultSucc;

        // prepare subscription arguments
        List<NetApiDaItemSubscriptionArguments> subscriptionItems;
        // A subscription with no recorded items is still modified, using an empty member list.
        if (!_subscribedItemsBySubscription.TryGetValue(subscription, out subscriptionItems))
            subscriptionItems = new List<NetApiDaItemSubscriptionArguments>();
        // Member items get the new parameters before the server call. On failure, they are
        // restored from the subscription's current parameters below.
        foreach (var opcItem in subscriptionItems)
            parameters.SetToGroupParameters(opcItem.GroupParameters);

        var server = GetServer(out var exception);
        if (exception == null)
        {
            var locale = server.ToLocale(parameters.Locale, out exception);
            if (exception == null)
            {
                var state = server.Server.Subscription_ModifyState(subscription,
                    20,
                                                      new Opc.Da.SubscriptionState
                                                      {
                                                          UpdateRate = parameters.UpdateRate,
                                                          Locale = locale
                                                      }, out exception);
                if (exception == null)
                {
                    // As in CreateSubscription, the requested locale value is kept when the server
                    // applied it unchanged. Otherwise the server's locale is mapped back.
                    var longLocale = (locale == state.Locale) ? parameters.Locale : server.GetLocale(state.Locale);
                    subscription.SetParameters(new NetApiSubscriptionGlobalParameters(state.UpdateRate, longLocale));
                }
            }
        }
        NetApiEasyDAClient.CheckException(exception, false);
        // if change fails, raise permanent error
        if (exception != null)
        {
            foreach (var subscriptionItem in subscriptionItems)
            {
                // Restores the member's group parameters from the subscription's parameters, which
                // were not changed because the call failed.
                subscription.Parameters.SetToGroupParameters(subscriptionItem.GroupParameters);
                RaiseMessage(subscriptionItem, exception, cacheEventsArgs);
            }
            resultSucc = false;
        }
        else
        {
            // if change succeeded, set subscription parameters
            subscription.SetParameters(parameters);
            resultSucc = true;
        }

        return resultSucc;
    }

    /// <summary>
    /// Sets necessary states to item subcription arguments based on results, exception and inputs
    /// </summary>
    /// <typeparam name="TResult">Opc.IdentifiedResult or Opc.Da.ItemResult</typeparam>
    /// <param name="results">Common results of operation</param>
    /// <param name="exception">Common exception for all of items</param>
    /// <param name="itemsToWork">Items used for the operation</param>
    /// <param name="succeededRemove">Specify whether to remove successfuly processed items</param>
    /// <param name="failedRemove">Specify whether to remove failed processed items</param>
    /// <param name="unknownRemove">Specify whether to remove not processed items</param>
    /// <param name="succeededState">State to set for the succeeded items</param>
    /// <param name="failedState">State to set for the failed items</param>
    /// <param name="unknownState">State to set for the not processed items</param>
    /// <param name="succeededSetSubscription">Specify whether to set NetApiOpcDaSubscription object to items returned in results</param>
    /// <param name="subscription">NetApiOpcDaSubscription object to set when succeededSetSubscription is true</param>
    private void ParseResult<TResult>([CanBeNull] IEnumerable<TResult> results,
                                      [CanBeNull] Exception exception,
                                      [NotNull] ICollection<NetApiDaItemSubscriptionArguments> itemsToWork,
                                      bool succeededRemove, bool failedRemove, bool unknownRemove,
                                      NetApiItemSubscriptionState succeededState, NetApiItemSubscriptionState failedState, NetApiItemSubscriptionState unknownState,
                                      bool succeededSetSubscription, [CanBeNull] NetApiOpcDaSubscription subscription,
                                      bool failedRaiseMessage, bool saveItem,
                                      [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        where TResult : Opc.ItemIdentifier, Opc.IResult
    {
        // When the caller passes no cache, a local one collects the events, and they are raised at
        // the end of this method.
        var eventArgs = cacheEventArgs ?? new NetApiCacheEventArgs();
        // partition items into categories
        List<NetApiDaItemSubscriptionArguments> itemsToRemove = new List<NetApiDaItemSubscriptionArguments>();
        List<NetApiDaItemSubscriptionArguments> itemsOnError = new List<NetApiDaItemSubscriptionArguments>();

        // all succeeded items
        if (results != null)
            foreach (var result in results)
                if (result != null) // required by JustTestDA server (should be OPC standard conforming ?)
                {
                    var arguments = result.ClientHandle as NetApiDaItemSubscriptionArguments;
                    // A result counts only if its client handle is one of the items passed in.
                    // Results for other items are ignored.
                    if (arguments != null && itemsToWork.Contains(result.ClientHandle))
                    {
                        // The per-item result code is converted to success or failure, together
                        // with the item's state.
                        var operationResult = NetApiEasyToOpcNetApi.ToOperationResult((Opc.IResult)result, arguments.State);
                        if (operationResult.Succeeded)
                        {
                            if (saveItem)
                                arguments.SaveItem(result as Opc.Da.Item);
                            if (succeededState != NetApiItemSubscriptionState.None)
                                arguments.SubscriptionState = succeededState;
                            if (succeededSetSubscription)
                            {
                                // The item is moved from its previous subscription's list to the
                                // new one. With a null subscription it is only detached.
                                var previousSubscription = arguments.Subscription;
                                if (previousSubscription != null)
                                    _subscribedItemsBySubscription.Remove(previousSubscription, arguments);
                                arguments.Subscription = subscription;
                                if (subscription != null)
                                    _subscribedItemsBySubscription.Add(subscription, arguments);
                            }
                            if (succeededRemove)
                                itemsToRemove.Add(arguments);
                        }
                        else
                        {
                            if (failedState != NetApiItemSubscriptionState.None)
                                arguments.SubscriptionState = failedState;
                            if (failedRemove)
                                itemsToRemove.Add(arguments);
                            // Failed items are always kept aside and returned to itemsToWork at
                            // the end, even when failedRemove also removes them.
                            itemsOnError.Add(arguments);
                            if (failedRaiseMessage)
                                RaiseMessage(arguments, operationResult, true, eventArgs);
                        }

                        // After the loop, itemsToWork holds only the items for which the server
                        // returned no matching result.
                        itemsToWork.Remove(arguments);
                    }
                }

        // all not processed items
        if (unknownRemove)
            itemsToRemove.AddRange(itemsToWork);

        // mark all unknown items with exception
        if (itemsToWork.Any())
        {
            foreach (var subscriptionItem in itemsToWork)
            {
                if (unknownState != NetApiItemSubscriptionState.None)
                    subscriptionItem.SubscriptionState = unknownState;
                // itemNotReturned is true only when the server returned results without an
                // exception but left this item out. Otherwise the common exception is reported.
                RaiseMessage(subscriptionItem, exception, exception == null && results != null, eventArgs);
            }
        }

        // Removal takes the items out of both maps and frees their handles.
        if (itemsToRemove.Any())
            RemoveItemsAndFreeHandles(itemsToRemove);

        // With a cache supplied by the caller, nothing is raised here, so the caller can deliver
        // events from several calls together.
        if (cacheEventArgs == null)
            RaiseMessages(eventArgs);

        // return unprocessed items and items on error back to itemsToWork
        itemsToWork.AddRange(itemsOnError);
    }

    /// <summary>
    /// Takes each item out of both maps and frees its handle, if it still holds one.
    /// </summary>
    private void RemoveItemsAndFreeHandles([NotNull] IEnumerable<NetApiDaItemSubscriptionArguments> items)
    {
        // move failed or unknown items
        foreach (var item in items)
            RemoveItemAndFreeHandles(item);
    }

    private void RemoveItemAndFreeHandles([NotNull] NetApiDaItemSubscriptionArguments item)
    {
        // Handle 0 means the item holds no handle, so there is no entry to remove by it.
        if (item.Handle != 0)
            _subscribedItemsByHandles.Remove(item.Handle);

        if (item.Subscription != null)
            _subscribedItemsBySubscription.Remove(item.Subscription, item);

        // The handle is invalidated after the map lookups above, which still need the old value.
        var handle = item.InvalidateHandle();
        if (handle != 0)
            _subscriptionHandleManager.FreeHandle(handle);
    }

    #endregion

    #region Opc Server

    /// <summary>
    /// Creates the server link once, on first use, and connects on every call. The link is returned
    /// even when connecting failed, so callers must check exception first.
    /// </summary>
    [NotNull]
    private NetApiOpcDaServerLink GetServer([CanBeNull] out Exception exception)
    {
        lock (_serverLock)
        {
            // OnServerStatusChanged is registered with the link when it is created.
            if (_server == null)
                _server = _opcServerCache.CreateOpcServerLink(_serverDescriptor, _netApiEasyDAClient, OnServerStatusChanged);
            _lastTechnology = _server.Server.Technology;
            // Connecting on each use lets a dropped connection be re-established by the next task.
            _server.Connect(out exception);
            return _server;
        }
    }

    #endregion

    #endregion

    #region Event things

    /// <summary>
    /// Queued task and failure path. It registers the items by handle and raises their errors in
    /// one batch.
    /// </summary>
    private void EventItems([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToEvent, [CanBeNull] Exception commonException)
    {
        lock (_privateActionLock)
        {
            NetApiCacheEventArgs cacheEventArgs = new NetApiCacheEventArgs();
            for (int i = itemsToEvent.Count - 1; i >= 0; i--)
            {
                // Walking backwards keeps the same order as the other list passes. The list itself
                // is not changed.
                var subscriptionItem = itemsToEvent[i];

                // save item
                if (!_subscribedItemsByHandles.ContainsKey(subscriptionItem.Handle))
                    _subscribedItemsByHandles.Add(subscriptionItem.Handle, subscriptionItem);

                // raise message
                if (commonException != null)
                    RaiseMessage(subscriptionItem, commonException, cacheEventArgs);
                else if (subscriptionItem.Exception != null && subscriptionItem.SubscriptionState == NetApiItemSubscriptionState.PermanentErrorToEvent)
                {
                    // A pending input error is raised once. The state then changes to
                    // PermanentError, so a later pass does not raise it again.
                    RaiseMessage(subscriptionItem, subscriptionItem.Exception, cacheEventArgs);
                    subscriptionItem.SubscriptionState = NetApiItemSubscriptionState.PermanentError;
                }
            }
            RaiseMessages(cacheEventArgs);
        }
    }

    /// <summary>
    /// Raises ItemChanged event with exception arguments and set callback for the argument
    /// </summary>
    /// <param name="opcItem"></param>
    /// <param name="exception"></param>
    /// <param name="itemNotReturned">True if message is being sent for an item that wasn't returned by OPC server.</param>
    /// <param name="cacheEventArgs"></param>
    private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [CanBeNull] Exception exception, bool itemNotReturned, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
    {
        // The exception is wrapped as an operation result with no server result.
        // onlyIfIsNotSucceeded is false, so the message is always raised.
        RaiseMessage(opcItem, NetApiEasyToOpcNetApi.ToOperationResult(null, opcItem.State, exception, -1, itemNotReturned), false, cacheEventArgs);
    }

    /// <summary>
    /// Raises ItemChanged event with exception arguments and set callback for the argument
    /// </summary>
    /// <param name="opcItem"></param>
    /// <param name="exception"></param>
    /// <param name="cacheEventArgs"></param>
    private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] Exception exception, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
    {
        // Shorthand for an error from an item the server did return, so itemNotReturned is false.
        RaiseMessage(opcItem, exception, false, cacheEventArgs);
    }

    /// <summary>
    /// Raises message only if the operation resulted in an error condition, otherwise nothing happens
    /// </summary>
    /// <param name="opcItem"></param>
    /// <param name="operationResult"></param>
    /// <param name="onlyIfIsNotSucceeded"></param>
    /// <param name="cacheEventArgs"></param>
    private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] OperationResult operationResult, bool onlyIfIsNotSucceeded, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
    {
        // With onlyIfIsNotSucceeded, success produces no event. Callers use this to report only
        // failures.
        if (onlyIfIsNotSucceeded && operationResult.Succeeded)
            return;

        // Items whose handle was already invalidated, that is removed or canceled items, raise
        // nothing.
        if (!opcItem.IsHandleValid()) return;

        // The event arguments are built from new descriptor and parameter objects made from the
        // item's values, not from the item's own instances.
        ServerDescriptor serverDescriptor = new ServerDescriptor(opcItem.ServerDescriptor);
        DAItemDescriptor itemDescriptor = new DAItemDescriptor(opcItem.ItemDescriptor);
        DAGroupParameters groupParameters = new DAGroupParameters(opcItem.GroupParameters);
        EasyDAItemChangedEventArgs args = new EasyDAItemChangedEventArgs(
            new EasyDAItemSubscriptionArguments(serverDescriptor, itemDescriptor, groupParameters, opcItem.Callback, opcItem.State))
            {
                Exception = operationResult.Exception,
                ErrorCode = operationResult.ErrorCode,
            };

        // With a cache, the event is queued; without one, it is delivered at once.
        RaiseMessage(opcItem, args, cacheEventArgs);
    }

    /// <summary>
    /// Raises ItemChanged event with arguments based on values read back from the server and set callback for the argument
    /// </summary>
    /// <param name="opcItem"></param>
    /// <param name="itemValueResult"></param>
    /// <param name="cacheEventArgs"></param>
    private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] Opc.Da.ItemValueResult itemValueResult, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
    {
        // Values for items whose handle is invalid are dropped.
        if (!opcItem.IsHandleValid()) return;
        // Converts the value, quality and timestamp, using the technology recorded by the last
        // GetServer call.
        DAVtqResult eventResult = NetApiEasyToOpcNetApi.ToDAVtqResult(opcItem.State, itemValueResult, -1, _lastTechnology);

        ServerDescriptor serverDescriptor = new ServerDescriptor(opcItem.ServerDescriptor);
        DAItemDescriptor itemDescriptor = new DAItemDescriptor(opcItem.ItemDescriptor);
        DAGroupParameters groupParameters = new DAGroupParameters(opcItem.GroupParameters);
        EasyDAItemChangedEventArgs args = new EasyDAItemChangedEventArgs(new EasyDAItemSubscriptionArguments(serverDescriptor, itemDescriptor, groupParameters, opcItem.Callback, eventResult.State))
        {
            Exception = eventResult.Exception,
            ErrorCode = eventResult.ErrorCode,
            Vtq = eventResult.Vtq,
        };

        RaiseMessage(opcItem, args, cacheEventArgs);
    }

    /// <summary>
    /// Calls callback which is set in parameters to opcItem and sent parameter as event
    /// </summary>
    /// <param name="opcItem"></param>
    /// <param name="e"></param>
    /// <param name="cacheEventArgs"></param>
    private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] EasyDAItemChangedEventArgs e, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
    {
        // Queued events keep their callback, so RaiseMessages can later call each callback and
        // then OnItemChanged.
        if (cacheEventArgs != null)
        {
            cacheEventArgs.Add(e, opcItem.Callback);
        }
        else
        {
            // The item's callback runs first. Any exception it throws is caught and discarded, so
            // ItemChanged is still raised.
            if (opcItem.Callback != null)
                try { opcItem.Callback(_netApiEasyDAClient, e); }
                catch { }
            OnItemChanged(_netApiEasyDAClient, e);
        }
    }

    /// <summary>
    /// Calls callbacks and raises event ItemChanged for all messages from this subscription
    /// </summary>
    /// <param name="cacheEventArgs"></param>
    public void RaiseMessages([NotNull] NetApiCacheEventArgs cacheEventArgs)
    {
        // Delivers all events collected in the cache, passing the client as sender and
        // OnItemChanged as the event sink.
        cacheEventArgs.RaiseMessages(_netApiEasyDAClient, OnItemChanged);
    }

    private void OnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
    {
        // The handler is read into a local once, so a subscriber detaching between the null check
        // and the call cannot cause a null invocation.
        var handler = ItemChanged;
        if (handler != null)
        {
            // Exceptions from ItemChanged subscribers are caught and discarded.
            try { handler(sender, easyDAItemChangedEventArgs); }
            catch { }
        }
    }

    #endregion

    #region Backstage [Server status change]

    /// <summary>
    /// If disconnected => disable subscription for invalidation
    /// If error => raise message for each subscription item
    /// If reconnected => retry subscription
    /// </summary>
    private void OnServerStatusChanged([NotNull] object sender, [NotNull] NetApiOpcDaServerStatusEventArgs e)
    {
        // Invalidation on disconnect happens before the status check, so a single notification can
        // both invalidate and, if OK with restore, rebuild.
        if (e.ServerDisconnected)
            InvalidateSubscriptions();
        // An OK status without the restore flag changes nothing.
        if (e.ServerStatus.IsOk)
        {
            if (e.RestoreSubscription)
                RestoreSubscriptions();
        }
        else if (e.ServerStatusChanged)
        {
            // An error status that did not change raises nothing, so the same error is not
            // reported again to every item.
            var exception = e.ServerStatus.StatusException;
            if (_canceled || _disposed) return;

            lock (_privateActionLock)
            {
                if (_canceled || _disposed) return;
                var cacheEventArgs = new NetApiCacheEventArgs();
                // Every known item that can raise an event gets the status exception, all in one
                // batch.
                foreach (var subscriptionItemParameter in _subscribedItemsByHandles)
                {
                    var subscriptionItem = subscriptionItemParameter.Value;
                    if (subscriptionItem.CanRaiseEvent())
                        RaiseMessage(subscriptionItem, exception, cacheEventArgs);
                }
                RaiseMessages(cacheEventArgs);
            }
        }
    }

    #endregion

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

}
