/*
 * Wraps an inner OPC Data Access client so that a failed inner procedure call does not lose the
 * caller's state. Reads, writes and browses run under a base lock after any changed settings are
 * pushed, and a ProcedureCallException becomes either per-item error results or an OpcException.
 * Subscription changes that fail are kept as queued deltas (unsubscribe, change, subscribe), keyed
 * by the handles that _itemDictionary keeps for the caller. Each pull replays those deltas before
 * it pulls. TargetStateLost resets the record of pushed settings and requeues every known
 * subscription, so the next calls rebuild the inner state, and failing pulls are retried until the
 * call timeout with a spin delay after each failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    /// <exclude/>
    [DesignableAttribute(false)]
    [InheritTestersAttribute(false)]
    internal class ResilientEasyDAClient : HandleMappingEasyDAClient, IEasyDAClientResiliency, IEasyDAClientSettings
    {
        #region Public constants

        /// <summary>
        /// Default delay used when a pull request ends with an error.
        /// </summary>
        public const int DefaultPullErrorSpinDelay = 5000;

        #endregion

        #region Private fields

        /// <summary>
        /// Last instance parameters pushed to the inner client's settings service. SetBaseSettings
        /// compares InstanceParameters against it so that only changed values are pushed.
        /// ResetClientSettings sets it during construction, before any call can read it.
        /// </summary>
        [NotNull]
        private EasyDAInstanceParameters _clientInstanceParameters;

        /// <summary>
        /// Last Isolated flag pushed to the inner settings, tracked the same way as
        /// _clientInstanceParameters.
        /// </summary>
        private bool _clientIsolated;

        /// <summary>
        /// Last isolated parameters pushed to the inner settings, tracked the same way as
        /// _clientInstanceParameters.
        /// </summary>
        [NotNull]
        private EasyDAAdaptableParameters _clientIsolatedParameters;

        private int _clientPullItemChangedQueueCapacity;

        /// <summary>
        /// Group parameter changes that failed on the inner client, keyed by handle. A later failed
        /// change for the same handle replaces the earlier one. BaseApplyItemSubscriptionDelta
        /// applies them on the next pull.
        /// </summary>
        [ElementsNotNull] [NotNull] private readonly Dictionary<int, DAGroupParameters> _deltaItemsToChange = new Dictionary<int, DAGroupParameters>();
        /// <summary>
        /// Subscriptions not yet made on the inner client, keyed by the handle already returned to
        /// the caller. A failed subscribe call fills it, and so does ResetItemSubscriptions; it is
        /// emptied once the pull delta applies it.
        /// </summary>
        [ElementsNotNull] [NotNull] private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _deltaItemsToSubscribe = new Dictionary<int, EasyDAItemSubscriptionArguments>();
        /// <summary>
        /// Handles whose unsubscribe on the inner client failed, waiting to be unsubscribed on the
        /// next pull.
        /// </summary>
        [NotNull] private readonly List<int> _deltaItemsToUnsubscribe = new List<int>();
        /// <summary>
        /// Settings wanted by the caller. SetBaseSettings pushes them to the inner client before
        /// each base call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private EasyDAInstanceParameters _instanceParameters = EasyDAInstanceParameters.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private EasyDAAdaptableParameters _isolatedParameters = EasyDAAdaptableParameters.Default;

        /// <summary>
        /// Every subscription the caller holds, by the handle given to the caller, whether or not
        /// it exists on the inner client yet. It decides handle validity and is the source that
        /// ResetItemSubscriptions requeues from.
        /// </summary>
        [ElementsNotNull] [NotNull] private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _itemDictionary = new Dictionary<int, EasyDAItemSubscriptionArguments>();

        /// <summary>
        /// Failure of the most recent pull attempt, or null after a success. It is read and written
        /// only under _serializePullErrorSpin and is shared by all callers, so one caller's failure
        /// also delays another caller's next pull.
        /// </summary>
        [CanBeNull] private Exception _lastPullException;
        /// <summary>
        /// Tick at which _lastPullException was caught; zero after a success.
        /// </summary>
        private long _lastPullExceptionTick;

        /// <summary>
        /// Guards every call into the base class together with the settings push that precedes it.
        /// </summary>
        [NotNull] private readonly object _serializeBase = new object();
        /// <summary>
        /// Guards _itemDictionary and the three delta collections. Where both locks are needed,
        /// this one is taken first and _serializeBase second, as in InternalPull and in the
        /// subscription methods that call Submit.
        /// </summary>
        [NotNull] private readonly object _serializeItemSubscriptions = new object();
        /// <summary>
        /// Serializes pull attempts together with their spin-delay wait. It is held while sleeping,
        /// so concurrent pulls queue behind it.
        /// </summary>
        [NotNull] private readonly object _serializePullErrorSpin = new object();

        /// <summary>
        /// Settings service of the inner client, fetched in Construct. When it is null, settings
        /// are never pushed.
        /// </summary>
        [CanBeNull] private IEasyDAClientSettings _settings;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _pullErrorSpinDelay;

        /// <summary>
        /// Tick source for the pull retry loop and the spin-delay timing.
        /// </summary>
        [NotNull] private readonly ITiming _timing = SystemTiming.Instance;

        #endregion

        #region Construction and destruction

        /// <exclude/>
        public ResilientEasyDAClient([NotNull] CookieManager cookieManager, [NotNull] IEasyDAClient innerClient)
            : base(Check.PassThroughNonNull(cookieManager, nameof(cookieManager)), Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // Construct must run before any call, because SetBaseSettings reads the
            // pushed-settings record that it initializes.
            Construct();
        }

        /// <exclude/>
        public ResilientEasyDAClient(int offset, [NotNull] IEasyDAClient innerClient)
            : base(offset, Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            Construct();
        }

        #endregion

        #region Private methods

        [Pure]
        [NotNull]
        private static OpcException CreateOpcException([NotNull] ProcedureCallException procedureCallException)
        {
            // Wraps the inner failure as the inner exception of an OpcException, for the
            // single-result operations routed through Perform.
            return new OpcException(Resource1.ResilientEasyDAClient_CreateOpcException_ProcedureCallException, procedureCallException)
                .SetErrorId(@"BriviNex.{6AD29EE4}");
        }

        private static void SubmitCallFailed([NotNull] ProcedureCallException procedureCallException)
        {
        }

        #endregion

        #region Public properties and indexers

        /// <inheritdoc/>
        public override OpcTechnologies SupportedTechnologies
        {
            get { return OpcTechnologies.All; }
        }

        #endregion

        #region Public methods

        /// <inheritdoc/>
        public override bool IsKnownItemSubscriptionHandle(int handle)
        {
            // This one is called from the RCW, and needs serialization, under the same lock as the writers.
            lock (_serializeItemSubscriptions)
            {
                // Looks only at the mapped dictionary, so a handle whose subscription is still
                // queued counts as known. Monitor locks are reentrant, so calls from
                // ChangeMultipleItemSubscriptions and UnsubscribeMultipleItems, which already hold
                // this lock, do not block.
                return _itemDictionary.ContainsKey(handle);
            }
        }

        /// <inheritdoc/>
        [NotNull]
        public override DAVtqResult[] ReadMultipleItems([NotNull] [ItemNotNull] DAReadItemArguments[] argumentsArray)
        {
            // A failed inner read yields error results built from the exception instead of a
            // thrown exception. The same holds for the other PerformMultiple calls below.
            return PerformMultiple(argumentsArray, array => base.ReadMultipleItems(array));
        }

        /// <inheritdoc/>
        [NotNull]
        public override ValueResult[] GetMultiplePropertyValues([NotNull] [ItemNotNull] DAPropertyArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray, array => base.GetMultiplePropertyValues(array));
        }

        /// <inheritdoc/>
        [NotNull]
        public override OperationResult[] WriteMultipleItems([NotNull] [ItemNotNull] DAItemVtqArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray, array => base.WriteMultipleItems(array));
        }

        /// <inheritdoc/>
        [NotNull]
        public override OperationResult[] WriteMultipleItemValues([NotNull] [ItemNotNull] DAItemValueArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray, array => base.WriteMultipleItemValues(array));
        }

        /// <inheritdoc/>
        [NotNull]
        public override ServerElementCollection BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] [NotNull] string location, OpcTechnologies technologies)
        {
            // Single-result operations throw an OpcException that wraps the ProcedureCallException
            // instead.
            return Perform(() => base.BrowseServers(location, technologies));
        }

        /// <inheritdoc/>
        [NotNull]
        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // The base result is placed in a new DANodeElementCollection inside Perform, so the
            // construction falls under the same lock and exception translation.
            return Perform(() => new DANodeElementCollection(base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters)));
        }

        /// <inheritdoc/>
        [NotNull]
        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return Perform(() => base.BrowseAccessPaths(serverDescriptor, nodeDescriptor));
        }

        /// <inheritdoc/>
        [NotNull]
        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return Perform(() => base.BrowseProperties(serverDescriptor, nodeDescriptor));
        }

        /// <inheritdoc/>
        [NotNull]
        [ItemNotNull]
        public override int[] SubscribeMultipleItems([NotNull] [ItemNotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            int[] resultArray;
            // The lock keeps the inner subscribe and the dictionary updates atomic with respect to
            // other subscription changes and to pulls, which apply deltas under the same lock.
            lock (_serializeItemSubscriptions)
            {
                // Operate on inner objects.
                // Make the call, and possibly mask the exception.
                try
                {
                    // On success the handles come from the base call. Submit pushes settings first
                    // and lets a ProcedureCallException through to the catch below.
                    resultArray = Submit(() => base.SubscribeMultipleItems(itemSubscriptionArgumentsArray));
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);
                    var length = itemSubscriptionArgumentsArray.Length;
                    resultArray = new int[length];
                    for (var index = 0; index < length; index++)
                    {
                        var itemSubscriptionArguments = itemSubscriptionArgumentsArray[index];
                        // When the inner call fails, each item still gets a handle from
                        // ObtainNewHandle and its arguments are queued for the next pull, so the
                        // caller gets the same result shape either way. Example: three items and a
                        // failing inner call give three new handles and three queued entries.
                        var handle = ObtainNewHandle();
                        _deltaItemsToSubscribe.AddNew(handle, new EasyDAItemSubscriptionArguments(itemSubscriptionArguments));
                        resultArray[index] = handle;
                    }
                }

                // Operate on mapped objects.
                for (var index = 0; index < resultArray.Length; index++)
                {
                    var itemSubscriptionArguments = itemSubscriptionArgumentsArray[index];
                    // Both paths record every item here under the handle returned to the caller.
                    // resultArray has one entry per argument, so the indexes line up.
                    _itemDictionary.AddNew(resultArray[index], new EasyDAItemSubscriptionArguments(itemSubscriptionArguments));
                }
            }

            return resultArray;
        }

        /// <inheritdoc/>
        [ItemNotNull]
        public override void ChangeMultipleItemSubscriptions([NotNull] [ItemNotNull] DAHandleGroupArguments[] argumentsArray)
        {
            // Rejects duplicate handles before any state is touched. For example, handles 5, 7, 5
            // give a set of two against three arguments and throw.
            if (new HashSet<int>(argumentsArray.Select(arguments => arguments.Handle)).Count != argumentsArray.Length)
                throw new ArgumentException("Duplicate item subscription handle in resilient OPC Data Access client.")
                    .SetErrorId(@"BriviNex.{668A5402}");

            lock (_serializeItemSubscriptions)
            {
                var baseArgumentsList = new List<DAHandleGroupArguments>();
                foreach (var arguments in argumentsArray)
                {
                    var handle = arguments.Handle;
                    // Every handle is validated before anything changes, so an invalid handle
                    // throws with no partial update.
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException("Item subscription handle is invalid in resilient OPC Data Access client.")
                            .SetErrorId(@"BriviNex.{6E566726}");
                    // Only handles the base class knows go to the inner call. Handles whose
                    // subscription is still queued are handled further down by updating the queue.
                    if (base.IsKnownItemSubscriptionHandle(handle))
                    {
                        baseArgumentsList.Add(arguments);
                    }
                }

                // Operate on inner objects.
                // Make the call, and possibly mask the exception.
                var baseArgumentsArray = baseArgumentsList.ToArray();
                try
                {
                    Submit(() => base.ChangeMultipleItemSubscriptions(baseArgumentsArray));
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);
                    foreach (var arguments in baseArgumentsArray)
                    {
                        // Failed changes are remembered by handle and replayed on the next pull.
                        _deltaItemsToChange[arguments.Handle] = arguments.GroupParameters;
                    }
                }
                // Operate on mapped objects.
                foreach (var arguments in argumentsArray)
                {
                    // The mapped record always gets the new parameters, so a requeue after
                    // TargetStateLost uses them.
                    _itemDictionary[arguments.Handle].GroupParameters = new DAGroupParameters(arguments.GroupParameters);
                    // A still-queued subscription takes the new parameters, so it is made with
                    // them when the delta is applied.
                    if (_deltaItemsToSubscribe.TryGetValue(arguments.Handle, out var queuedArguments))
                        queuedArguments.GroupParameters = new DAGroupParameters(arguments.GroupParameters);
                }
            }
        }

        /// <inheritdoc/>
        public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // Materialized once because the handles are enumerated several times below.
            var handleList = handlesToUnsubscribe.ToList();
            if (new HashSet<int>(handleList).Count != handleList.Count)
                throw new ArgumentException("Duplicate item subscription handle in resilient OPC Data Access client.")
                    .SetErrorId(@"BriviNex.{D552F0FA}");

            lock (_serializeItemSubscriptions)
            {
                var baseHandleList = new List<int>();
                foreach (var handle in handleList)
                {
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException("Item subscription handle is invalid in resilient OPC Data Access client.")
                            .SetErrorId(@"BriviNex.{1B7F137C}");
                    // Handles that exist on the inner client are unsubscribed there. Handles that
                    // are only queued simply leave the queue further down.
                    if (base.IsKnownItemSubscriptionHandle(handle))
                    {
                        baseHandleList.Add(handle);
                    }
                }

                // Operate on inner objects.
                var baseHandleArray = baseHandleList.ToArray();

                // Make the call, and possibly mask the exception.
                try
                {
                    // Goes through BaseUnsubscribeMultipleItems, which may switch to unsubscribing
                    // all items.
                    this.Submit(() => BaseUnsubscribeMultipleItems(baseHandleArray));
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);
                    // Pending changes for these handles are dropped, since the subscriptions are
                    // being removed anyway, and the handles are queued to be unsubscribed on the
                    // next pull.
                    _deltaItemsToChange.RemoveRange(baseHandleArray);
                    _deltaItemsToUnsubscribe.AddRange(baseHandleArray);
                }

                // Operate on mapped objects.
                _deltaItemsToSubscribe.RemoveRange(handleList);
                // Mapped records are removed whether or not the inner call succeeded, so these
                // handles become invalid for the caller at once.
                _itemDictionary.RemoveExistingRange(handleList);
            }
        }

        /// <inheritdoc/>
        public override void UnsubscribeAllItems()
        {
            lock (_serializeItemSubscriptions)
            {
                // Operate on inner objects.
                // Make the call, and possibly mask the exception.
                try
                {
                    this.Submit(() => base.UnsubscribeAllItems());
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);
                    // On failure, every handle from GetItemSubscriptionHandles is queued for
                    // unsubscribing and its pending change is dropped.
                    var handleList = GetItemSubscriptionHandles().ToList();
                    _deltaItemsToChange.RemoveRange(handleList);
                    _deltaItemsToUnsubscribe.AddRange(handleList);
                }
                // Operate on mapped objects.
                _deltaItemsToSubscribe.Clear();
                // Queued subscriptions and mapped records are cleared either way.
                _itemDictionary.Clear();
            }
        }

        /// <inheritdoc/>
        [ItemNotNull]
        [NotNull]
        [ThrowsAttribute(typeof(ArgumentOutOfRangeException))]
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges([ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            // Retries failing pulls until millisecondsTimeout is over; see Pull for the spin delay
            // between attempts.
            return Pull(millisecondsTimeout, () => base.PullMultipleItemChanges(maximumCount, millisecondsTimeout));
        }

        #endregion

        #region IEasyDAClientPullErrorTolerance members

        /// <inheritdoc/>
        public int PullErrorSpinDelay
        {
            get { return _pullErrorSpinDelay; }
            set { _pullErrorSpinDelay = value; }
        }

        #endregion

        #region IEasyDAClientResiliency members

        /// <inheritdoc/>
        public void TargetStateLost()
        {
            // Resets the pushed-settings record and requeues every known subscription. As a
            // result, the next base call pushes any setting that differs from the defaults, and
            // the next pull subscribes everything on the inner client again.
            ResetClientSettings();
            ResetClientEnqeueuing();
            ResetItemSubscriptions();
        }

        #endregion

        #region IEasyDAClientSettings members

        /// <inheritdoc/>
        [InvalidValueAttribute(null, typeof(ArgumentNullException))]
        public EasyDAInstanceParameters InstanceParameters
        {
            get { return _instanceParameters; }
            set { _instanceParameters = value; }
        }

        /// <inheritdoc/>
        [InvalidValueAttribute(null, typeof(ArgumentNullException))]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            get { return _isolatedParameters; }
            set { _isolatedParameters = value; }
        }

        /// <inheritdoc/>
        public bool Isolated { get; set; }

        #endregion

        #region Overridable methods

        /// <inheritdoc/>
        protected override object GetService(Type serviceType)
        {
            // Both interfaces resolve to this wrapper, so settings set through the service are
            // held here and pushed to the inner client before each base call, rather than going
            // there directly.
            if (serviceType == typeof(IEasyDAClientResiliency))
                return this;
            if (serviceType == typeof(IEasyDAClientSettings))
                return this;

            return base.GetService(serviceType);
        }

        /// <inheritdoc/>
        protected override bool IsItemSubscriptionHandleTaken(int handle)
        {
            // Handles held in _itemDictionary count as taken for the base class, including handles
            // whose subscription is only queued.
            return _itemDictionary.ContainsKey(handle);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Replays queued subscription work on the inner client in the order unsubscribe, change,
        /// subscribe. Each queue is cleared only after its call returns, so if a call throws, that
        /// queue and the ones after it stay for the next pull. Pending changes for unsubscribed
        /// handles were already dropped when they were queued, so a replayed change does not target
        /// a removed handle.
        /// </summary>
        private void BaseApplyItemSubscriptionDelta()
        {
            // Unsubscribe
            BaseUnsubscribeMultipleItems(_deltaItemsToUnsubscribe.ToArray());
            _deltaItemsToUnsubscribe.Clear();

            // Apply change group.
            var argumentsArray = new DAHandleGroupArguments[_deltaItemsToChange.Count];
            var index = 0;
            foreach (var keyValuePair in _deltaItemsToChange)
            {
                var groupParameters = keyValuePair.Value;
                argumentsArray[index++] = new DAHandleGroupArguments(keyValuePair.Key, groupParameters);
            }
            base.ChangeMultipleItemSubscriptions(argumentsArray);
            _deltaItemsToChange.Clear();

            // Subscribe
            MappedSubscribeMultipleItems(_deltaItemsToSubscribe);
            _deltaItemsToSubscribe.Clear();
        }

        /// <summary>
        /// Switches to UnsubscribeAllItems when the array is as long as the handle list from
        /// GetItemSubscriptionHandles; only the counts are compared. Example: with four known
        /// handles, an array of four calls UnsubscribeAllItems and an array of three calls
        /// UnsubscribeMultipleItems.
        /// </summary>
        private void BaseUnsubscribeMultipleItems([NotNull] int[] handleArray)
        {
            // Not all .NET implementations use UnsubscribeAllItems() for efficiency when applicable.
            if (handleArray.Length == GetItemSubscriptionHandles().Count())
            {
                base.UnsubscribeAllItems();
            }
            else
            {
                base.UnsubscribeMultipleItems(handleArray);
            }
        }

        /// <summary>
        /// PullErrorSpinDelay starts at 5000 milliseconds. The pushed-settings record starts at the
        /// same defaults as _instanceParameters and _isolatedParameters, so nothing is pushed until
        /// the caller changes a setting.
        /// </summary>
        private void Construct()
        {
            PullErrorSpinDelay = DefaultPullErrorSpinDelay;
            _settings = InnerClient.GetService<IEasyDAClientSettings>();
            ResetClientEnqeueuing();
            ResetClientSettings();
        }

        [CanBeNull]
        private TResult InternalPull<TResult>([NotNull] Func<TResult> performFunction)
            where TResult : class
        {
            // Takes the subscription lock first and the base lock second, the same order the
            // subscription methods use. It then pushes settings and applies all queued deltas
            // before the pull itself. A failure in the deltas or in the pull leaves the remaining
            // queues for the next attempt.
            lock (_serializeItemSubscriptions)
            {
                lock (_serializeBase)
                {
                    SetBaseSettings();
                    SetBaseEnqueuing();
                    BaseApplyItemSubscriptionDelta();
                    return performFunction();
                }
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [NotNull]
        private TResult Perform<TResult>([NotNull] Func<TResult> performFunction)
            where TResult : class
        {
            try
            {
                lock (_serializeBase)
                {
                    SetBaseSettings();
                    return performFunction();
                }
            }
            catch (ProcedureCallException procedureCallException)
            {
                throw CreateOpcException(procedureCallException);
            }
        }

        [CanBeNull]
        private Exception PerformMultiple<TArguments, TResult>([NotNull, ItemNotNull] TArguments[] argumentsArray,
            [NotNull] Func<TArguments[], TResult[]> performMultipleFunction, [CanBeNull, ItemNotNull] out TResult[] resultArray)
        {
            // Stays null when the call throws; the caller then builds results from the returned
            // exception.
            resultArray = null;
            try
            {
                lock (_serializeBase)
                {
                    SetBaseSettings();
                    resultArray = performMultipleFunction(argumentsArray);
                }
            }
            catch (ProcedureCallException exception)
            {
                // Only a ProcedureCallException is returned here; other exceptions propagate.
                return exception;
            }
            return null;
        }

        [NotNull, ItemNotNull]
        private TResult[] PerformMultiple<TArguments, TResult>([NotNull, ItemNotNull] TArguments[] argumentsArray,
            [NotNull] Func<TArguments[], TResult[]> performMultipleFunc)
            where TArguments : OperationArguments
            where TResult : OperationResult, new()
        {
            var exception = PerformMultiple(argumentsArray, performMultipleFunc, out var resultArray);
            // On failure, MakeOperationResultArray builds the result array from the exception for
            // the given arguments.
            return exception == null
                ? resultArray
                : exception.MakeOperationResultArray<TResult>(argumentsArray);
        }

        [CanBeNull]
        private TResult Pull<TResult>(int millisecondsTimeout, [NotNull] Func<TResult> performFunc)
            where TResult : class
        {
            // The start tick bounds the whole retry loop, including the spin-delay sleeps.
            var startTick = _timing.GetTickCount64();
            Exception exception;
            do
            {
                TResult result = default;
                lock (_serializePullErrorSpin)
                {
                    // Check if it is too early for the next pull.
                    if (_lastPullException != null)
                    {
                        var now = _timing.GetTickCount64();
                        var minimumWait = TickCountUtilities.TimeoutSince(_lastPullExceptionTick, PullErrorSpinDelay, now);
                        var remainingCallTimeout = TickCountUtilities.TimeoutSince(startTick, millisecondsTimeout, now);
                        // Sleeps for the smaller of the two TimeoutSince values: one measured from
                        // the last failure against PullErrorSpinDelay, the other from this call's
                        // start against millisecondsTimeout. Example: values of 3000 and 1200 give
                        // a 1200 ms sleep.
                        Thread.Sleep((int)Math.Min(minimumWait, remainingCallTimeout));
                    }

                    // Call and save result + time.
                    exception = null;
                    // Stays zero on success, so the stored tick is reset together with the
                    // exception.
                    long tick = 0;
                    try
                    {
                        result = this.InternalPull(performFunc);
                    }
                    catch (ProcedureCallException pullException)
                    {
                        tick = _timing.GetTickCount64();
                        exception = pullException;
                    }
                    // A success clears the stored failure, so the next attempt by any caller does
                    // not wait.
                    _lastPullException = exception;
                    _lastPullExceptionTick = tick;
                }
                if (exception == null)
                    return result;
            }
            while (!TickCountUtilities.IsIntervalOver(startTick, millisecondsTimeout, _timing.GetTickCount64()));
            // Reached only after a failed attempt, so exception is not null. The last
            // ProcedureCallException is rethrown unwrapped.
            throw exception;
        }

        private void ResetClientEnqeueuing()
        {
        }

        private void ResetClientSettings()
        {
            // Back to defaults, so the next SetBaseSettings pushes any wanted value that differs
            // from the defaults.
            _clientInstanceParameters = EasyDAInstanceParameters.Default;
            _clientIsolated = false;
            _clientIsolatedParameters = EasyDAAdaptableParameters.Default;
        }

        private void ResetItemSubscriptions()
        {
            lock (_serializeItemSubscriptions)
            {
                _deltaItemsToUnsubscribe.Clear();
                _deltaItemsToChange.Clear();
                // All deltas are cleared, then every mapped subscription is requeued under its
                // caller handle, so the next pull subscribes all of them again.
                _deltaItemsToSubscribe.Clear();
                // This one probably will not end up well for some other client versions (except .NET).
                _deltaItemsToSubscribe.AddRange(_itemDictionary);
            }
        }

        private void SetBaseEnqueuing()
        {
            _clientPullItemChangedQueueCapacity = PullItemChangedQueueCapacity;
        }

        private void SetBaseSettings()
        {
            // Without an inner settings service nothing is pushed, and the record is left as it
            // is.
            if (_settings == null)
                return;

            // Each value is pushed only when it differs, by !=, from what was last pushed, and the
            // record is updated right after the push.
            if (InstanceParameters != _clientInstanceParameters)
            {
                _settings.InstanceParameters = InstanceParameters;
                _clientInstanceParameters = InstanceParameters;
            }
            if (IsolatedParameters != _clientIsolatedParameters)
            {
                _settings.IsolatedParameters = IsolatedParameters;
                _clientIsolatedParameters = IsolatedParameters;
            }
            // Important! Must be last, because it can set the parameters indirectly.
            if (Isolated != _clientIsolated)
            {
                _settings.Isolated = Isolated;
                _clientIsolated = Isolated;
            }
        }

        private void Submit([NotNull] Action performAction)
        {
            // Wraps the action as a function that returns a boxed 0, so it fits the
            // class-constrained generic Submit.
            Submit<object>(() => { performAction(); return 0; });
        }

        [NotNull]
        private TResult Submit<TResult>([NotNull] Func<TResult> performFunc)
            where TResult : class
        {
            TResult result;
            // Unlike Perform, exceptions pass through unchanged, which lets the subscription
            // methods catch a ProcedureCallException and queue the work instead. Queued deltas are
            // not applied here.
            lock (_serializeBase)
            {
                SetBaseSettings();
                SetBaseEnqueuing();
                result = performFunc();
            }
            return result;
        }

        #endregion
    }
}
