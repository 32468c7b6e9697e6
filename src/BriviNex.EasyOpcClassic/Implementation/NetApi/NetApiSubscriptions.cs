using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Timing;


namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// Subscriptions Abstract Class
    /// </summary>
    /// <typeparam name="TNetApiSubscriptions">Type of this subscriptions.</typeparam>
    /// <typeparam name="TNetApiOpcServer">Type of the server object.</typeparam>
    /// <typeparam name="TEasyObjectSubscriptionArguments">The type of the easy object subscription arguments.</typeparam>
    /// <typeparam name="TNetApiObjectSubscriptionArguments">The type of the object subscription arguments.</typeparam>
    /// <typeparam name="TNetApiOpcSubscription">The type of the opc subscription.</typeparam>
    /// <typeparam name="TChangedEventArgs">The type of the changed event arguments.</typeparam>
    /// <typeparam name="TChangedEventHandler">The type of the changed event handler.</typeparam>
    internal abstract class NetApiSubscriptions
        <TNetApiSubscriptions, TNetApiOpcServer, TEasyObjectSubscriptionArguments, TNetApiObjectSubscriptionArguments, TNetApiOpcSubscription, TChangedEventArgs, TChangedEventHandler>: INetApiSubscriptions
        where TNetApiSubscriptions: class
        where TNetApiOpcServer: INetApiOpcServerForLink<TNetApiOpcServer>
        where TEasyObjectSubscriptionArguments: OperationArguments
        where TNetApiObjectSubscriptionArguments: class, INetApiObjectSubscriptionArguments<TEasyObjectSubscriptionArguments>,
            INetApiObjectSubscriptionArgumentsWithSubscription<TNetApiOpcSubscription>
        where TNetApiOpcSubscription: INetApiOpcSubscription
        where TChangedEventArgs : OperationEventArgs
        where TChangedEventHandler : System.Delegate
    {
        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="subscriptionSetId">The subscription set unique identifier.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="netApiEasyClient">.NET API client.</param>
        /// <param name="subscriptionHandleManager">Subscription handle manager.</param>
        /// <param name="opcServerCache">OPC server cache.</param>
        /// <param name="subscriptionCanceled">Subscription canceled handler.</param>
        protected NetApiSubscriptions(Guid subscriptionSetId, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] INetApiEasyClientWithHandler<TChangedEventArgs, TChangedEventHandler> netApiEasyClient,
            [NotNull] NetApiSubscriptionHandleManager<TNetApiSubscriptions> subscriptionHandleManager,
            [NotNull] NetApiOpcServerCache<TNetApiOpcServer> opcServerCache,
#pragma warning restore 618
            [NotNull] Action<INetApiSubscriptions> subscriptionCanceled)
        {
            SubscriptionSetId = subscriptionSetId;
            SubscriptionId = Guid.NewGuid();

            _serverDescriptor = new ServerDescriptor(serverDescriptor);
            NetApiEasyClient = netApiEasyClient;
            _opcServerCache = opcServerCache;
            // Built with no due time, so the timer never fires until AddTask calls Change.
            _timer = new System.Threading.Timer(OnTimer);
            _subscriptionHandleManager = subscriptionHandleManager;
            _subscriptionCanceled = subscriptionCanceled;
        }

        /// <summary>
        /// Gets the subscription set unique identifier.
        /// </summary>
        public Guid SubscriptionSetId { get; }

        /// <summary>
        /// Gets the subscription unique identifier.
        /// </summary>
        public Guid SubscriptionId { get; }

        /// <summary>
        /// Gets the server descriptor.
        /// </summary>
        public ServerDescriptor ServerDescriptor =>
            _serverDescriptor;

        /// <summary>
        /// A synchronization object for main method and cancelling of subscription.
        /// </summary>
        [NotNull]
        protected readonly object CancelingLock = new object();

        /// <summary>
        /// Original parameters for subscription objects.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        protected readonly Dictionary<int, TEasyObjectSubscriptionArguments> LastEasyItemSubscriptionArgumentsByHandles = new Dictionary<int, TEasyObjectSubscriptionArguments>();

        /// <summary>
        /// Synchronization object for asynchronous methods which are invoked on same time by user and internal diplea task.
        /// </summary>
        [NotNull]
        protected readonly object NetApiSubscriptionLock = new object();

        /// <summary>
        /// Synchronization object for asynchronous methods which are invoked only by internal delay tasks.
        /// </summary>
        [NotNull]
        protected readonly object PrivateActionLock = new object();

        /// <summary>
        /// Synchronization object for server and connection.
        /// </summary>
        [NotNull]
        private readonly object _serverLock = new object();

        /// <summary>
        /// All subscribed objects in my subscriptions.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        protected readonly Dictionary<int, TNetApiObjectSubscriptionArguments> SubscribedObjectsByHandles = new Dictionary<int, TNetApiObjectSubscriptionArguments>();

        /// <summary>
        /// All subscribed objects per OPC Subscription to manage invalidation.
        /// This information is updated both at terminal point of the OPC server, as well as in client cache.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        protected readonly MultipleItemsForOneKeyDictionary<TNetApiOpcSubscription, TNetApiObjectSubscriptionArguments> SubscribedObjectsBySubscription = new MultipleItemsForOneKeyDictionary<TNetApiOpcSubscription, TNetApiObjectSubscriptionArguments>();

        /// <summary>
        /// Last operation technology
        /// </summary>
        protected OpcTechnologies LastTechnology;

        /// <summary>
        /// True if this object has been canceled.
        /// </summary>
        protected volatile bool Canceled;

        /// <summary>
        /// True if this object has been disposed.
        /// </summary>
        protected volatile bool Disposed;

        /// <summary>
        /// The .NET API client.
        /// </summary>
        [NotNull]
        protected readonly INetApiEasyClient NetApiEasyClient;

#pragma warning restore 618

        /// <summary>
        /// OPC server Cache
        /// </summary>
        [NotNull]
        private readonly NetApiOpcServerCache<TNetApiOpcServer> _opcServerCache; // stored reference
#pragma warning restore 618

        /// <summary>
        /// Link to the OPC server, once it has been created.
        /// </summary>
        [CanBeNull]
        private NetApiOpcServerLink<TNetApiOpcServer> _server;

        /// <summary>
        /// Tasks repository
        /// </summary>
        [NotNull]
        private readonly SortedListWithSameKey<TickCountWithPeriod, Action> _tasks = new SortedListWithSameKey<TickCountWithPeriod, Action>();

        /// <summary>
        /// Time repository
        /// </summary>
        [NotNull]
        private readonly ITiming _timing = SystemTiming.Instance;

        /// <summary>
        /// Server descriptor
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ServerDescriptor _serverDescriptor;

        /// <summary>
        /// Subscription canceled handler.
        /// </summary>
        [NotNull]
        private readonly Action<INetApiSubscriptions> _subscriptionCanceled;

        /// <summary>
        /// Subscription Handle Manager
        /// </summary>
        [NotNull]
        private readonly NetApiSubscriptionHandleManager<TNetApiSubscriptions> _subscriptionHandleManager;

        /// <summary>
        /// Timer
        /// </summary>
        [NotNull]
        private readonly Timer _timer;

        /// <summary>
        /// Synchronization object for timer.
        /// </summary>
        [NotNull]
        private readonly object _timerLock = new object();

        /// <summary>
        /// True if DISPOSE method was entered (this prevent from being entered second times).
        /// 0 = is not entered, 1 = is entered.
        /// </summary>

        private int _disposeEntered;

        /// <summary>
        /// Protected virtual implementation for IDisposable
        /// </summary>
        /// <param name="disposing">Disposing call</param>
        protected virtual void Dispose(bool disposing)
        {
            // AvoidMultipleDisposeCalls
            if (Interlocked.Exchange(ref _disposeEntered, 1) != 0)
            {
                // AvoidMultipleDisposeCalls
                return;
            }

            // Disposed may already be true when CancelSubscription's thread-pool teardown finished
            // first.
            if (Disposed)
                return;

            if (disposing)
            {
                if (!Canceled)
                    lock (NetApiSubscriptionLock)
                    {
                        // StartCanceling must only run while NetApiSubscriptionLock is held, hence
                        // the repeated check inside the lock.
                        if (!Canceled)
                            StartCanceling();
                    }

                // CancelingLock serializes this with a teardown already queued to the thread pool
                // by CancelSubscription. Whichever runs second finds Disposed set and does
                // nothing.
                lock (CancelingLock)
                    CancelSubscriptionAndDisposeTask(true);
            }

            Disposed = true;
        }

        /// <summary>
        /// Stop all requests and put this subscriptions to waiting
        /// </summary>
        private void StartCanceling()
        {
            LastEasyItemSubscriptionArgumentsByHandles.Clear();
            lock (_tasks)
            {
                _tasks.Clear();
                // The lock order _tasks then _timerLock is the same as in AddTask and OnTimer. A
                // due time of -1 equals Timeout.Infinite and stops the timer.
                lock (_timerLock)
                    _timer.Change(-1, Timeout.Infinite);
            }

            // Runs always in lock (NetApiSubscriptionLock) section
            Canceled = true;
        }

        #region Seznam objektů

        /// <summary>
        /// Add new objects to subscription
        /// </summary>
        /// <param name="opcItemSubscriptionArgumentsArray">New objects enumeration</param>
        /// <param name="canceled">Set to true when the subscription has already been disposed or canceled.</param>
        public void AddObjects([NotNull] IEnumerable<TNetApiObjectSubscriptionArguments> opcItemSubscriptionArgumentsArray, out bool canceled)
        {
            // canceled stays true for every early return and becomes false only once the lock is
            // held on a live object.
            canceled = true;
            // The unlocked checks are a fast path. Both flags are volatile and are tested again
            // under the lock, because another thread may cancel in between.
            if (Disposed)
                return;
            if (Canceled)
                return;

            lock (NetApiSubscriptionLock)
            {
                if (Disposed)
                    return;
                if (Canceled)
                    return;

                canceled = false;

                List<TNetApiObjectSubscriptionArguments> objectsToAdd = new List<TNetApiObjectSubscriptionArguments>();
                List<TNetApiObjectSubscriptionArguments> objectsToEvent = new List<TNetApiObjectSubscriptionArguments>();
                List<int> handles = new List<int>();
                foreach (TNetApiObjectSubscriptionArguments tuple in opcItemSubscriptionArgumentsArray)
                {
                    // An object that arrives with an exception is never subscribed physically. It
                    // is only reported through EventObjects as a permanent error.
                    if (tuple.Exception == null)
                        objectsToAdd.Add(tuple);
                    else
                    {
                        tuple.SubscriptionState = NetApiItemSubscriptionState.PermanentErrorToEvent;
                        objectsToEvent.Add(tuple);
                    }

                    // Handles and arguments are recorded for failed objects too, so
                    // GetObjectSubscriptionArguments also answers for them. A repeated handle
                    // overwrites the earlier entry through the indexer.
                    handles.Add(tuple.Handle);
                    LastEasyItemSubscriptionArgumentsByHandles[tuple.Handle] = (TEasyObjectSubscriptionArguments)tuple.Arguments.Clone();
                }

#pragma warning disable 618
                // Notify handle manager about new assigned handles; these handles will be passed with callback 
                // from OPC Server or with event raized by timer to know which item or alarm need to be updated.
                _subscriptionHandleManager.AssignHandles(handles.ToArray(), this as TNetApiSubscriptions);

                // Both tasks run later on the timer thread, after this lock is released. They work
                // on the lists captured here, not on the caller's enumeration.
                if (objectsToEvent.Any())
                    AddTask(delegate
                    {
                        EventObjects(objectsToEvent, null, false);
                    }, 0);

                if (objectsToAdd.Any())
                    AddTask(delegate
                    {
                        AddObjects(objectsToAdd);
                    }, 0);
            }
        }

        /// <summary>
        /// Physically adds objects to the subscription. (Abstract method.)
        /// </summary>
        /// <param name="objectsToAdd">Objects to add</param>
        protected abstract void AddObjects([NotNull] [ItemNotNull] IList<TNetApiObjectSubscriptionArguments> objectsToAdd);

        #endregion

        #region AddTask

        /// <summary>
        /// Add new task to repository
        /// </summary>
        /// <param name="task">Add new delegate to list</param>
        /// <param name="delay">Delay in milliseconds before the task is run</param>
        /// <param name="ifSameKeyInsertBefore">If true, the task is inserted before tasks with the same key</param>
        protected void AddTask([NotNull] Action task, int delay, bool ifSameKeyInsertBefore = false)
        {
            if (Canceled)
                return;
            // Everything below runs under _tasks. The timer is only re-armed when the new task has
            // become the first entry, because otherwise it is already due for an earlier task. For
            // example, with one task due in 500 ms, adding a task with delay 0 puts it first and
            // sets the timer to 0.
            lock (_tasks)
            {
                if (Canceled)
                    return;

                // examine actual time
                long tick = _timing.GetTickCount64();
                // Recalculate all tasks coutdown
                for (int i = 0; i < _tasks.Count; i++)
                    _tasks.ElementAt(i).Key.Recalculate(tick);
                // Add new task
                _tasks.Add(new TickCountWithPeriod(tick, delay), task, ifSameKeyInsertBefore);

                // Start timer, or restart it when the new task is due before the one it was set for
                if (ReferenceEquals(_tasks.ElementAt(0).Value, task))
                    lock (_timerLock)
                        _timer.Change(delay, Timeout.Infinite);
            }
        }

        #endregion

        [UsedImplicitly]
        void ObjectInvariant()
        {
        }

        /// <summary>
        /// The timer is one-shot (period Infinite), so each callback drains every task that is
        /// already due. It stops when the first task is not yet due, after re-arming the timer for
        /// it, or when the list is empty. In that case the timer stays stopped until the next
        /// AddTask.
        /// </summary>
        private void OnTimer([CanBeNull] Object state)
        {
            // Each loop is invoked by timer when current task is done

            while (true)
            {
                if (Canceled)
                    return;

                Action task = null;
                lock (_tasks)
                {
                    if (_tasks.Count > 0)
                    {
                        var firstEntry = _tasks.ElementAt(0);

                        long tick = _timing.GetTickCount64();
                        long recalculatedPeriod = firstEntry.Key.GetRecalculatedPeriod(tick);

                        // determine if delayInterval has been reached
                        if (recalculatedPeriod <= 0)
                        {
                            // The task is removed before it runs, so a task that queues itself
                            // again, like the RemoveObjects retry, is never run twice from one
                            // entry.
                            task = firstEntry.Value;
                            // Remove task form repository
                            _tasks.RemoveAt(0);
                        }
                        else // Okamžitě restartovat timer!! 
                            // Aby se nestalo, že když timer skončí, tak než se znovu nastartuje, 
                            // je možné, že se stihnou vložit další právě dokončené tasky, 
                            // které se pak vytuhnou na dlouhou dobu, takže dojde k zaseknutí
                            lock (_timerLock)
                                _timer.Change(recalculatedPeriod, Timeout.Infinite);
                    }
                }

                // The task runs outside the _tasks lock, so AddTask callers on other threads are
                // not blocked while it works.
                if (task != null)
                    task();
                else
                    break;
            }
        }

        #region Object and object arguments management

        /// <summary>
        /// Removes (unsubscribes) objects with given handles.
        /// </summary>
        public void RemoveObjects([NotNull] int[] handles)
        {
            if (Disposed)
                return;
            if (Canceled)
                return;
            lock (NetApiSubscriptionLock)
            {
                if (Disposed)
                    return;
                if (Canceled)
                    return;

                // Handles are unassigned and their arguments forgotten immediately, under the
                // lock. GetObjectSubscriptionArguments therefore returns default at once, even
                // though physical removal happens later on the timer.
                _subscriptionHandleManager.UnassignHandles(handles);
                foreach (int handle in handles)
                    LastEasyItemSubscriptionArgumentsByHandles.Remove(handle);

                // Optimization - skip the private to-task and the task if we already know there are no handles. 
                if (!handles.Any())
                    return;

                AddTask(() => RemoveObjectsL1(handles), 0);
            }
        }

        /// <summary>
        /// Peform the first part of the task for removal objects from subscription
        /// </summary>
        /// <param name="handles">Object handles</param>
        private void RemoveObjectsL1([NotNull] IEnumerable<int> handles)
        {
            if (Canceled)
                return;
            if (Disposed)
                return;

            lock (PrivateActionLock)
            {
                if (Canceled)
                    return;
                if (Disposed)
                    return;

                // fullList is a List, so the RemoveObjects call below binds to the private IList
                // overload, not the public int[] one. An empty list falls through that overload
                // without any server call.
                var fullList = new List<TNetApiObjectSubscriptionArguments>();
                foreach (int handle in handles)
                {
                    TNetApiObjectSubscriptionArguments obj;
                    // A handle missing from SubscribedObjectsByHandles is skipped; nothing is
                    // freed for it here.
                    if (SubscribedObjectsByHandles.TryGetValue(handle, out obj))
                    {
                        SubscribedObjectsByHandles.Remove(handle);
                        // Přidáno invalidate, aby už obj nemohl být přidán znovu do SubscribedObjectsByHandles
                        int invalidatedHandle = obj.InvalidateHandle();
                        _subscriptionHandleManager.FreeHandle(invalidatedHandle);
                        fullList.Add(obj);
                    }
                }

                // Pokud není další prvek ta metoda to vyřeší a skončí bez akutalizace.
                RemoveObjects(fullList);
            }
        }

        /// <summary>
        /// Remove elements and raise event in items with items altering event.
        /// </summary>
        /// <param name="itemsToRemove">Incoming items for remove</param>
        private void RemoveObjects([NotNull] [ItemNotNull] IList<TNetApiObjectSubscriptionArguments> itemsToRemove)
        {
            if (Canceled)
                return;
            if (Disposed)
                return;

            lock (PrivateActionLock)
            {
                if (Canceled)
                    return;
                if (Disposed)
                    return;

                MultipleItemsForOneKeyDictionary<TNetApiOpcSubscription, TNetApiObjectSubscriptionArguments> group =
                    new MultipleItemsForOneKeyDictionary<TNetApiOpcSubscription, TNetApiObjectSubscriptionArguments>();

                // The loop goes backwards so RemoveAt(i) never shifts an item that has not been
                // visited yet.
                for (int i = itemsToRemove.Count - 1; i >= 0; i--)
                {
                    TNetApiObjectSubscriptionArguments obj = itemsToRemove[i];

                    // Item can remove only if it is subscribed 
                    // In some cases, this condition can be TRUE but IServer2.RemoveItem will NOT BE RUN.
                    // This is the case when item already subscribed has BAD access path
                    if (obj.IsSubscribed() && (obj.Subscription != null)) // pokud je subscripce použita by měl být obj subscribed
                    {
                        obj.SubscriptionState = NetApiItemSubscriptionState.WaitForRemove;
                        group.Add(obj.Subscription, obj);
                    }
                    else
                    {
                        // An object that is not physically subscribed needs no server call. It is
                        // dropped here and its handle freed at once.
                        itemsToRemove.RemoveAt(i);
                        int handle = obj.InvalidateHandle();
                        _subscriptionHandleManager.FreeHandle(handle);
                    }
                }

                if (itemsToRemove.Any())
                {
                    // The list is reused. After each RemoveObjectsFromOneSubscription call,
                    // whatever is left in that group's list is added back and counts as still to
                    // remove.
                    itemsToRemove.Clear(); // Změna! reusing
                    NetApiCacheEventArgs<TChangedEventArgs, TChangedEventHandler> cacheEventsArgs = new NetApiCacheEventArgs<TChangedEventArgs, TChangedEventHandler>();
                    foreach (var pair in group)
                    {
                        List<TNetApiObjectSubscriptionArguments> collection = pair.Value;
                        // Note that all Values must be physical, because otherwise they would not be sent for removing.
                        RemoveObjectsFromOneSubscription(pair.Key, collection, true, cacheEventsArgs);
                        itemsToRemove.AddRange(collection);
                    }

                    // Events for all subscriptions are raised once, after every group has been
                    // processed.
                    RaiseMessages(cacheEventsArgs);
                }

                // The retry closure captures this same list instance, which the next run mutates
                // in place. The retry waits TopicRetrialDelay and goes before tasks with the same
                // key.
                if (itemsToRemove.Any())
                    // Objects that remained after the removal are retried in a later timer tick
                    AddTask(() => RemoveObjects(itemsToRemove), NetApiEasyClient.TopicRetrialDelay, true);

                // This runs even when nothing was removed, so empty OPC subscriptions are always
                // collected.
                DestroyUnusedSubscriptions();
            }
        }

        /// <summary>
        /// Removes all objects physically from a given subscription and possibly an OPC server. (Abstract method.)
        /// </summary>
        /// <param name="subscription">Subscription which the object belong to</param>
        /// <param name="objectsToRemove">Enumeration with objects to remove</param>
        /// <param name="freeHandleForSucceeded">If true, handles are also freed for objects removed without error</param>
        /// <param name="cacheEventsArgs">Repository of events for removed object</param>
        /// <remarks>
        /// Abstract plný (včetně validací a případného volání serveru) náprotiv metoody RemoveObjects tohoto
        /// subscriptions nutný k přebytí, definovaný v potomkovi.
        /// </remarks>
        protected abstract void RemoveObjectsFromOneSubscription(
            [NotNull] TNetApiOpcSubscription subscription,
            [NotNull] [ItemNotNull] IList<TNetApiObjectSubscriptionArguments> objectsToRemove,
            bool freeHandleForSucceeded,
            [NotNull] NetApiCacheEventArgs<TChangedEventArgs, TChangedEventHandler> cacheEventsArgs);

        #endregion Object and object arguments management

        #region Get properties

        /// <summary>
        /// Gets coppy of original easy object arguments with given handle.
        /// </summary>
        /// <param name="handle">Handle, unique id number of observed object in subscription set.</param>
        /// <returns>Easy object arguments</returns>
        [CanBeNull]
        public TEasyObjectSubscriptionArguments GetObjectSubscriptionArguments(int handle)
        {
            if (Disposed)
                return default(TEasyObjectSubscriptionArguments);
            if (Canceled)
                return default(TEasyObjectSubscriptionArguments);

            lock (NetApiSubscriptionLock)
            {
                if (Disposed)
                    return default(TEasyObjectSubscriptionArguments);
                if (Canceled)
                    return default(TEasyObjectSubscriptionArguments);

                TEasyObjectSubscriptionArguments original;
                if (!LastEasyItemSubscriptionArgumentsByHandles.TryGetValue(handle, out original))
                    return default(TEasyObjectSubscriptionArguments);

                // Activator needs TEasyObjectSubscriptionArguments to have a public constructor
                // taking one instance of that type; if it doesn't, this throws
                // MissingMethodException. Each call returns a new instance rather than the stored
                // one, so callers cannot alter the stored arguments.
                return (TEasyObjectSubscriptionArguments)Activator.CreateInstance(typeof(TEasyObjectSubscriptionArguments), original);
            }
        }

        #endregion Get properties

        public void RaiseMessages(
            [NotNull] NetApiCacheEventArgs<TChangedEventArgs, TChangedEventHandler> cacheEventArgs)
        {
            // This cast holds because the constructor only accepts a client of the handler
            // interface type.
            cacheEventArgs.RaiseMessages(((INetApiEasyClientWithHandler<TChangedEventArgs, TChangedEventHandler>)NetApiEasyClient).RaiseMessage);
        }

        #region Server status changing

        /// <summary>
        /// Occures when server status is changed
        /// </summary>
        /// <param name="sender">Owner of event</param>
        /// <param name="e">Event arguments</param>
        protected abstract void OnServerStatusChanged([NotNull] object sender, [NotNull] NetApiOpcServerStatusEventArgs e);

        #endregion Server status changing

        /// <summary>
        /// Cancels this subscription and disposes it asynchronously.
        /// </summary>
        public void CancelSubscription()
        {
            if (Canceled || Disposed)
                return;

            lock (NetApiSubscriptionLock)
            {
                if (Canceled || Disposed)
                    return;

                StartCanceling();
                // StartCanceling runs first under the lock so no task or timer tick starts
                // afterwards. The heavy teardown then goes to the thread pool so the caller does
                // not wait for it. The state argument is ignored.
                ThreadPool.QueueUserWorkItem(CancelSubscriptionAndDisposeTask, true);
            }
        }

        /// <summary>
        /// If there are no longer any objects in this Subscription, cancel it
        /// </summary>
        public void TryCancelSubscription()
        {
            if (Disposed)
                return;
            if (Canceled)
                return;

            lock (NetApiSubscriptionLock)
            {
                if (Disposed)
                    return;
                if (Canceled)
                    return;

                // Cancellation only proceeds when RemoveObjects has forgotten every handle this
                // object was given.
                if (LastEasyItemSubscriptionArgumentsByHandles.Count > 0)
                    return;

                StartCanceling();
            }
            // Teardown runs synchronously on this thread, outside NetApiSubscriptionLock.
            CancelSubscriptionAndDisposeTask(true);
        }

        /// <summary>
        /// Thread pool callback that tries to cancel this subscription.
        /// </summary>
        /// <param name="state">Not used</param>
        private void TryCancelSubscriptionTask([CanBeNull] object state)
        {
            if (Canceled)
                return;
            if (Disposed)
                return;

            TryCancelSubscription();
        }

        protected void DestroyUnusedSubscriptions()
        {
            // Destroy unused Subscriptions
            List<TNetApiOpcSubscription> unusedSubscriptionList = new List<TNetApiOpcSubscription>();
            // Keys are collected under the lock and destroyed after it is released, so
            // DestroySubscription never runs with SubscribedObjectsBySubscription held.
            lock (SubscribedObjectsBySubscription)
            {
                foreach (KeyValuePair<TNetApiOpcSubscription, List<TNetApiObjectSubscriptionArguments>> pair in SubscribedObjectsBySubscription)
                    if (pair.Value.Count == 0)
                        // No objects subscribed through this subscription; can be removed
                        unusedSubscriptionList.Add(pair.Key);
            }

            // Canceled is passed through so the destroy knows whether the whole object is going
            // away. When no objects remain, a thread-pool TryCancelSubscriptionTask follows. That
            // task still cancels only if no handles are left.
            foreach (TNetApiOpcSubscription subscription in unusedSubscriptionList)
                DestroySubscription(subscription, Canceled);

            // Invoke only when last object are removed and no used subscriptions
            // Occurs during changing of queuesize - last object in list is physically removed but in cache not (call RemoveObjects - 1)
            // After this path, AddObjects will add this object again (_subscriptionCanceled method as connection between ClientEntriesSubscriptions not call AddObjects).
            // This will fix it.
            if (SubscribedObjectsByHandles.Count <= 0)
                // Do it asynchronously
                ThreadPool.QueueUserWorkItem(TryCancelSubscriptionTask, null);
        }

        /// <summary>
        /// Frees the handle. Convenience method.
        /// </summary>
        /// <param name="handle">Handle to free</param>
        protected void FreeHandle(int handle)
        {
            _subscriptionHandleManager.FreeHandle(handle);
        }

        /// <summary>
        /// Opens an OPC server, or uses an already open one.
        /// </summary>
        [NotNull]
        protected NetApiOpcServerLink<TNetApiOpcServer> GetServer([CanBeNull] out Exception exception)
        {
            lock (_serverLock)
            {
                // The link is created once and then reused. Connect is still called on every call,
                // and its failure comes back through exception.
                if (_server == null)
                    _server = _opcServerCache.CreateOpcServerLink(_serverDescriptor, NetApiEasyClient, OnServerStatusChanged);

                // LastTechnology is refreshed on every GetServer call.
                LastTechnology = _server.Server.Technology;
                _server.Server.Connect(out exception);
                return _server;
            }
        }

        /// <summary>
        /// Function empties connection between OPC terminal point and server handle :-/
        /// There are remained values, so if item is compared with original value server not send notification.
        /// Main usage is as callback for _OPC Alarms and Events_ when there is connection error between OPC event source and us (client)
        /// </summary>
        protected void InvalidateSubscriptions()
        {
            if (Canceled)
                return;
            if (Disposed)
                return;

            lock (PrivateActionLock)
            {
                if (Canceled)
                    return;
                if (Disposed)
                    return;

                // Lock order is PrivateActionLock, then _tasks, then
                // SubscribedObjectsBySubscription, the same as in RestoreSubscriptions.
                lock (_tasks)
                    lock (SubscribedObjectsBySubscription)
                        foreach (TNetApiOpcSubscription subscription in SubscribedObjectsBySubscription.Keys)
                            subscription.InvalidateSubscription();
            }
        }

        /// <summary>
        /// Remove given object and its handle from this subscriptions
        /// </summary>
        /// <param name="obj">Tuple - including object descriptor arguments of subscribed object and status (specially for item value and errors)</param>
        protected void RemoveObjectAndFreeHandles([NotNull] TNetApiObjectSubscriptionArguments obj)
        {
            // This method removes virtual object and frees handle - it corresponds to RemoveObjects, which makes the same for physical object

            if (obj.Handle != 0)
                SubscribedObjectsByHandles.Remove(obj.Handle);

            if (obj.Subscription != null)
                lock (SubscribedObjectsBySubscription)
                    SubscribedObjectsBySubscription.Remove(obj.Subscription, obj);

            int handle = obj.InvalidateHandle();
            _subscriptionHandleManager.FreeHandle(handle);
        }

        /// <summary>
        /// Remove from subscription and free handles for given items
        /// </summary>
        /// <param name="objects">Items to remove and free from subscription</param>
        protected void RemoveObjectsAndFreeHandles([NotNull] IEnumerable<TNetApiObjectSubscriptionArguments> objects)
        {
            foreach (TNetApiObjectSubscriptionArguments obj in objects)
                RemoveObjectAndFreeHandles(obj);
        }

        #region RestoreSubscription

        /// <summary>
        /// Queues all subscribed objects that are waiting or active for being added again; removes the others.
        /// </summary>
        protected void RestoreSubscriptions()
        {
            if (Canceled)
                return;
            if (Disposed)
                return;

            lock (PrivateActionLock)
            {
                if (Canceled)
                    return;
                if (Disposed)
                    return;

                lock (_tasks)
                {
                    var waitingItems = new List<TNetApiObjectSubscriptionArguments>();
                    var itemsToRemove = new List<TNetApiObjectSubscriptionArguments>();
                    foreach (TNetApiObjectSubscriptionArguments item in SubscribedObjectsByHandles.Values)
                    {
                        // Invalid or permanently failed objects are left as they are in
                        // SubscribedObjectsByHandles.
                        if (!item.IsInvalidOrPermanentError())
                        {
                            if (item.IsWaitingToAddOrActive())
                            {
                                item.PreparedToAdd();
                                waitingItems.Add(item);
                            }
                            else
                                itemsToRemove.Add(item);
                        }
                    }

                    // The mapping is cleared before the re-add task is queued, so AddObjects
                    // starts with no subscription entries.
                    lock (SubscribedObjectsBySubscription)
                        SubscribedObjectsBySubscription.Clear(); // Remove Mapping to Subscription
                    if (itemsToRemove.Any())
                        RemoveObjectsAndFreeHandles(itemsToRemove);
                    // Inserted before tasks with the same key so the re-add comes ahead of them.
                    if (waitingItems.Any())
                        AddTask(() => AddObjects(waitingItems), 0, true); // Add all waiting items called after remove tasks
                }
            }
        }

        #endregion RestoreSubscription

        #region CancelSubscription

        /// <summary>
        /// Destroys all subscriptions, frees remaining handles, notifies about the cancellation and releases the server.
        /// </summary>
        /// <param name="dummy">Not used</param>
        private void CancelSubscriptionAndDisposeTask([CanBeNull] object dummy)
        {
            if (Disposed)
                return;
            lock (CancelingLock)
            {
                if (Disposed)
                    return;
                // The empty lock waits for any private action still inside PrivateActionLock to
                // leave before teardown starts. Actions that start later see Canceled, which
                // StartCanceling set earlier, and return.
                lock (PrivateActionLock)
                    {}

                // Destroy all subscriptions
                Destroy();

                // Free remaining handles
                foreach (KeyValuePair<int, TNetApiObjectSubscriptionArguments> pair in SubscribedObjectsByHandles)
                {
                    int handle = pair.Value.InvalidateHandle();
                    _subscriptionHandleManager.FreeHandle(handle);
                }
                SubscribedObjectsByHandles.Clear();

                // The canceled callback runs after all handles are freed, and before the timer and
                // the server link are released.
                _subscriptionCanceled(this);

                _timer.Dispose();

                lock (_serverLock)
                    if (_server != null)
                    {
                        _server.Dispose(); 
                        _server = null;
                    }

                // Disposed is set last, so a second caller waiting on CancelingLock sees it and
                // returns without repeating the teardown.
                Disposed = true;
            }
        }

        /// <summary>
        /// Destroy all subscriptions in this subscriptions
        /// </summary>
        /// <returns>True if all subscriptions have been destroyed successfully.</returns>
        private bool Destroy()
        {
            bool result = true;
            TNetApiOpcSubscription[] subscriptionsToRemove;
            // The keys are copied to an array first, so DestroySubscription may change the
            // dictionary while this loop runs.
            lock (SubscribedObjectsBySubscription)
                subscriptionsToRemove = SubscribedObjectsBySubscription.Keys.ToArray();

            foreach (TNetApiOpcSubscription subscription in subscriptionsToRemove)
            {
                // A failure does not stop the loop; every subscription is attempted and the result
                // reports whether all succeeded.
                bool success = DestroySubscription(subscription, true);
                if (!success)
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// Physically destroy one item and all its referrencies to this subscriptions
        /// </summary>
        /// <param name="subscription">Subscription to destroy</param>
        /// <param name="canceling">True when the whole subscriptions object is being canceled</param>
        /// <returns>True if the subscription has been destroyed successfully.</returns>
        protected abstract bool DestroySubscription([NotNull] TNetApiOpcSubscription subscription, bool canceling);

        #endregion CancelSubscription

        #region Object event handling

        /// <summary>
        /// Method reflects subscription and its objects state and event.
        /// Mark them ad update values callback and event.
        /// </summary>
        /// <param name="objectsToEvent">Collection of objects for update</param>
        /// <param name="commonException">If is set the extended exception is sent to client for  current quality</param>
        /// <param name="canceling">True when the subscriptions object is being canceled</param>
        protected abstract void EventObjects(
#pragma warning restore 618
            [NotNull] [ItemNotNull] IList<TNetApiObjectSubscriptionArguments> objectsToEvent,
            [CanBeNull] Exception commonException, bool canceling);

        #endregion Object event handling

        #region Other members

        /// <summary>
        /// Run IDisposable implementation
        /// </summary>
        public void Dispose()
        {
            // Canceled is set first so new public calls and AddTask return early. The empty lock
            // then waits for any public method still holding NetApiSubscriptionLock to leave.
            Canceled = true;
            lock (NetApiSubscriptionLock)
            {
            }
            
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Each instance gets a fresh Guid at construction, so in practice equality and hashing
            // follow object identity.
            return SubscriptionId.GetHashCode();
        }

        [MustUseReturnValue]
        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            NetApiSubscriptions
            <TNetApiSubscriptions, TNetApiOpcServer, TEasyObjectSubscriptionArguments, TNetApiObjectSubscriptionArguments, TNetApiOpcSubscription, TChangedEventArgs, TChangedEventHandler>
                subscription =
                obj as NetApiSubscriptions
                <TNetApiSubscriptions, TNetApiOpcServer, TEasyObjectSubscriptionArguments, TNetApiObjectSubscriptionArguments, TNetApiOpcSubscription, TChangedEventArgs, TChangedEventHandler>;
            return subscription != null && subscription.SubscriptionId == SubscriptionId;
        }

        #endregion Other members
    }
}
