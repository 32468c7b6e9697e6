/*
 * Maintains one client-side subscription to a single OPC Data Access server, holding many item
 * subscriptions that are grouped into server subscriptions by update rate, locale and deadband.
 * The public methods AddItems, RemoveItems and ModifyItems only record a per-handle snapshot under
 * _netApiSubscriptionLock and queue work. A one-shot Timer drains the time-ordered _tasks list in
 * OnTimer, and each task runs under _privateActionLock, reaches the server through GetServer and
 * hands the per-item outcomes to ParseResult, which requeues failed or unanswered items after
 * TopicRetrialDelay. Data changes and errors reach per-item callbacks and ItemChanged, mostly
 * batched in a NetApiCacheEventArgs. Server status changes invalidate, restore or report on the
 * items. Cancellation through CancelSubscription, TryCancelSubscription or Dispose sets _canceled,
 * empties the task list, destroys the server subscriptions, frees handles, calls the canceled
 * callback and releases the timer and the server link.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;



namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    //#################################################################################################################
    /// <summary>
    /// .NET API data access subscription.
    /// </summary>
    internal class NetApiSubscription : IDisposable
    {
        #region Object invariant

        //============================================================================================================
        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion



        //============================================================================================================
        /// <summary>
        /// Instance constructor.
        /// </summary>
        public NetApiSubscription(Guid subscriptionSetId, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] NetApiEasyDAClient netApiEasyDAClient, [NotNull] NetApiSubscriptionHandleManager subscriptionHandleManager,
            [NotNull] NetApiOpcServerCache opcServerCache, [NotNull] Action<NetApiSubscription> subscriptionCanceled)
        {
            // SubscriptionSetId is stored as given; SubscriptionId is generated fresh here and is
            // the only value that Equals and GetHashCode compare.
            this.SubscriptionSetId = subscriptionSetId;
            this.SubscriptionId = Guid.NewGuid();
            // The descriptor is stored as its own ServerDescriptor built from the argument, not as
            // the caller's instance; the ServerDescriptor property returns this stored object.
            this._serverDescriptor = new ServerDescriptor(serverDescriptor);
            this._netApiEasyDAClient = netApiEasyDAClient;
            this._opcServerCache = opcServerCache;
            // A Timer built with only a callback starts unarmed. AddTask arms it when the first
            // task arrives, OnTimer re-arms it for the next pending task, and StartCanceling stops
            // it.
            _timer = new Timer(this.OnTimer);

            // AddItems assigns handles to this object through the manager; the removal and
            // teardown paths unassign them or give them back with FreeHandle.
            this._subscriptionHandleManager = subscriptionHandleManager;
            // The callback is invoked from CancelSubscriptionAndDisposeTask, after the handles are
            // freed and before the timer and the server link are released.
            this._subscriptionCanceled = subscriptionCanceled;
        }



        /// <summary>
        /// Guards lazy creation and connection of _server in GetServer, and its disposal during
        /// teardown.
        /// </summary>
        [NotNull] private readonly object _serverLock = new object();
        /// <summary>
        /// Created on first use by GetServer with OnServerStatusChanged attached; disposed and set
        /// to null in CancelSubscriptionAndDisposeTask.
        /// </summary>
        [CanBeNull] private NetApiOpcDaServerLink _server;
        /// <summary>
        /// Refreshed on every GetServer call and passed to ToDAVtqResult when data-change values
        /// are converted.
        /// </summary>
        private OpcTechnologies _lastTechnology;
        [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly ServerDescriptor _serverDescriptor;
        [NotNull] readonly NetApiEasyDAClient _netApiEasyDAClient;
        [NotNull] readonly NetApiOpcServerCache _opcServerCache;

        /// <summary>
        /// Volatile so that the unlocked early checks in nearly every method see a value set on
        /// another thread. Once it is true, public calls return early, AddTask refuses work and
        /// OnTimer stops.
        /// </summary>
        private volatile bool _canceled;

        /// <summary>
        /// Serializes the queued task methods and the status handlers that read or change
        /// _subscribedItemsByHandles and _subscribedItemsBySubscription. Teardown takes and
        /// releases it to wait until a running task has finished.
        /// </summary>
        [NotNull] private readonly object _privateActionLock = new object();
        /// <summary>
        /// Set to 1 with Interlocked.Exchange, so the body of Dispose(bool) runs at most once even
        /// if several threads dispose at the same moment.
        /// </summary>
        private int _disposeEntered;

        /// <summary>
        /// Set at the end of teardown; teardown, EventItems and the task methods check it and
        /// return early.
        /// </summary>
        private volatile bool _disposed;

        [NotNull] private readonly Timer _timer;
        [NotNull] private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager;
        [NotNull] private readonly Action<NetApiSubscription> _subscriptionCanceled;

        /// <summary>
        /// Makes teardown exclusive: the pool work item queued by CancelSubscription and a Dispose
        /// call cannot tear down at the same time, and whichever comes second finds _disposed
        /// already set.
        /// </summary>
        [NotNull] private readonly object _cancelingLock = new object();
        /// <summary>
        /// Guards the public entry points and _lastEasyDAItemSubscriptionArgumentsByHandles;
        /// Dispose takes and releases it to wait for any public call already inside.
        /// </summary>
        [NotNull] private readonly object _netApiSubscriptionLock = new object();

        /// <summary>
        /// Locked by _netApiSubscriptionLock
        /// </summary>
        [ElementsNotNull]
        [NotNull] private readonly MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments> _subscribedItemsBySubscription =
            new MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();

        /// <summary>
        /// Destroy holds this lock while it destroys every server subscription.
        /// </summary>
        [NotNull] private readonly object _subscriptionLock = new object();

        /// <summary>
        /// Locked by <see cref="_subscriptionLock"/>.
        /// </summary>
        [ElementsNotNull]
        [NotNull] private readonly Dictionary<int, NetApiDaItemSubscriptionArguments> _subscribedItemsByHandles =
            new Dictionary<int, NetApiDaItemSubscriptionArguments>();

        /// <summary>
        /// Locked by <see cref="_subscriptionLock"/>.
        /// </summary>
        [ElementsNotNull]
        [NotNull] private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _lastEasyDAItemSubscriptionArgumentsByHandles =
            new Dictionary<int, EasyDAItemSubscriptionArguments>();

        /// <summary>
        /// Pending work keyed by due time. OnTimer takes the first entry when it is due; locking on
        /// this list also covers the decisions on when to arm the timer.
        /// </summary>
        [NotNull] private readonly SortedListWithSameKey<TickCountWithPeriod, Action> _tasks =
            new SortedListWithSameKey<TickCountWithPeriod, Action>();

        /// <summary>
        /// Serializes the _timer.Change calls made from AddTask, StartCanceling and OnTimer.
        /// </summary>
        [NotNull] private readonly object _timerLock = new object();
        /// <summary>
        /// Provides the 64-bit tick counts from which due times are built and checked.
        /// </summary>
        [NotNull] private readonly ITiming _timing = SystemTiming.Instance;

        //============================================================================================================
        /// <summary>
        /// Specifies who requested the subscription.
        /// </summary>
        public Guid SubscriptionSetId { get; private set; }
        /// <summary>
        /// Generated once per instance in the constructor, so two distinct instances compare
        /// unequal under Equals.
        /// </summary>
        public Guid SubscriptionId { get; private set; }

        /// <summary>
        /// Returns the stored descriptor object itself, so callers share the instance held in
        /// _serverDescriptor.
        /// </summary>
        [NotNull]
        public ServerDescriptor ServerDescriptor
        {
            get
            {
                return this._serverDescriptor;
            }
        }

        //============================================================================================================
        /// <summary>
        /// Called to notify about data changes.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;



        //============================================================================================================
        // IDisposable.Dispose
        /// <summary>
        /// Called by user code to release the references to the subscription. Internally, we call the virtual
        /// method <see cref="Dispose(bool)"/> to do dispose processing.
        /// </summary>
        public void Dispose()
        {
            // Set before taking the lock, so any public call that enters afterwards fails its
            // _canceled check inside the lock and queues nothing more.
            this._canceled = true;
            // The empty lock is a barrier: it returns only after any public call that already
            // holds _netApiSubscriptionLock has finished and released it.
            lock (this._netApiSubscriptionLock)
            {
            }

            // Because _canceled is already true, Dispose(true) skips StartCanceling and goes
            // straight to teardown under _cancelingLock.
            Dispose(true);
            GC.SuppressFinalize(this);
        }



        public override bool Equals(object obj)
        {
           // Reference shortcut first; otherwise two objects are equal only when they are both
           // NetApiSubscription and share the same SubscriptionId.
           if (this == obj)
                return true;
            var other = obj as NetApiSubscription;
            return other != null && other.SubscriptionId == this.SubscriptionId;
        }


        public override int GetHashCode()
        {
            // The hash comes from the same SubscriptionId that Equals compares, so equal objects
            // always hash alike in dictionaries and sets.
            return this.SubscriptionId.GetHashCode();
        }

        //============================================================================================================
        /// <summary>
        /// Adds items to the subscription.
        /// </summary>
        /// <param name="opcItemSubscriptionArgumentsArray">Item parameters.</param>
        /// <param name="canceled">Operation was canceled</param>
        public void AddItems([NotNull] IEnumerable<NetApiDaItemSubscriptionArguments> opcItemSubscriptionArgumentsArray, out bool canceled)
        {
            // Starts as true so that every early return reports cancellation; it becomes false
            // only after both flags pass inside the lock.
            canceled = true;

            // The unlocked check skips the lock for an object that is already gone; the check is
            // repeated inside the lock because another thread may cancel in between.
            if (_disposed)
                return;

            if (this._canceled)
                return;

            lock (this._netApiSubscriptionLock)
            {
                if (_disposed)
                    return;

                if (this._canceled)
                    return;

                // From here the call is accepted: items are recorded and work is queued, even when
                // the enumeration is empty.
                canceled = false;
                var itemsToAdd = new List<NetApiDaItemSubscriptionArguments>();
                var itemsToEvent = new List<NetApiDaItemSubscriptionArguments>();
                var handlesToAssign = new List<int>();

                // Add the items to dictionary
                foreach (var opcItem in opcItemSubscriptionArgumentsArray)
                {
                    // Items that arrive with an Exception already set are not sent to the server.
                    // They are marked PermanentErrorToEvent so EventItems reports the error once
                    // and then moves them to PermanentError.
                    if (opcItem.Exception == null)
                    {
                        itemsToAdd.Add(opcItem);
                    }
                    else
                    {
                        opcItem.SubscriptionState = NetApiItemSubscriptionState.PermanentErrorToEvent;
                        itemsToEvent.Add(opcItem);
                    }

                    // Every handle, including the handles of error items, is assigned to this
                    // subscription in one batch after the loop.
                    handlesToAssign.Add(opcItem.Handle);

                    // Upserts a snapshot per handle, so adding a handle again replaces its earlier
                    // snapshot. The count of this dictionary decides whether TryCancelSubscription
                    // may tear the object down, and it answers GetItemSubscriptionArguments.
                    if (this._lastEasyDAItemSubscriptionArgumentsByHandles.ContainsKey(opcItem.Handle))
                    {
                        this._lastEasyDAItemSubscriptionArgumentsByHandles[opcItem.Handle] =
                        new EasyDAItemSubscriptionArguments(opcItem);
                    }

                    else
                    {
                        this._lastEasyDAItemSubscriptionArgumentsByHandles.Add(opcItem.Handle,
                        new EasyDAItemSubscriptionArguments(opcItem));
                    }
                }

                // One AssignHandles call covers the whole batch, made while the lock is still
                // held.
                this._subscriptionHandleManager.AssignHandles(handlesToAssign.ToArray(), this);

                // Event error items
                if (itemsToEvent.Any())
                {
                    // The closure captures the list; the work runs later on the timer thread with
                    // delay 0, after this lock has been released.
                    AddTask(() => EventItems(itemsToEvent, null, false), 0);
                }

                // Execute the request.
                if (itemsToAdd.Any())
                {
                    // With a single argument this resolves to the private AddItems(IList) task,
                    // which talks to the server and retries failures.
                    AddTask(() => AddItems(itemsToAdd), 0);
                }
            }
        }

        //============================================================================================================
        /// <summary>
        /// Stops this subscription.
        /// </summary>
        public void CancelSubscription()
        {
            // Cancellation is requested only once: a second call, or a call after disposal,
            // returns without effect.
            if (this._canceled || this._disposed)
                return;

            lock (this._netApiSubscriptionLock)
            {
                if (this._canceled || this._disposed)
                    return;

                // Under the lock, StartCanceling drops the snapshots and queued tasks and sets
                // _canceled, so no later public call can queue new work.
                StartCanceling();

                // Teardown, including the server calls in Destroy, runs on the thread pool, so
                // this method returns without waiting for it; the state argument is not read.
                ThreadPool.QueueUserWorkItem(CancelSubscriptionAndDisposeTask, true);
            }
        }



        public void TryCancelSubscription()
        {
            // Tears the subscription down only when no item snapshot remains. It is reached from
            // TryCancelSubscriptionTask after the last item has left _subscribedItemsByHandles.
            if (_disposed)
                return;

            if (this._canceled)
                return;

            lock (this._netApiSubscriptionLock)
            {
                if (_disposed)
                    return;

                if (this._canceled)
                    return;


                // A snapshot still present means the caller added an item in the meantime, so the
                // subscription stays alive.
                if (this._lastEasyDAItemSubscriptionArgumentsByHandles.Count > 0)
                    return;

                StartCanceling();
            }

            // Runs teardown synchronously on this thread, after _netApiSubscriptionLock has been
            // released.
            CancelSubscriptionAndDisposeTask(true);
        }

        //============================================================================================================
        /// <summary>
        /// Removes items from the subscription.
        /// </summary>
        public void RemoveItems([NotNull] int[] handles)
        {
            if (_disposed)
                return;

            if (this._canceled)
                return;

            lock (this._netApiSubscriptionLock)
            {
                if (_disposed)
                    return;

                if (this._canceled)
                    return;


                // Handles are unassigned and snapshots dropped right away, so
                // GetItemSubscriptionArguments returns null for them at once; the removal on the
                // server happens later in the RemoveItemsL1 task.
                this._subscriptionHandleManager.UnassignHandles(handles);

                foreach (int handle in handles)
                {
                    if (this._lastEasyDAItemSubscriptionArgumentsByHandles.ContainsKey(handle))
                        this._lastEasyDAItemSubscriptionArgumentsByHandles.Remove(handle);
                }

                // An empty handle array queues no task.
                if (handles.Any())
                {
                    AddTask(() => RemoveItemsL1(handles), 0);
                }
            }
        }

        //============================================================================================================
        /// <summary>
        /// Modifies items in the subscription.
        /// </summary>
        public void ModifyItems([NotNull] [ElementsNotNull] DAHandleGroupArguments[] argumentsArray)
        {
            if (_disposed)
                return;

            if (this._canceled)
                return;

            lock (this._netApiSubscriptionLock)
            {
                if (_disposed)
                    return;

                if (this._canceled)
                    return;

                // Only handles that still have a snapshot get their stored group parameters
                // replaced, and the snapshot receives its own clone of the caller's parameters.
                foreach (var args in argumentsArray)
                {
                    EasyDAItemSubscriptionArguments opcItem;
                    if (this._lastEasyDAItemSubscriptionArgumentsByHandles.TryGetValue(args.Handle, out opcItem))
                    {
                        opcItem.GroupParameters = (DAGroupParameters)args.GroupParameters.Clone();
                    }
                }


                // The whole array is queued, including handles without a snapshot; ModifyItems0
                // filters them again against _subscribedItemsByHandles.
                if (argumentsArray.Any())
                {
                    AddTask(() => ModifyItems0(argumentsArray), 0);
                }
            }
        }

        private void ModifyItems0([NotNull] [ElementsNotNull] IList<DAHandleGroupArguments> argumentsArray)
        {
            // Timer task that turns the requested parameter changes into work. Items already
            // placed on a server subscription get pending parameters; items still waiting to be
            // added get the parameters written in directly.
            if (this._canceled || this._disposed)
                return;

            lock (this._privateActionLock)
            {
                if (this._canceled || this._disposed)
                    return;


                var itemsToWork = new List<NetApiDaItemSubscriptionArguments>();
                foreach (var args in argumentsArray)
                {
                    NetApiDaItemSubscriptionArguments opcItem;
                    // Handles absent from _subscribedItemsByHandles, and items that are invalid or
                    // in permanent error, are passed over.
                    if (this._subscribedItemsByHandles.TryGetValue(args.Handle, out opcItem))
                    {
                        if (!opcItem.IsInvalidOrPermanentError())
                        {
                            // For an item that is on the server, the new parameters are only
                            // staged in GroupParametersToModified; the private ModifyItems then
                            // either reconfigures the subscription in place or moves the item to
                            // another one.
                            if (opcItem.CanBeModified())
                            {
                                opcItem.GroupParametersToModified = new DAGroupParameters(args.GroupParameters);
                                itemsToWork.Add(opcItem);
                            }

                            else if (opcItem.IsWaitingToAdd())
                            {
                                // An item still waiting to be added needs no server call: both the
                                // OPC item and GroupParameters take the new values, so the pending
                                // add uses them.
                                NetApiEasyToOpcNetApi.SetItemParameters(opcItem.Item, args.GroupParameters);
                                opcItem.GroupParameters = new DAGroupParameters(args.GroupParameters);
                            }

                        }
                    }
                }

                // This call is after the loop, so it runs once for all handles found;
                // ModifyItems clears the list it is given and refills it only with items to retry.
                if (itemsToWork.Any())
                    ModifyItems(itemsToWork);
            }
        }

        //============================================================================================================
        /// <summary>
        /// Returns item subscription argument for given item handle.
        /// </summary>
        [CanBeNull]
        public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            // Returns null after disposal or cancellation and for unknown handles.
            if (_disposed)
                return null;

            if (this._canceled)
                return null;

            lock (this._netApiSubscriptionLock)
            {
                if (_disposed)
                    return null;

                if (this._canceled)
                    return null;

                EasyDAItemSubscriptionArguments easyArgs;
                if (!this._lastEasyDAItemSubscriptionArgumentsByHandles.TryGetValue(handle, out easyArgs))
                    return null;

                // Returns a new object built from the snapshot, so changes made by the caller do
                // not reach the stored state.
                return new EasyDAItemSubscriptionArguments(easyArgs);
            }
        }



        /// <summary>
        /// Tears the object down at most once, guarded by _disposeEntered. With disposing true it
        /// starts canceling if that has not happened yet and runs the shared teardown; with false
        /// it only sets _disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Evaluate conditions again
            if (Interlocked.Exchange(ref this._disposeEntered, 1) != 0)
                return;

            if (_disposed)
                return;

            if (disposing)
            {
                // Skipped on the path from Dispose(), which has already set _canceled;
                // StartCanceling runs here only when Dispose(bool) is entered some other way.
                if (!this._canceled)
                {
                    lock (this._netApiSubscriptionLock)
                    {
                        if (!this._canceled)
                            StartCanceling();
                    }
                }

                // _cancelingLock is held here as well. Monitor locks are reentrant, so the nested
                // lock taken inside CancelSubscriptionAndDisposeTask on the same thread proceeds.
                lock (this._cancelingLock)
                {
                    CancelSubscriptionAndDisposeTask(true);
                }
            }

            // Marks the object disposed even on the disposing false path, where nothing is
            // released.
            this._disposed = true;
        }



        //============================================================================================================
        /// <summary>
        /// Adds new action that this object should perform to the list.
        /// </summary>
        private void AddTask([NotNull] Action task, int delay, bool ifSameKeyInsertBefore = false)
        {
            // After cancellation no task is queued. The check is repeated under the _tasks lock
            // because StartCanceling clears the list under that same lock.
            if (this._canceled)
                return;

            lock (this._tasks)
            {
                if (this._canceled)
                    return;

                // One tick count serves both for bringing the pending keys up to date and for
                // building the new key.
                var tickCount = this._timing.GetTickCount64();
                // Recalculate elements and add
                for (int i = 0; i < this._tasks.Count; i++)
                {
                    // Each pending key is recalculated with the same tick count before the new key
                    // is inserted among them.
                    this._tasks.ElementAt(i).Key.Recalculate(tickCount);
                }

                // The key is built from the current tick and the requested delay: 0 for work
                // triggered by callers, TopicRetrialDelay for retries.
                this._tasks.Add(new TickCountWithPeriod(tickCount, delay), task, ifSameKeyInsertBefore);

                // The timer is armed only when the list was empty, which makes the new task its
                // head. Otherwise a timer is already pending, or OnTimer is draining the list and
                // re-arms it from the head.
                if (this._tasks.Count == 1)
                {
                    lock (this._timerLock)
                    {
                        // A period of -1 makes the timer fire once; OnTimer decides whether to arm
                        // it again.
                        this._timer.Change(delay, -1);
                    }
                }
            }
        }

        private void StartCanceling()
        {
            // The callers hold _netApiSubscriptionLock. Clearing the snapshots makes
            // GetItemSubscriptionArguments and TryCancelSubscription see an empty subscription.
            this._lastEasyDAItemSubscriptionArgumentsByHandles.Clear();

            lock (this._tasks)
            {
                // Drops all queued work and stops the timer. A task already running in OnTimer
                // finishes, but the loop exits at its next _canceled check.
                this._tasks.Clear();

                lock (this._timerLock)
                {
                    this._timer.Change(-1, -1);
                }
            }

            // Setting the flag makes later public calls, AddTask and OnTimer return early.
            this._canceled = true;
        }



        private void OnTimer([CanBeNull] object state)
        {
            // Runs due tasks one after another. Each task is removed under the _tasks lock and run
            // after the lock is released, so a task can call AddTask without blocking on the list.
            for (; ; )
            {
                if (this._canceled)
                    return;

                Action task = null; // Execute the task when the lock is unlocked

                lock (this._tasks)
                {
                    if (this._tasks.Count > 0)
                    {
                        var task0 = this._tasks.ElementAt(0);
                        var tickCount = this._timing.GetTickCount64();
                        // Recalculate period
                        var period = task0.Key.GetRecalculatedPeriod(tickCount);
                        // A period of zero or less means the head is due. For example, a task
                        // added with delay 0 is taken on the first pass.
                        if (period <= 0)
                        {
                            task = task0.Value;
                            this._tasks.RemoveAt(0);
                        }
                        else
                        {
                            // The head is not yet due: the timer is re-armed for the remaining
                            // period and the loop ends.
                            lock (this._timerLock)
                            {
                                this._timer.Change(period, -1);
                            }

                            break;
                        }
                    }
                }

                // A null task means the list was empty; the timer then stays unarmed until AddTask
                // arms it for the next task.
                if (task == null)
                    break;

                // Do the subscription requested
                task();
            }
        }

        //============================================================================================================
        /// <summary>
        /// Called to find a subscription that has parameters compatible with the parameters requested.
        /// If no such subscription exists, a new subscription is created transparently.
        /// </summary>
        [CanBeNull]
        private NetApiOpcDaSubscription FindOrCreateSubscription(
            [NotNull] NetApiSubscriptionGlobalParameters2 requestedParameters,
            [CanBeNull] out Exception exception)
        {
            // Retrieve the server
            var server = GetServer(out exception);
            // Returns null with exception set when the server link cannot connect;
            // AddItemsToNewSubscription then treats every item of the group as having no result.
            if (exception != null)
                return null;

            // The first valid subscription whose recorded requested parameters cover the request
            // is reused, for example a second group asking for the same update rate as an earlier
            // one.
            foreach (var subscription in this._subscribedItemsBySubscription.Keys)
            {
                // If the requested parameters are compatible, we are fine.
                if (subscription.IsValid && subscription.ContainsRequestedParameters(requestedParameters))
                    return subscription;
            }

            // Determine the locale to request
            var locale = server.ToLocale(requestedParameters.Locale, out exception);
            // The requested locale is converted to the form the server link accepts before the
            // server subscription is created.
            if (exception != null)
                return null;

            // Create subscription
            var subscription0 = server.Server.CreateSubscription(
                new Opc.Da.SubscriptionState
                {
                    UpdateRate = requestedParameters.UpdateRate,
                    Locale = locale,
                    Deadband = requestedParameters.Deadband,
                },
                new Opc.Da.DataChangedEventHandler(this.Subscription_DataChanged), out var resultSubscriptionState, out exception);
            // Creation failed; nothing was registered, and the caller reports the exception for
            // the group.
            if (exception != null)
                return null;

            // If the server kept the converted locale, the requested locale value is kept as it
            // is; otherwise the locale the server returned is mapped back with GetLocale.
            var resultLocale = locale == resultSubscriptionState.Locale
                ? requestedParameters.Locale : server.GetLocale(resultSubscriptionState.Locale);

            // These are the values the server actually granted, which may differ from the request.
            var resultParameters = new NetApiSubscriptionGlobalParameters2(resultSubscriptionState.UpdateRate,
                resultLocale, resultSubscriptionState.Deadband);

            // Check if a compatible subscription exists in the same time
            foreach (var subscription in this._subscribedItemsBySubscription.Keys)
            {
                // If the results of the subscription creation has some compatible parameters, cancel requested subscription
                if (Equals(subscription.ServerParameters, resultParameters))
                {
                    // Example: a request for update rate 250 is revised by the server to 1000, and
                    // an existing valid subscription already has 1000 with equal locale and
                    // deadband. The new server subscription is canceled, 250 is recorded on the
                    // existing one, and a later 250 request matches in the first loop.
                    if (subscription.IsValid)
                    {
                        // If canceling the duplicate fails, null and the exception go back to the
                        // caller.
                        server.Server.CancelSubscription(subscription0, new Opc.Da.DataChangedEventHandler(this.Subscription_DataChanged), out exception);
                        if (exception != null)
                            return null;

                        subscription.AddRequestedParameters(new NetApiSubscriptionGlobalParameters2(requestedParameters));
                        return subscription;
                    }
                }

            }

            // no compatible subscription
            var subscription1 = new NetApiOpcDaSubscription(new NetApiSubscriptionGlobalParameters2(requestedParameters), resultParameters, subscription0);
            // It's a locked collection.
            this._subscribedItemsBySubscription.Add(subscription1, null);
            // The new subscription is registered with its requested and granted parameters;
            // ParseResult attaches items to it as their adds succeed.
            return subscription1;
        }

        //============================================================================================================
        /// <summary>
        /// Destroys the subscription (on the server if possible).
        /// </summary>
        private bool DestroySubscription([NotNull] NetApiOpcDaSubscription subscription, bool canceling)
        {
            // Returns true only when the server cancel succeeds; the subscription object is then
            // disposed and unregistered. On any failure or thrown exception the registration
            // stays, each item still subscribed on it is reported with the exception through
            // EventItems, and false is returned.
            Exception exception;

            try
            {
                var server = GetServer(out exception);

                if (exception == null)
                    server.Server.CancelSubscription(subscription.Subscription, new Opc.Da.DataChangedEventHandler(this.Subscription_DataChanged), out exception);

                if (exception == null)
                {
                    subscription.Subscription.Dispose();

                    if (this._subscribedItemsBySubscription.ContainsKey(subscription))
                        this._subscribedItemsBySubscription.Remove(subscription);

                    return true;
                }
            }
            catch (Exception exception0)
            {
                exception = exception0;
            }

            NetApiEasyDAClient.CheckException(exception, false);

            // Retrieve subscription items
            var itemsToRemove = new List<NetApiDaItemSubscriptionArguments>();

            // Only items that are still subscribed are reported; items in other states are left
            // alone.
            if (this._subscribedItemsBySubscription.TryGetValue(subscription, out var subscriptionItems))
            {
                foreach (var item in subscriptionItems)
                {
                    if (item.IsSubscribed())
                    {
                        itemsToRemove.Add(item);
                    }
                }
            }

            // Event items
            EventItems(itemsToRemove, exception, canceling);
            // Teardown ignores this false result; RemoveItems and ModifyItems leave the
            // subscription registered, so DestroyUnusedSubscriptions tries it again after a later
            // pass.
            return false;
        }

        //============================================================================================================
        /// <summary>
        /// Called when data for the subscription is received from the server.
        /// </summary>
        private void Subscription_DataChanged(
            [CanBeNull] object subscriptionHandle, [CanBeNull] object requestHandle,
            [CanBeNull] [ElementsNotNull] Opc.Da.ItemValueResult[] values)
        {
            // A null or empty batch from the server raises nothing.
            if (values == null)
                return;

            if (!values.Any())
                return;


            var cacheEventsArgs = new NetApiCacheEventArgs();
            foreach (var itemValueResult in values)
            {
                // ClientHandle carries the item's argument object. Other values, and items that
                // may not raise events, are skipped.
                var thisOpcItem = itemValueResult.ClientHandle as NetApiDaItemSubscriptionArguments;
                if (thisOpcItem != null && thisOpcItem.CanRaiseEvent())
                {
                    RaiseMessage(thisOpcItem, itemValueResult, cacheEventsArgs);
                }
            }

            // The whole batch is delivered in one call after the loop, not value by value.
            RaiseMessages(cacheEventsArgs);
        }

        //============================================================================================================
        /// <summary>
        /// Destroys all subscriptions in the dictionary.
        /// </summary>
        private bool Destroy()
        {
            // The result becomes false if any destroy fails, but the loop still tries every
            // subscription.
            var result = true;
            lock (this._subscriptionLock)
            {
                // ToArray takes a copy of the keys because DestroySubscription removes entries
                // from the dictionary during the loop.
                foreach (var subscription in this._subscribedItemsBySubscription.Keys.ToArray())
                {
                    if (!DestroySubscription(subscription, true))
                        result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Shared teardown used by Dispose, CancelSubscription through the thread pool, and
        /// TryCancelSubscription; the unused parameter gives it the WaitCallback shape.
        /// </summary>
        private void CancelSubscriptionAndDisposeTask([CanBeNull] object dummy)
        {
            if (_disposed)
                return;

            lock (_cancelingLock)
            {
                // Rechecked under _cancelingLock, so only one caller runs the teardown and the
                // rest return.
                if (_disposed)
                    return;

                // Zamykame vsetku aktivitu na tomto objekte
                lock (this._privateActionLock) { }

                // The result is not used; items on subscriptions that fail to be destroyed have
                // already been reported inside DestroySubscription.
                Destroy();

                // Free the handles used
                foreach (var item in this._subscribedItemsByHandles)
                {
                    // A zero result means there is no handle to give back to the manager.
                    var handle = item.Value.InvalidateHandle();
                    if (handle != 0)
                    {
                        this._subscriptionHandleManager.FreeHandle(handle);
                    }
                }

                // Clearing the map leaves nothing for later status events to report.
                this._subscribedItemsByHandles.Clear();

                // The owner is told before the timer is disposed and the server link is released.
                this._subscriptionCanceled(this);
                this._timer.Dispose();

                // The server link is released under _serverLock so that it cannot race with
                // GetServer creating or connecting it.
                lock (this._serverLock)
                {
                    if (this._server != null)
                    {
                        this._server.Dispose();
                        this._server = null;
                    }
                }

                // Setting _disposed last makes every later call of this method, and of the task
                // methods, return early.
                _disposed = true;
            }
        }

        //============================================================================================================
        /// <summary>
        /// Called after reconnect to server. It will restore this subscription.
        /// </summary>
        /// <remarks>
        /// You must request restoring a subscription in event restoreSubscription by <see cref="NetApiOpcDaServerStatusEventArgs"/>
        /// on 'ServerStatusChanged'
        /// </remarks>
        private void RestoreSubscriptions()
        {
            // Runs on a server status event that is OK and asks for a restore. It rebuilds every
            // server subscription: active or waiting items are queued to be added again, the
            // others are removed and their handles freed.
            if (this._canceled || this._disposed)
                return;

            lock (this._privateActionLock)
            {
                if (this._canceled || this._disposed)
                    return;

                lock (this._tasks)
                {
                    // Restore the parameters
                    var itemsToAdd = new List<NetApiDaItemSubscriptionArguments>();
                    var itemsToRemove = new List<NetApiDaItemSubscriptionArguments>();

                    // Items that are invalid or in permanent error are neither re-added nor
                    // removed.
                    foreach (var item in this._subscribedItemsByHandles.Values)
                    {
                        if (!item.IsInvalidOrPermanentError())
                        {
                            // The state is either ready or already waiting to add
                            if (item.IsWaitingToAddOrActive())
                            {
                                // The item is reset for adding and goes into the re-add list.
                                item.PreparedToAdd();
                                itemsToAdd.Add(item);
                            }
                            else
                            {
                                itemsToRemove.Add(item);
                            }
                        }
                    }

                    // The old server subscription objects are forgotten; the re-add task creates
                    // new ones through FindOrCreateSubscription.
                    this._subscribedItemsBySubscription.Clear();

                    if (itemsToRemove.Any())
                    {
                        // Items in any other state leave the handle map and give their handles
                        // back.
                        RemoveItemsAndFreeHandles(itemsToRemove);
                    }

                    // Execute the request in new thread
                    if (itemsToAdd.Any())
                    {
                        // The re-add runs with delay 0 and passes true for ifSameKeyInsertBefore.
                        AddTask(() => AddItems(itemsToAdd), 0, true);
                    }
                }
            }
        }

        //============================================================================================================
        // Invalidates the subscriptions and their items
        private void InvalidateSubscriptions()
        {
            // Runs when the server reports a disconnect. Each known server subscription is marked
            // invalid, so FindOrCreateSubscription and the duplicate check no longer reuse it.
            if (this._canceled || this._disposed)
                return;

            lock (this._privateActionLock)
            {
                if (this._canceled || this._disposed)
                    return;

                lock (this._tasks)
                {
                    foreach (var subscriptionsX in this._subscribedItemsBySubscription.Keys)
                    {
                        // Holds both _privateActionLock and the _tasks lock while marking, as
                        // RestoreSubscriptions does.
                        subscriptionsX.InvalidateSubscription();
                    }
                }
            }
        }

        #region Adding new items

        private void AddItems([NotNull][ElementsNotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd)
        {
            // Timer task that adds items to the server. Items are grouped by their group
            // parameters, each group is placed on a matching or new server subscription, and
            // failed or unanswered items are queued again after TopicRetrialDelay.
            if (this._canceled || this._disposed)
                return;

            lock (this._privateActionLock)
            {
                if (this._canceled || this._disposed)
                    return;


                // Make a dictionary
                var sortedItems =
                    new MultipleItemsForOneKeyDictionary<NetApiSubscriptionGlobalParameters2, NetApiDaItemSubscriptionArguments>();

                // Reverse cycle enables us to delete the items from the argument
                for (var i = itemsToAdd.Count - 1; i >= 0; i--)
                {
                    // The loop runs backwards so that RemoveAt(i) does not shift items that are
                    // still to be visited.
                    var opcItem = itemsToAdd[i];

                    if (!opcItem.IsInvalidOrPermanentError())
                    {
                        // Items added for the first time enter the handle map here; retried items
                        // are already in it.
                        if (!this._subscribedItemsByHandles.ContainsKey(opcItem.Handle))
                        {
                            this._subscribedItemsByHandles.Add(opcItem.Handle, opcItem);
                        }

                        // The state is reset before each attempt, so ParseResult sets it again
                        // from the new outcome.
                        opcItem.SubscriptionState = NetApiItemSubscriptionState.None;
                        // Items whose parameters compare equal share one key. For example, items
                        // at 1000, 1000 and 500 ms form two groups, which means two subscription
                        // lookups and two server calls.
                        sortedItems.Add(new NetApiSubscriptionGlobalParameters2(opcItem.GroupParameters), opcItem);
                    }
                    else
                    {
                        // Invalid or permanent-error items are dropped without notice and are not
                        // retried.
                        itemsToAdd.RemoveAt(i);
                    }
                }

                // The list is reused to collect retries; the retry closure below captures this
                // same list.
                itemsToAdd.Clear();

                var cacheEventsArgs = new NetApiCacheEventArgs();
                foreach (var pair in sortedItems)
                {
                    var subscription = pair.Value;
                    // Add the items
                    AddItemsToNewSubscription(pair.Key, subscription, cacheEventsArgs);

                    // After AddItemsToNewSubscription the group list holds only its failed and
                    // unanswered items, so only those are retried.
                    itemsToAdd.AddRange(subscription);
                }

                // The messages gathered in this pass are delivered together while the lock is
                // still held.
                RaiseMessages(cacheEventsArgs);
            }


            // Execute the task again if there are some items to execute
            if (itemsToAdd.Any())
            {
                // The retry is queued after _privateActionLock is released. Items that succeeded
                // are gone from the list and do not come back.
                AddTask(() => AddItems(itemsToAdd), NetApiEasyDAClient.SharedParameters.TopicParameters.TopicRetrialDelay, false);
            }
        }

        private void AddItemsToNewSubscription([NotNull] NetApiSubscriptionGlobalParameters2 subscriptionParameters,
                                               [NotNull][ElementsNotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd, [NotNull] NetApiCacheEventArgs cacheEventsArgs)
        {
            // Sends one parameter group to the server. The subscription lookup, the AddItems call
            // and the technology query all go through GetServer, and the outcome is applied by
            // ParseResult.
            if (this._canceled || this._disposed)
                return;

            // Vsetky polozky su z jednej skupiny (group)
            var opcItems = new List<Opc.Da.Item>();

            // Prepare the items
            for (var i = itemsToAdd.Count - 1; i >= 0; i--)
            {
                var opcItem = itemsToAdd[i];
                // The OPC items are collected in reverse order; ParseResult matches results by
                // ClientHandle, not by position.
                opcItems.Add(opcItem.Item);
                opcItem.SubscriptionState = NetApiItemSubscriptionState.None;
            }

            if (itemsToAdd.Any())
            {
                Opc.Da.ItemResult[] results = null;

                // When no subscription can be found or created, results stays null, so ParseResult
                // marks every item in the group CreateFailed and reports the exception.
                var subscription = FindOrCreateSubscription(subscriptionParameters, out var exception);
                var technology = OpcTechnologies.None;

                if (exception == null)
                {
                    var server = GetServer(out exception);
                    if (exception == null)
                    {
                        // Technology is read only after a successful call; on failure it stays
                        // None, so failures raise no per-result messages.
                        results = server.Server.Subscription_AddItems(subscription, opcItems.ToArray(), out exception);
                        technology = server.Server.Technology;
                    }
                }

                NetApiEasyDAClient.CheckException(exception, false);

                // Success sets SubscriptionRequestSucceeded and attaches the item to the
                // subscription; failure and no result set CreateFailed. Per-result failure
                // messages are raised only for COM servers, and the server's item data is saved on
                // success.
                ParseResult
                (    
                    results,
                    exception,
                    itemsToAdd,
                    false,
                    false,
                    false,
                    NetApiItemSubscriptionState.SubscriptionRequestSucceeded,
                    NetApiItemSubscriptionState.CreateFailed,
                    NetApiItemSubscriptionState.CreateFailed,
                    true,
                    subscription,
                    technology == OpcTechnologies.Com,
                    true,
                    cacheEventsArgs);
            }
        }

        #endregion

        #region Removing a item

        private void RemoveItemsL1([NotNull] IEnumerable<int> handles)
        {
            // Timer task for removals requested by callers. Each handle still in the map leaves
            // it, has its handle invalidated and freed, and is passed on to RemoveItems for the
            // server work.
            if (this._canceled || this._disposed)
                return;

            lock (this._privateActionLock)
            {
                if (this._canceled || this._disposed)
                    return;

                var itemsToWork = new List<NetApiDaItemSubscriptionArguments>();

                foreach (var handle in handles)
                {
                    // Handles not found are skipped, for example items whose add never ran.
                    if (this._subscribedItemsByHandles.TryGetValue(handle, out var argItem))
                    {
                        this._subscribedItemsByHandles.Remove(handle);

                        var handleX = argItem.InvalidateHandle();
                        if (handleX != 0)
                        {
                            this._subscriptionHandleManager.FreeHandle(handleX);
                        }

                        itemsToWork.Add(argItem);
                    }
                }

                // RemoveItems drops items that are not on a server subscription and removes the
                // rest from the server.
                RemoveItems(itemsToWork);
            }
        }

        //============================================================================================================
        /// <summary>
        /// Removes the items from the subscription.
        /// </summary>
        private void RemoveItems([NotNull][ElementsNotNull] IList<NetApiDaItemSubscriptionArguments> itemsToRemove)
        {
            // Removes items from their server subscriptions. Items are grouped by the subscription
            // they are on, failures are retried after TopicRetrialDelay, and emptied subscriptions
            // are destroyed at the end.
            if (this._canceled || this._disposed)
                return;

            lock (this._privateActionLock)
            {
                if (this._canceled || this._disposed)
                    return;

                // Make dictionary
                var sortedItems = new MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();

                // Reverse cycle enables us to delete the items from the argument
                for (var i = itemsToRemove.Count - 1; i >= 0; i--)
                {
                    var opcItem = itemsToRemove[i];
                    // Only items subscribed on a known server subscription need a server call;
                    // they are marked WaitForRemove and grouped.
                    if (opcItem.IsSubscribed() && opcItem.Subscription != null)
                    {
                        // Prepare the items

                        opcItem.SubscriptionState = NetApiItemSubscriptionState.WaitForRemove;
                        sortedItems.Add(opcItem.Subscription, opcItem);
                    }
                    else
                    {
                        // Items never placed on the server leave the list, and their handle is
                        // freed if it is still valid.
                        itemsToRemove.RemoveAt(i);
                        var handleX = opcItem.InvalidateHandle();
                        if (handleX != 0)
                        {
                            this._subscriptionHandleManager.FreeHandle(handleX);
                        }
                    }
                }



                // Do it
                if (itemsToRemove.Any())
                {
                    // The list is reused to collect the items that still need removing after this
                    // pass.
                    itemsToRemove.Clear();

                    var cacheEventsArgs = new NetApiCacheEventArgs();
                    foreach (var pair in sortedItems)
                    {
                        var subscription = pair.Value;
                        // If the subscription is canceling successful free the item handles (only if the items are removed definitively - the item handle is invalidated).
                        RemoveItemsFromOneSubscription((NetApiOpcDaSubscription)pair.Key, subscription, true, cacheEventsArgs);

                        // After RemoveItemsFromOneSubscription the group list holds only the
                        // failed and unanswered items.
                        itemsToRemove.AddRange(subscription);
                    }

                    RaiseMessages(cacheEventsArgs);
                }

                // Execute the task again if there are some items to execute
                if (itemsToRemove.Any())
                {
                    // The retry passes true for ifSameKeyInsertBefore.
                    AddTask(() => RemoveItems(itemsToRemove), NetApiEasyDAClient.SharedParameters.TopicParameters.TopicRetrialDelay, true);
                }

                // Runs after every pass so that subscriptions left without items are destroyed on
                // the server.
                DestroyUnusedSubscriptions();
            }
        }



        private void DestroyUnusedSubscriptions()
        {
            // Remove unused subscriptions
            var removeSubscriptions = new List<NetApiOpcDaSubscription>();
            // Candidates are collected first because DestroySubscription removes entries from the
            // dictionary being iterated.
            foreach (var subscriptionItems in this._subscribedItemsBySubscription)
            {
                // A count of zero marks a subscription whose items have all been removed or moved
                // elsewhere.
                if (subscriptionItems.Value.Count == 0)
                {
                    removeSubscriptions.Add(subscriptionItems.Key);
                }
            }

            foreach (var subscriptionToRemove in removeSubscriptions)
            {
                // Passing _canceled lets EventItems still report failures while teardown is in
                // progress.
                DestroySubscription(subscriptionToRemove, this._canceled);
            }

            // With no items left in the handle map, a check is queued on the thread pool;
            // TryCancelSubscription still declines while the snapshot dictionary has entries.
            if (this._subscribedItemsByHandles.Count <= 0)
            {
                ThreadPool.QueueUserWorkItem(TryCancelSubscriptionTask);
            }
        }

        private void TryCancelSubscriptionTask([CanBeNull] object state)
        {
            // Thread-pool entry point for TryCancelSubscription; it skips the call once the object
            // is canceled or disposed.
            if (this._canceled)
                return;

            if (this._disposed)
                return;

            TryCancelSubscription();
        }


        #endregion

        #region Modifying a item

        /// <summary>
        /// Removes the items from the subscription lever2 without remove handle and free memory
        /// </summary>
        private void RemoveItemsFromOneSubscription([NotNull] NetApiOpcDaSubscription subscription,
            [NotNull][ElementsNotNull] IList<NetApiDaItemSubscriptionArguments> itemsToRemove, bool freeHandleForSucceeded, [NotNull] NetApiCacheEventArgs cacheEventsArgs)
        {
            // Removes one group from one server subscription. Items that are not subscribed leave
            // the list, and their handles are freed only when freeHandleForSucceeded is true;
            // ModifyItems passes false because those items are added again with the same handle.
            if (this._canceled || this._disposed)
                return;

            var itemIdentifiers = new List<Opc.ItemIdentifier>();

            // Zmenime stav a vytvorime itemIdentifiers
            for (var i = itemsToRemove.Count - 1; i >= 0; i--)
            {
                var item = itemsToRemove[i];
                if (item.IsSubscribed())
                {
                    // Each item that is still subscribed contributes its identifier and waits for
                    // removal.
                    itemIdentifiers.Add(item.Item);
                    item.SubscriptionState = NetApiItemSubscriptionState.WaitForRemove;
                }
                else
                {
                    itemsToRemove.RemoveAt(i);

                    if (freeHandleForSucceeded)
                    {
                        var handle = item.InvalidateHandle();
                        if (handle != 0)
                        {
                            this._subscriptionHandleManager.FreeHandle(handle);
                        }
                    }
                }
            }

            // Do it
            if (itemsToRemove.Any())
            {
                Opc.IdentifiedResult[] results = null;

                var server = GetServer(out var exception);
                
                if (exception == null)
                {
                    // A single RemoveItems call covers the whole group on this server
                    // subscription.
                    results = server.Server.Subscription_RemoveItems(subscription, itemIdentifiers.ToArray(), out exception);
                }

                NetApiEasyDAClient.CheckException(exception, false);

                // Success sets Removed and, with a null subscription argument, unlinks the item
                // from its old subscription and sets Subscription to null. Failure and no result
                // set RemoveError. Succeeded items are removed and their handles freed only when
                // freeHandleForSucceeded is true.
                ParseResult(results, exception, itemsToRemove, freeHandleForSucceeded, false, false,
                NetApiItemSubscriptionState.Removed, NetApiItemSubscriptionState.RemoveError,
                NetApiItemSubscriptionState.RemoveError, true, null, false, false, cacheEventsArgs);
            }
        }

        //============================================================================================================
        /// <summary>
        /// Modifies the items in the subscription.
        /// </summary>
        private void ModifyItems([NotNull][ElementsNotNull]  IList<NetApiDaItemSubscriptionArguments> itemsToModify)
        {
            // Applies staged parameter changes per server subscription. Items whose new parameters
            // this subscription already covers are changed in place, or the subscription itself is
            // reconfigured when the batch holds all its items; every other item is removed and
            // queued to be added again. Failures are retried after TopicRetrialDelay.
            if (this._canceled || this._disposed)
                return;

            lock (this._privateActionLock)
            {
                if (this._canceled || this._disposed)
                    return;


                // Zoradime do skupin
                var sortedItems = new MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();

                // Reverse cycle enables us to delete the items from the argument
                for (var i = itemsToModify.Count - 1; i >= 0; i--)
                {
                    var opcItem = itemsToModify[i];
                    // Items without pending parameters, without a valid handle, not modifiable or
                    // not on a subscription are left out of sortedItems; since the input list is
                    // cleared below, they are not retried.
                    if (opcItem.IsHandleValid() && opcItem.CanBeModified() &&
                        opcItem.Subscription != null && opcItem.GroupParametersToModified != null)
                        sortedItems.Add(opcItem.Subscription, opcItem);
                }

                // The input list is cleared and becomes the retry list that the closure below
                // captures.
                itemsToModify.Clear();

                var cacheEventsArgs = new NetApiCacheEventArgs();
                foreach (var pair in sortedItems)
                {
                    var subscription = (NetApiOpcDaSubscription)pair.Key;
                    var itemsToWork = pair.Value;

                    // Rozdelime zoradene podla konkretnych vlastnosti, ktore su rozdielne v porovnani s parametrami subscription
                    var itemsDic = new MultipleItemsForOneKeyDictionary<NetApiSubscriptionGlobalParameters2, NetApiDaItemSubscriptionArguments>();
                    var itemsToModifyParameters = new List<NetApiDaItemSubscriptionArguments>();

                    for (var i = itemsToWork.Count - 1; i >= 0; i--)
                    {
                        var item = itemsToWork[i];
                        if (item.GroupParametersToModified != null)
                        {
                            var itemParameters = new NetApiSubscriptionGlobalParameters2(item.GroupParametersToModified);
                            // Covered means the subscription already lists the new parameters
                            // among its requested ones. For example, a subscription created for
                            // 1000 that also recorded 250 covers an item moving to 250.
                            if (subscription.ContainsRequestedParameters(itemParameters))
                            {
                                itemsToModifyParameters.Add(item);
                            }
                            else
                            {
                                itemsDic.Add(itemParameters, item);
                            }
                        }
                    }

                    // True when no item in the batch is covered. When some are, it turns true
                    // below if the subscription holds items outside this batch.
                    var modifyParameters = itemsToModifyParameters.Count <= 0;
                    // Are remained items
                    List<NetApiDaItemSubscriptionArguments> subscriptionItems;

                    if (!modifyParameters)
                    {
                        if (this._subscribedItemsBySubscription.TryGetValue(subscription, out subscriptionItems))
                        {
                            // Another item on the subscription means its parameters must not
                            // change, so only the covered items may stay.
                            if (subscriptionItems.Any((subscriptionItem) => !itemsToWork.Contains(subscriptionItem)))
                            {
                                modifyParameters = true;
                            }
                        }
                    }

                    // Odstranime polozky z predeslej subscription
                    var vteryItemsToAdd = new List<NetApiDaItemSubscriptionArguments>();
                    NetApiSubscriptionGlobalParameters2 modifiedParameters = null;

                    if (modifyParameters)
                    {
                        // The items that stay are the covered ones, which may be none.
                        vteryItemsToAdd = itemsToModifyParameters;
                    }
                    else if (itemsDic.Any())
                    {
                        // The whole subscription is in this batch, so it is reconfigured to the
                        // first group's parameters, and that group stays on it.
                        modifiedParameters = itemsDic.ElementAt(0).Key;
                        vteryItemsToAdd = itemsDic.ElementAt(0).Value;
                    }


                    // Odstranime z predoslej subscription
                    var itemsToAdd = new List<NetApiDaItemSubscriptionArguments>(itemsToWork);
                    // Every other item in the batch is to leave this subscription.
                    itemsToAdd.RemoveRange(vteryItemsToAdd);


                    // A copy is kept because RemoveItemsFromOneSubscription changes itemsToAdd,
                    // leaving only its failures in it.
                    var itemsToAdd2 = new List<NetApiDaItemSubscriptionArguments>(itemsToAdd);

                    var doModifyParameters = true;

                    // Remove from old subscription
                    RemoveItemsFromOneSubscription(subscription, itemsToAdd, false, cacheEventsArgs);

                    // Items that failed to leave are retried as modifications. doModifyParameters
                    // turns false, so the subscription is not reconfigured while those items are
                    // still on it.
                    if (itemsToAdd.Any())
                    {
                        // Vlozime ich na add
                        itemsToModify.AddRange(itemsToAdd);
                        itemsToAdd2.RemoveRange(itemsToAdd);
                        doModifyParameters = false;
                    }

                    if (itemsToAdd2.Any())
                    {
                        foreach (var item in itemsToAdd2)
                        {
                            // Items that left the subscription are reset for adding; AddItems
                            // regroups them by their new parameters.
                            item.PreparedToAdd();
                        }

                        AddTask(() => AddItems(itemsToAdd2), 0);
                    }

                    if (doModifyParameters)
                    {
                        var parametersModified = true;
                        if (modifiedParameters != null)
                        {
                            // When the subscription's state is to change, the in-place item
                            // changes below proceed only if that change succeeded.
                            parametersModified = ModifyItemsForOneSubscription(subscription, modifiedParameters, cacheEventsArgs);
                        }


                        // Pokracujeme dalej v modifikacii len ak zmena parametrov prebehla v poriadku
                        if (parametersModified && vteryItemsToAdd.Any())
                        {
                            // Changes the staying items on the server; afterwards the list holds
                            // only those that failed or got no result.
                            ModifyItemsForOneSubscription(subscription, vteryItemsToAdd, cacheEventsArgs);
                        }

                        // The remaining staying items are retried, untouched if the subscription
                        // change failed.
                        itemsToModify.AddRange(vteryItemsToAdd);
                    }
                }

                RaiseMessages(cacheEventsArgs);

                // Execute the task again if there are some items to execute
                if (itemsToModify.Any())
                {
                    // The retry runs after TopicRetrialDelay with the items collected from every
                    // subscription in this pass.
                    AddTask(() => ModifyItems(itemsToModify), NetApiEasyDAClient.SharedParameters.TopicParameters.TopicRetrialDelay, false);
                }

                // Subscriptions left empty by moving items out are destroyed.
                DestroyUnusedSubscriptions();
            }
        }

        /// <summary>
        /// Modifies the parameters of the items in one subscription.
        /// </summary>
        private void ModifyItemsForOneSubscription([NotNull] NetApiOpcDaSubscription subscription,
                                                   [NotNull][ElementsNotNull] IList<NetApiDaItemSubscriptionArguments> itemsToModify, [NotNull] NetApiCacheEventArgs cacheEventsArgs)
        {
            // Changes items in place on one server subscription. Only items that can be modified
            // and whose PrepareToModifyItem succeeds are sent; afterwards the list holds the
            // failed and unanswered items, and each of them is reverted.
            if (this._canceled || this._disposed)
                return;

            // Vytvorime itemIdentifiers
            var itemIdentifiers = new List<Opc.Da.Item>();

            // Zmenime stav a vytvorime itemIdentifiers
            for (var i = itemsToModify.Count - 1; i >= 0; i--)
            {
                var item = itemsToModify[i];
                if (item.CanBeModified() && item.PrepareToModifyItem())
                {
                    itemIdentifiers.Add(item.Item);
                }
                else
                {
                    // Items that cannot be prepared leave the list and are not sent or reverted
                    // here.
                    itemsToModify.RemoveAt(i);
                }
            }

            // Nastavime
            if (itemsToModify.Any())
            {
                Opc.Da.ItemResult[] results = null;
                var server = GetServer(out var exception);

                if (exception == null)
                {
                    results = server.Server.Subscription_ModifyItems(subscription,
                               128, itemIdentifiers.ToArray(), out exception);
                }

                NetApiEasyDAClient.CheckException(exception, false);

                // All three states are None, so ParseResult keeps the item states. Successful
                // results save the server's item data, and nothing is added to or removed from the
                // maps.
                ParseResult(results, exception, itemsToModify, false, false, false,
                NetApiItemSubscriptionState.None, NetApiItemSubscriptionState.None,
                NetApiItemSubscriptionState.None, false, null, false, true,
                cacheEventsArgs);

                // The items still in the list failed or got no result, so their staged change is
                // reverted; the caller then queues them again.
                foreach (var item in itemsToModify)
                {
                    item.RevertModifyItem();
                }
            }
        }


        //============================================================================================================
        /// <summary>
        /// Modifies the parameters of one subscription.
        /// </summary>
        private bool ModifyItemsForOneSubscription([NotNull] NetApiOpcDaSubscription subscription,
            [NotNull] NetApiSubscriptionGlobalParameters2 parameters,
            [NotNull] NetApiCacheEventArgs cacheEventsArgs)
        {
            // Reconfigures one server subscription to new parameters. The items on it take the
            // parameters first; on failure they go back to the subscription's server parameters
            // and each is reported. Returns false after cancellation, disposal or failure.
            if (this._canceled || this._disposed)
                return false;

            // A subscription missing from the dictionary is handled with an empty item list, so
            // the server call is still made.
            if (!this._subscribedItemsBySubscription.TryGetValue(subscription, out var items))
                // As a fallback to avoid throwing exception
                items = new List<NetApiDaItemSubscriptionArguments>();

            Exception exception;
            // The new parameters are applied to each item before the server call, ahead of the
            // outcome.
            foreach (var item in items)
            {
                parameters.SetToGroupParameters2(item.GroupParameters);
            }

            var server = GetServer(out exception);

            if (exception == null)
            {
                // Zistime skutocny locale cislo, ktore podporuje server
                var locale = server.ToLocale(parameters.Locale, out exception);

                if (exception == null)
                {
                    var resultState = server.Server.Subscription_ModifyState(subscription,
                                148,
                                new Opc.Da.SubscriptionState
                                {
                                    UpdateRate = parameters.UpdateRate,
                                    Locale = locale,
                                    Deadband = parameters.Deadband,
                                }, out exception);

                    if (exception == null)
                    {
                        // The locale is kept as requested when the server returned the same
                        // converted value; otherwise the returned one is mapped back.
                        var resultLocale = locale == resultState.Locale ? parameters.Locale : server.GetLocale(resultState.Locale);
                        // The subscription records both the requested parameters and the values
                        // the server granted.
                        subscription.SetNewParameters(new NetApiSubscriptionGlobalParameters2(parameters),
                        new NetApiSubscriptionGlobalParameters2(resultState.UpdateRate, resultLocale, resultState.Deadband));
                    }
                }
            }

            NetApiEasyDAClient.CheckException(exception, false);

            if (exception != null)
            {
                // Priradime chybu a udalosti
                foreach (var item in items)
                {
                    // Each item goes back to the parameters the server last granted and receives
                    // the exception.
                    subscription.ServerParameters.SetToGroupParameters2(item.GroupParameters);
                    RaiseMessage(item, exception, cacheEventsArgs);
                }

                return false;
            }

            return true;
        }

        #endregion

        //============================================================================================================
        /// <summary>
        /// Parses results, invokes OnMessage and modifies the parameters.
        /// </summary>
        private void ParseResult<TResult>([CanBeNull] IEnumerable<TResult> results, [CanBeNull] Exception exception,
                                          [NotNull][ElementsNotNull] ICollection<NetApiDaItemSubscriptionArguments> itemsToWork, bool succeededRemove, bool failedRemove, bool unknownRemove,
                                          NetApiItemSubscriptionState succeededState, NetApiItemSubscriptionState failedState, NetApiItemSubscriptionState unknownState,
                                          bool succeededSetSubscription, [CanBeNull] NetApiOpcDaSubscription subscription, bool failedRaiseMessage, bool saveItem, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
            where TResult : Opc.ItemIdentifier, Opc.IResult
        {
            // Applies per-item server results and leaves itemsToWork holding the items to retry:
            // those that failed plus those with no result. Succeeded items drop out unless the
            // server returned no result for them. Messages go to the caller's cache, or are
            // delivered here when none is given.
            var cacheEventsArgs = cacheEventArgs ?? new NetApiCacheEventArgs();

            // Items to drop from the maps and free, despite the variable name filled by
            // succeededRemove, failedRemove or unknownRemove.
            var removeSucceededList = new List<NetApiDaItemSubscriptionArguments>();
            var retryChangesList = new List<NetApiDaItemSubscriptionArguments>();


            // Update our information about the successes and failures
            if (results != null)
            {
                foreach (var result in results)
                {
                    if (result != null)
                    {
                        var opcItem = result.ClientHandle as NetApiDaItemSubscriptionArguments;
                        // Only results whose ClientHandle is one of the items being worked on are
                        // applied; all other results are ignored.
                        if (opcItem != null && itemsToWork.Contains<object>(result.ClientHandle))
                        {
                            // The item's State is passed into the conversion of each result.
                            var operationResult = NetApiEasyToOpcNetApi.ToOperationResult(result, opcItem.State);

                            if (operationResult.Succeeded)
                            {
                                // Update the server item according to the real VarType (e.g. string 16 to string)
                                if (saveItem)
                                    opcItem.SaveItem(result as Opc.Da.Item);

                                // None means "keep the current state";
                                // ModifyItemsForOneSubscription relies on this.
                                if (succeededState != NetApiItemSubscriptionState.None)
                                    opcItem.SubscriptionState = succeededState;

                                if (succeededSetSubscription)
                                {
                                    // Moves the item's entry in _subscribedItemsBySubscription
                                    // from its old subscription to the new one; a null
                                    // subscription only unlinks it.
                                    var oldSubscription = opcItem.Subscription;
                                    if (oldSubscription != null)
                                        this._subscribedItemsBySubscription.Remove(oldSubscription, opcItem);

                                    opcItem.Subscription = subscription;
                                    if (subscription != null)
                                        this._subscribedItemsBySubscription.Add(subscription, opcItem);
                                }

                                // Succeeded items are queued for removal only when the caller asks
                                // for it, as RemoveItems does.
                                if (succeededRemove)
                                    removeSucceededList.Add(opcItem);
                            }
                            else
                            {
                                if (failedState != NetApiItemSubscriptionState.None)
                                    opcItem.SubscriptionState = failedState;

                                if (failedRemove)
                                    removeSucceededList.Add(opcItem);

                                // Failed items are always returned to the caller for retry,
                                // whatever the flags say.
                                retryChangesList.Add(opcItem);

                                // Failures are reported only when asked, and only for failed
                                // results.
                                if (failedRaiseMessage)
                                    RaiseMessage(opcItem, operationResult, true, cacheEventsArgs);
                            }

                            // Once applied, the item leaves itemsToWork, so after the loop it
                            // holds only the items without a result.
                            itemsToWork.Remove(opcItem);
                        }
                    }
                }
            }



            // What is remained has unknown state
            if (unknownRemove)
            {
                // No caller shown here sets unknownRemove, so this branch does not run for them.
                removeSucceededList.AddRange(itemsToWork);
            }

            // Event all items
            if (itemsToWork.Any())
            {
                foreach (var opcItem in itemsToWork)
                {
                    if (unknownState != NetApiItemSubscriptionState.None)
                        opcItem.SubscriptionState = unknownState;

                    // itemNotReturned is true when the server call succeeded but omitted this item
                    // from its results.
                    RaiseMessage(opcItem, exception, exception == null && results != null, cacheEventsArgs);
                }
            }


            // Remove all items from dictionary and free the handle if the state is definitive
            if (removeSucceededList.Any())
            {
                // Items are removed from both maps and their handles freed after the message loop,
                // so the messages above are still raised for them.
                RemoveItemsAndFreeHandles(removeSucceededList);
            }
            // A fresh cache made here is delivered here; a cache from the caller is delivered by
            // the caller.
            if (cacheEventArgs == null)
                RaiseMessages(cacheEventsArgs);

            // Failed items are appended to the unanswered ones, and the caller retries the
            // combined list.
            itemsToWork.AddRange(retryChangesList);
        }

        private void RemoveItemsAndFreeHandles([NotNull] IEnumerable<NetApiDaItemSubscriptionArguments> items)
        {
            foreach (var item in items)
            {
                RemoveItemAndFreeHandles(item);
            }
        }

        /// <summary>
        /// Unregisters one item completely: removes it from the handle map and from its
        /// subscription entry, then gives its handle back if invalidation returns a nonzero one.
        /// </summary>
        private void RemoveItemAndFreeHandles([NotNull] NetApiDaItemSubscriptionArguments item)
        {
            // Remove the items from the dictionary
            if (item.Handle != 0)
                this._subscribedItemsByHandles.Remove(item.Handle);

            // Removing the item from its subscription entry can leave that subscription empty for
            // DestroyUnusedSubscriptions.
            if (item.Subscription != null)
                this._subscribedItemsBySubscription.Remove(item.Subscription, item);

            // Invalidating the handle also silences later messages, because RaiseMessage skips
            // items without a valid handle.
            var handle = item.InvalidateHandle();
            if (handle != 0)
            {
                this._subscriptionHandleManager.FreeHandle(handle);
            }
        }

        [NotNull]
        private NetApiOpcDaServerLink GetServer([CanBeNull] out Exception exception)
        {
            // Creates the link lazily and connects on every call, so each server call starts by
            // reconnecting if the link is down.
            lock (this._serverLock)
            {
                if (this._server == null)
                {
                    // OnServerStatusChanged is attached here, so status events begin after the
                    // first server call.
                    this._server = this._opcServerCache.CreateOpcServerLink(this._serverDescriptor, this._netApiEasyDAClient, OnServerStatusChanged);
                }

                // The technology is recorded before connecting, for use when converting data
                // values.
                this._lastTechnology = _server.Server.Technology;
                // True reconnect (if is disconnected)
                _server.Connect(out exception);
                // The link is returned even when connecting failed; callers check exception before
                // using it.
                return _server;
            }
        }

        //============================================================================================================
        /// <summary>
        /// Calls <see cref="OnItemChanged(object, EasyDAItemChangedEventArgs)"/> for the item requested.
        /// </summary>
        private void EventItems([ElementsNotNull] [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToEvent,
            [CanBeNull] Exception commonException, bool canceling)
        {
            // The canceling flag lets teardown still report failures after _canceled is set;
            // nothing is reported after disposal.
            if ((this._canceled && !canceling) ||
                _disposed)
                return;

            lock (this._privateActionLock)
            {
                if ((this._canceled && !canceling) ||
                    _disposed)
                    return;

                var cacheEventsArgs = new NetApiCacheEventArgs();


                // Reverse cycle enables us to delete the items from the argument
                for (var i = itemsToEvent.Count - 1; i >= 0; i--)
                {
                    var opcItem = itemsToEvent[i];

                    // Outside cancellation, each reported item enters the handle map, so later
                    // removals and status events find it, including items in permanent error.
                    if (!this._canceled && !this._subscribedItemsByHandles.ContainsKey(opcItem.Handle))
                    {
                        this._subscribedItemsByHandles.Add(opcItem.Handle, opcItem);
                    }


                    // Event error items
                    if (commonException != null)
                    {
                        // Vyvolame spravu, len ak zlyhal request
                        RaiseMessage(opcItem, commonException, cacheEventsArgs);
                    }

                    // There is a permanent error and need to inform client.
                    else if (opcItem.Exception != null && opcItem.SubscriptionState ==
                        NetApiItemSubscriptionState.PermanentErrorToEvent)
                    {
                        // The item's own error is reported once; moving it to PermanentError stops
                        // a repeat and makes later tasks skip it.
                        RaiseMessage(opcItem, opcItem.Exception, cacheEventsArgs);
                        opcItem.SubscriptionState = NetApiItemSubscriptionState.PermanentError;
                    }
                }

                // The messages for the whole list are delivered at once, under _privateActionLock.
                RaiseMessages(cacheEventsArgs);
            }
        }

        #region Raising messages

        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [CanBeNull] Exception exception, bool itemNotReturned, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            // Wraps the exception in an OperationResult with no server result; itemNotReturned
            // marks an item that the server left out.
            RaiseMessage(opcItem, NetApiEasyToOpcNetApi.ToOperationResult(null, opcItem.State, exception, itemNotReturned: itemNotReturned), false, cacheEventArgs);
        }

        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem,
            [NotNull] Exception exception, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            // Reports the exception without the itemNotReturned mark.
            RaiseMessage(opcItem, exception, false, cacheEventArgs);
        }



        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem,
           [NotNull] BriviNex.BaseLib.OperationModel.OperationResult operationResult, bool onlyIfIsNotSucceeded, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            // With onlyIfIsNotSucceeded set, a successful result raises nothing.
            if (onlyIfIsNotSucceeded && operationResult.Succeeded)
                return;
            
            // Items whose handle has been invalidated stay silent, so removed items produce no
            // events.
            if (!opcItem.IsHandleValid())
                return;

            // The event carries new descriptor and parameter objects built from the item's own.
            var item = new EasyDAItemChangedEventArgs(new EasyDAItemSubscriptionArguments(
                new ServerDescriptor(opcItem.ServerDescriptor), new DAItemDescriptor(opcItem.ItemDescriptor),
                new DAGroupParameters(opcItem.GroupParameters), opcItem.Callback, opcItem.State))
            {
                Exception = operationResult.Exception,
            };

            RaiseMessage(opcItem, item, cacheEventArgs);
        }

        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] Opc.Da.ItemValueResult itemValueResult,
            [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            if (!opcItem.IsHandleValid())
                return;

            // Converts the server value into a value-timestamp-quality result using the last
            // recorded server technology.
            var vtqResult = NetApiEasyToOpcNetApi.ToDAVtqResult(opcItem.State, itemValueResult, -1, this._lastTechnology);

            var item = new EasyDAItemChangedEventArgs(new EasyDAItemSubscriptionArguments(
                new ServerDescriptor(opcItem.ServerDescriptor), new DAItemDescriptor(opcItem.ItemDescriptor),
                new DAGroupParameters(opcItem.GroupParameters), opcItem.Callback, vtqResult.State))
            {
                Exception = vtqResult.Exception,
                Vtq = vtqResult.Vtq,
            };

            RaiseMessage(opcItem, item, cacheEventArgs);
        }

        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] EasyDAItemChangedEventArgs e,
            [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            // With a cache, the event waits for RaiseMessages; without one, it is delivered at
            // once.
            if (cacheEventArgs != null)
                cacheEventArgs.Add(e, opcItem.Callback);
            else
            {
                // Exceptions from the per-item callback are swallowed so that ItemChanged still
                // runs.
                if (opcItem.Callback != null)
                {
                    try
                    {
                        opcItem.Callback(this._netApiEasyDAClient, e);
                    }
                    catch
                    {
                    }
                }

                // The event goes to ItemChanged as well as to the item's own callback.
                OnItemChanged(this._netApiEasyDAClient, e);
            }
        }

        public void RaiseMessages([NotNull] NetApiCacheEventArgs cacheEventArgs)
        {
            // Hands each queued event to its callback and to OnItemChanged, with the client object
            // as sender.
            cacheEventArgs.RaiseMessages(this._netApiEasyDAClient, OnItemChanged);
        }

        private void OnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            // Reading the event into a local first means a handler removed on another thread
            // cannot leave a null delegate to call.
            var delegates = ItemChanged;
            if (delegates == null)
                return;

            try
            {
                // Exceptions thrown by subscribers are swallowed so that they do not escape into
                // the timer or server threads.
                delegates(sender, easyDAItemChangedEventArgs);
            }
            catch
            {
            }
        }

        #endregion

        #region Events

        private void OnServerStatusChanged([NotNull] object sender, [NotNull] NetApiOpcDaServerStatusEventArgs e)
        {
            // A disconnect invalidates the subscriptions first; the same event may also ask for a
            // restore.
            if (e.ServerDisconnected)
                InvalidateSubscriptions();

            // With an OK status, only a restore request causes work, and no error is raised.
            if (e.ServerStatus.IsOk)
            {
                if (e.RestoreSubscription)
                    RestoreSubscriptions();

                return;
            }

            // A status that is not OK but has not changed is not reported again to every item.
            if (!e.ServerStatusChanged)
                return;

            var exception = e.ServerStatus.StatusException;



            // Leave if the object is out
            if (this._canceled || this._disposed)
                return;

            lock (this._privateActionLock)
            {
                if (this._canceled || this._disposed)
                    return;

                var cacheEventsArgs = new NetApiCacheEventArgs();


                // Every item that may raise events gets the status exception, delivered as one
                // batch.
                foreach (var item1 in this._subscribedItemsByHandles)
                {
                    var opcItem = item1.Value;
                    if (opcItem.CanRaiseEvent())
                        RaiseMessage(opcItem, exception, cacheEventsArgs);
                }

                RaiseMessages(cacheEventsArgs);
            }
        }

        #endregion
    }
}
