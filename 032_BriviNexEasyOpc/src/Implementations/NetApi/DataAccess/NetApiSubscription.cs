/*
 * Represents one subscription with its own newly generated GUID, grouped under a subscription set
 * GUID that the caller supplies. It keeps the server descriptor, client, handle manager, server
 * cache and cancel callback it was built with. RemoveItems and ModifyItems wrap their work as
 * actions and pass them to AddTask with zero delay, alongside a sorted _tasks list and a timer
 * that starts stopped. Cancellation and disposal share StartCanceling, which sets _canceled,
 * clears _tasks and stops the timer. CancelSubscription then queues CancelSubscriptionTask on the
 * thread pool, while Dispose calls it inline and then releases the timer and the server link.
 * Locks are nested in the order this, _tasks, _timerLock, and this, _serverLock.
 */
namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Security;
    using System.Threading;

    using Opc;
    using Opc.Da;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.OperationModel;

    using BriviNex.EasyOpc.DataAccess;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using BriviNex.EasyOpc.Implementations.NetApi.DataAccess.ServerCaching;

    #endregion // Using Directives

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SecuritySafeCritical]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal partial class NetApiSubscription : IDisposable
    {
        #region Instance Constructor

        /// <summary>
        /// Every reference argument is checked before any field is assigned, so a null argument
        /// throws before state is set. SubscriptionId is a fresh GUID, so two instances built with
        /// the same arguments still do not compare equal.
        /// </summary>
        public NetApiSubscription(Guid subscriptionSetId, [NotNull] ServerDescriptor serverDescriptor, [NotNull] NetApiEasyDAClient netApiEasyDAClient,
            [NotNull] NetApiSubscriptionHandleManager subscriptionHandleManager, [NotNull] NetApiOpcServerCache opcServerCache, [NotNull] Action<NetApiSubscription> subscriptionCanceled)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            ContractUtils.RequiresNotNull(netApiEasyDAClient, nameof(netApiEasyDAClient));
            ContractUtils.RequiresNotNull(subscriptionHandleManager, nameof(subscriptionHandleManager));
            ContractUtils.RequiresNotNull(opcServerCache, nameof(opcServerCache));
            ContractUtils.RequiresNotNull(subscriptionCanceled, nameof(subscriptionCanceled));
            SubscriptionId = Guid.NewGuid();
            SubscriptionSetId = subscriptionSetId;
            _serverDescriptor = serverDescriptor;
            _netApiEasyDAClient = netApiEasyDAClient;
            _subscriptionHandleManager = subscriptionHandleManager;
            _opcServerCache = opcServerCache;
            _subscriptionCanceled = subscriptionCanceled;
            // The callback does nothing, and both due time and period are Timeout.Infinite, so the
            // timer is created stopped and runs only once Change arms it.
            _timer = new Timer(state => { }, null, Timeout.Infinite, Timeout.Infinite);
        }

        #endregion // Instance Constructor

        #region Public Properties

        /// <summary>
        /// The result is non-null because the backing field is readonly and the constructor rejects
        /// null; EnsuresNotNullResult states this as a contract.
        /// </summary>
        [NotNull]
        public ServerDescriptor ServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return _serverDescriptor;
            }
        }

        /// <summary>
        /// Assigned once in the constructor; Equals and GetHashCode rely on it alone.
        /// </summary>
        public Guid SubscriptionId { get; private set; }
        /// <summary>
        /// Supplied by the caller, so many subscriptions can share the same value; it plays no part
        /// in equality.
        /// </summary>
        public Guid SubscriptionSetId { get; private set; }

        #endregion // Public Properties

        #region Public Events

        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field, so
        /// attached handlers are not serialized with the object.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        #endregion // Public Events

        #region Public Methods

        /// <summary>
        /// Equality is by SubscriptionId only. A null or an object of another type becomes null
        /// through the as-cast and yields false. Equal objects get equal hash codes because both
        /// methods use the same GUID.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as NetApiSubscription;
            return other != null && other.SubscriptionId == SubscriptionId;
        }

        public override int GetHashCode()
        {
            return SubscriptionId.GetHashCode();
        }

        #endregion // Public Methods

        #region IDisposable Members

        public void Dispose() // Dispose pattern
        {
            // Set before waiting for the lock, so other threads reading this volatile flag see the
            // cancel even while this thread is blocked on the lock.
            _canceled = true;
            // Shares the lock with CancelSubscription, so the two never run StartCanceling at the
            // same time, and CancelSubscription's second check of _disposed sees a completed
            // dispose.
            lock(this)
            {
                Dispose(true);
            }
            GC.SuppressFinalize(this);
        }

        #endregion // IDisposable Members

        #region Public Methods

        public void AddItems([NotNull] IEnumerable<NetApiDaItemSubscriptionArguments> opcItemSubscriptionArgumentsArray)
        {
            ContractUtils.RequiresNotNull(opcItemSubscriptionArgumentsArray, nameof(opcItemSubscriptionArgumentsArray));
        }

        public void CancelSubscription()
        {
            // An unlocked read of the volatile flag gives a quick exit. The check is repeated
            // under the lock because Dispose may finish between the two reads.
            if(_disposed)
                return;
            lock(this)
            {
                if(_disposed)
                    return;
                _canceled = true;
                // Returns without waiting for the cancel to finish, because StartCancelTask hands
                // CancelSubscriptionTask to the thread pool.
                StartCancelTask();
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RemoveItems")]
        public void RemoveItems([NotNull] int[] handles)
        {
            ContractUtils.RequiresNotNull(handles, nameof(handles));
            // The lambda captures the caller's array reference, not a copy, so changes made to the
            // array before the action runs are seen by it.
            AddTask(() => RemoveItemsL1(handles), 0);
        }

        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ModifyItems")]
        public void ModifyItems([NotNull] DAHandleGroupArguments[] argumentsArray)
        {
            ContractUtils.RequiresNotNull(argumentsArray, nameof(argumentsArray));
            // Deferred the same way as RemoveItems; ModifyItems0 receives the array typed as an
            // IEnumerable.
            AddTask(() => ModifyItems0(argumentsArray), 0);
        }

        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ModifyItems")]
        private void ModifyItems0([NotNull] IEnumerable<DAHandleGroupArguments> argumentsArray)
        {
            ContractUtils.RequiresNotNull(argumentsArray, nameof(argumentsArray));
        }

        #endregion // Public Methods

        #region Protected Methods

        protected virtual void Dispose(bool disposing) // Dispose pattern
        {
            // Exchange writes 1 and returns the previous value, so only the first caller gets past
            // this line. A later or concurrent caller returns at once, even if the first is still
            // disposing.
            if(Interlocked.Exchange(ref _disposeEntered, 1) != 0)
                return;
            if(_disposed)
                return;
            if (disposing)
            {
                // Pending tasks are cleared and the timer stopped first, then the cancel task runs
                // inline with a null state. Only after that are the timer disposed and the server
                // link released.
                StartCanceling();
                CancelSubscriptionTask(null);
                _timer.Dispose();
                // _server is read and cleared under _serverLock. A path that later takes the lock
                // finds null and does not dispose the link again.
                lock(_serverLock)
                {
                    if(_server != null)
                    {
                        _server.Dispose();
                        _server = null;
                    }
                }
            }
            // Set even when disposing is false; CancelSubscription reads it to skip work on a
            // disposed object.
            _disposed = true;
        }

        #endregion // Protected Methods

        #region Private Methods

        /// <summary>
        /// Takes an action, a delay and a flag for ordering among entries with the same key. Of
        /// these, only the action must be non-null.
        /// </summary>
        private void AddTask([NotNull] Action task, int delay, bool ifSameKeyInsertBefore = false)
        {
            ContractUtils.RequiresNotNull(task, nameof(task));
        }

        /// <summary>
        /// Always takes _tasks before _timerLock; keeping one nesting order prevents two callers
        /// from deadlocking on these locks.
        /// </summary>
        private void StartCanceling()
        {
            _canceled = true;
            lock(_tasks)
            {
                _tasks.Clear();
                lock(_timerLock)
                {
                    // ReSharper disable once AssignNullToNotNullAttribute
                    _timer.Change(-1, -1);
                }
            }
        }

        private void StartCancelTask()
        {
            StartCanceling();
            // CancelSubscriptionTask receives true as its state here, whereas Dispose passes null
            // and calls it on its own thread.
            ThreadPool.QueueUserWorkItem(CancelSubscriptionTask, true);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private bool DestroySubscription([NotNull] NetApiOpcDaSubscription subscription)
        {
            ContractUtils.RequiresNotNull(subscription, nameof(subscription));
            return false;
        }

        private void AddItems([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd)
        {
            ContractUtils.RequiresNotNull(itemsToAdd, nameof(itemsToAdd));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void AddItemsToNewSubscription([NotNull] NetApiSubscriptionGlobalParameters subscriptionParameters, [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToAdd, [NotNull] NetApiCacheEventArgs cacheEventsArgs) 
        {
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            ContractUtils.RequiresNotNull(itemsToAdd, nameof(itemsToAdd));
            ContractUtils.RequiresNotNull(cacheEventsArgs, nameof(cacheEventsArgs));
        }

        private void RemoveItemsL1([NotNull] IEnumerable<int> handles)
        {
            ContractUtils.RequiresNotNull(handles, nameof(handles));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RemoveItems([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToRemove)
        {
            ContractUtils.RequiresNotNull(itemsToRemove, nameof(itemsToRemove));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RemoveItemsFromOneSubscription([NotNull] NetApiOpcDaSubscription subscription, [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToRemove, bool freeHandleForSucceded, [NotNull] NetApiCacheEventArgs cacheEventsArgs) 
        {
            ContractUtils.RequiresNotNull(subscription, nameof(subscription));
            ContractUtils.RequiresNotNull(itemsToRemove, nameof(itemsToRemove));
            ContractUtils.RequiresNotNull(cacheEventsArgs, nameof(cacheEventsArgs));
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ModifyItems([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToModify) 
        {
            ContractUtils.RequiresNotNull(itemsToModify, nameof(itemsToModify));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void ModifyItemsForOneSubscription([NotNull] NetApiOpcDaSubscription subscription, [NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToModify, [NotNull] NetApiCacheEventArgs cacheEventsArgs) 
        {
            ContractUtils.RequiresNotNull(subscription, nameof(subscription));
            ContractUtils.RequiresNotNull(itemsToModify, nameof(itemsToModify));
            ContractUtils.RequiresNotNull(cacheEventsArgs, nameof(cacheEventsArgs));
        }

        private bool ModifyItemsForOneSubscription([NotNull] NetApiOpcDaSubscription subscription, [NotNull] NetApiSubscriptionGlobalParameters parameters, [NotNull] NetApiCacheEventArgs cacheEventsArgs) 
        {
            ContractUtils.RequiresNotNull(subscription, nameof(subscription));
            ContractUtils.RequiresNotNull(parameters, nameof(parameters));
            ContractUtils.RequiresNotNull(cacheEventsArgs, nameof(cacheEventsArgs));
            return false;
        }

        /// <summary>
        /// The boolean and state arguments form three parallel groups, one each for succeeded,
        /// unsucceeded and unknown outcomes. Only itemsToWork must be non-null; results, exception,
        /// subscription and cacheEventArgs may be null. TResult must be both an ItemIdentifier and
        /// an IResult.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void ParseResult<TResult>([CanBeNull] IEnumerable<TResult> results, [CanBeNull] Exception exception, [NotNull] ICollection<NetApiDaItemSubscriptionArguments> itemsToWork,
            bool succededRemove, bool unsuccededRemove, bool unknownRemove, NetApiItemSubscriptionState succededState, NetApiItemSubscriptionState unsuccededState, NetApiItemSubscriptionState unknownState,
            bool succededSetSubscription, [CanBeNull] NetApiOpcDaSubscription subscription, bool unsuccededRaiseMessage, bool saveItem, [CanBeNull] NetApiCacheEventArgs cacheEventArgs) where TResult : ItemIdentifier, IResult
        {
            ContractUtils.RequiresNotNull(itemsToWork, nameof(itemsToWork));
        }

        private void RemoveItemsAndFreeHandles([NotNull] IEnumerable<NetApiDaItemSubscriptionArguments> items)
        {
            ContractUtils.RequiresNotNull(items, nameof(items));
        }

        private void RemoveItemAndFreeHandles([NotNull] NetApiDaItemSubscriptionArguments item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
        }

        [NotNull]
        private NetApiOpcDaServerLink GetServer([CanBeNull] out Exception exception)
        {
            ContractUtils.EnsuresNotNullResult<NetApiOpcDaServerLink>();
            exception = null;
            return default(NetApiOpcDaServerLink);
        }

        private void EventItems([NotNull] IList<NetApiDaItemSubscriptionArguments> itemsToEvent, [CanBeNull] Exception commonException)
        {
            ContractUtils.RequiresNotNull(itemsToEvent, nameof(itemsToEvent));
        }

        /// <summary>
        /// The RaiseMessage overloads differ by what describes the outcome: an exception with an
        /// item-not-returned flag, a required exception, an OperationResult with an
        /// only-if-not-succeeded flag, an ItemValueResult, or ready-made event args. cacheEventArgs
        /// may be null in each.
        /// </summary>
        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [CanBeNull] Exception exception, bool itemNotReturned, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            ContractUtils.RequiresNotNull(opcItem, nameof(opcItem));
        }

        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] Exception exception, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            ContractUtils.RequiresNotNull(opcItem, nameof(opcItem));
            ContractUtils.RequiresNotNull(exception, nameof(exception));
        }

        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] OperationResult operationResult, bool onlyIfIsNotSucceded, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            ContractUtils.RequiresNotNull(opcItem, nameof(opcItem));
            ContractUtils.RequiresNotNull(operationResult, nameof(operationResult));
        }

        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] ItemValueResult itemValueResult, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            ContractUtils.RequiresNotNull(opcItem, nameof(opcItem));
            ContractUtils.RequiresNotNull(itemValueResult, nameof(itemValueResult));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void RaiseMessage([NotNull] NetApiDaItemSubscriptionArguments opcItem, [NotNull] EasyDAItemChangedEventArgs e, [CanBeNull] NetApiCacheEventArgs cacheEventArgs)
        {
            ContractUtils.RequiresNotNull(opcItem, nameof(opcItem));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Public, unlike the RaiseMessage overloads, and here cacheEventArgs is required.
        /// </summary>
        public void RaiseMessages([NotNull] NetApiCacheEventArgs cacheEventArgs)
        {
            ContractUtils.RequiresNotNull(cacheEventArgs, nameof(cacheEventArgs));
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void OnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(easyDAItemChangedEventArgs, nameof(easyDAItemChangedEventArgs));
        }

        private void OnServerStatusChanged([NotNull] object sender, [NotNull] NetApiOpcDaServerStatusEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Code Contracts invariant listing every field that must stay non-null. _server is absent
        /// because Dispose sets it to null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_serverDescriptor != null);
            Contract.Invariant(_timer != null);
            Contract.Invariant(_timerLock != null);
            Contract.Invariant(_subscribedItemsByHandles != null);
            Contract.Invariant(_subscribedItemsBySubscription != null);
            Contract.Invariant(_privateActionLock != null);
            Contract.Invariant(_subscriptionLock != null);
            Contract.Invariant(_subscriptionHandleManager != null);
            Contract.Invariant(_opcServerCache != null);
            Contract.Invariant(_serverLock != null);
            Contract.Invariant(_tasks != null);
            Contract.Invariant(_subscriptionCanceled != null);
            Contract.Invariant(_netApiEasyDAClient != null);
        }
        #endregion // Private Methods

        #region Private Fields

        /// <summary>
        /// Guarded by _serverLock and set to null once disposed.
        /// </summary>
        [CanBeNull]
        private NetApiOpcDaServerLink _server;

        private OpcTechnologies _lastTechnology;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ServerDescriptor _serverDescriptor;

        [NotNull]
        private readonly NetApiEasyDAClient _netApiEasyDAClient;

        [NotNull]
        private readonly NetApiOpcServerCache _opcServerCache;

        /// <summary>
        /// Volatile so threads that do not hold a lock still see the cancel. It is set by Dispose,
        /// CancelSubscription and StartCanceling.
        /// </summary>
        private volatile bool _canceled;
        /// <summary>
        /// 0 until Dispose(bool) first runs, then 1; changed only through Interlocked.Exchange.
        /// </summary>
        private int _disposeEntered;
        /// <summary>
        /// Set last in Dispose(bool), after all release steps.
        /// </summary>
        private volatile bool _disposed;

        [NotNull]
        private readonly Timer _timer;

        [NotNull]
        private readonly NetApiSubscriptionHandleManager _subscriptionHandleManager;

        [NotNull]
        private readonly Action<NetApiSubscription> _subscriptionCanceled;

        [NotNull]
        private readonly object _serverLock = new object();

        [NotNull]
        private readonly object _privateActionLock = new object();

        /// <summary>
        /// Groups item arguments by the OPC subscription that holds them, with several items under
        /// one key; _subscriptionLock exists alongside it.
        /// </summary>
        [NotNull]
        private readonly MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments> _subscribedItemsBySubscription
            = new MultipleItemsForOneKeyDictionary<NetApiOpcDaSubscription, NetApiDaItemSubscriptionArguments>();

        [NotNull]
        private readonly object _subscriptionLock = new object();

        /// <summary>
        /// Maps each integer item handle to its subscription arguments; one entry per handle.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, NetApiDaItemSubscriptionArguments> _subscribedItemsByHandles = new Dictionary<int, NetApiDaItemSubscriptionArguments>();
        
        /// <summary>
        /// Pending actions ordered by TickCountWithPeriod, allowing duplicate keys. Each access
        /// shown is made under a lock on the list itself.
        /// </summary>
        [NotNull]
        private readonly SortedListWithSameKey<TickCountWithPeriod, Action> _tasks = new SortedListWithSameKey<TickCountWithPeriod, Action>();
        
        /// <summary>
        /// Taken inside the _tasks lock around _timer.Change.
        /// </summary>
        [NotNull]
        private readonly object _timerLock = new object();
        #endregion // Private Fields
    }
}
