#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

#endregion

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
	/// <summary>
	/// Resilient implementation of <see cref="IEasyDAClient"/>.
	/// </summary>
    [InheritTesters(false)]
    [Designable(false)]
    internal class ResilientEasyDAClient : BriviNex.EasyOpc.DataAccess.Internal.HandleMappingEasyDAClient, IEasyDAClientResiliency, IEasyDAClientSettings
    {
        #region Construction

        public ResilientEasyDAClient([NotNull] global::BriviNex.BaseLib.Identification.CookieManager cookieManager, [NotNull] IEasyDAClient innerClient)
            : base(Check.PassThroughNonNull(cookieManager, nameof(cookieManager)), Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            Construct();
        }

        public ResilientEasyDAClient(int offset, [NotNull] IEasyDAClient innerClient)
            : base(offset, Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            Construct();
        }

        #endregion

        #region Private methods

        [NotNull]
        private static OpcException CreateOpcException([NotNull] ProcedureCallException procedureCallException)
        {
            return new OpcException("A procedure call error has occurred in the resilient client for OPC Data Access.", procedureCallException).SetErrorId("BriviNex.{6AD29EE4}");
        }

        private static void SubmitCallFailed([NotNull] ProcedureCallException procedureCallException)
        {
        }

        #endregion

        #region Overridable implementations of BriviNex.EasyOpc.DataAccess.Internal.ForwardingEasyDAClient

        /// <summary>
        /// Gets the OPC technologies supported by this Data Access client.
        /// </summary>
		public override OpcTechnologies SupportedTechnologies
        {
            get { return OpcTechnologies.Ida | OpcTechnologies.Xml | OpcTechnologies.Other; }
        }

        /// <summary>
        /// Returns a value that indicates whether the passed handle is an already-used handle for an item subscription
        /// (and could not be re-taken by <see cref="IEasyDAClient.SubscribeMultipleItems(EasyDAItemSubscriptionArguments[])"/> method call until unsubscribed).
        /// </summary>
        /// <param name="handle">The handle to check.</param>
        /// <returns>True if the passed handle is an already-used handle for an item subscription.</returns>
        public override bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (_serializeItemSubscriptions)
            {
                return _itemDictionary.ContainsKey(handle);
            }
        }

        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            return PerformMultiple<DAReadItemArguments, DAVtqResult>(argumentsArray, array => base.ReadMultipleItems(array));
        }

        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            return PerformMultiple<DAPropertyArguments, ValueResult>(argumentsArray, array => base.GetMultiplePropertyValues(array));
        }

        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            return PerformMultiple<DAItemVtqArguments, OperationResult>(argumentsArray, array => base.WriteMultipleItems(array));
        }

        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            return PerformMultiple<DAItemValueArguments, OperationResult>(argumentsArray, array => base.WriteMultipleItemValues(array));
        }

        public override ServerElementCollection BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
        {
            return Perform(() => base.BrowseServers(location, technologies));
        }

        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            return Perform(() => new DANodeElementCollection(base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters)));
        }

        /// <summary>
        /// Browses multiple access-paths of a specified item and returns them in form of an array.
        /// </summary>
        /// <returns>The array of strings containing the access paths.</returns>
        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return Perform(() => base.BrowseAccessPaths(serverDescriptor, nodeDescriptor));
        }

        /// <summary>
        /// Returns element collection containing properties available on a node on a server.
        /// </summary>
        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return Perform(() => base.BrowseProperties(serverDescriptor, nodeDescriptor));
        }

        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            int[] handleArray;
            lock (_serializeItemSubscriptions)
            {
                try
                {
                    // The inner call runs under _serializeBase inside _serializeItemSubscriptions;
                    // InternalPull takes the same two locks in the same order, so the nesting must
                    // not be reversed anywhere.
                    handleArray = Submit(() => base.SubscribeMultipleItems(itemSubscriptionArgumentsArray));
                }
                catch (ProcedureCallException procedureCallException)
                {
                    // When the inner client fails, the caller still receives handles: each item
                    // gets a fresh handle and its arguments are queued in _deltaItemsToSubscribe,
                    // to be subscribed by the next pull.
                    SubmitCallFailed(procedureCallException);

                    // Construct an array of all new handles, all of them in _deltaItemsToSubscribe only
                    var length = itemSubscriptionArgumentsArray.Length;
                    handleArray = new int[length];
                    for (var i = 0; i < length; i++)
                    {
                        // Operation parameters
                        var source = itemSubscriptionArgumentsArray[i];

                        var handle = ObtainNewHandle();

                        // Store the necessary information for making the subscription later on.
                        _deltaItemsToSubscribe.AddNew(handle, new EasyDAItemSubscriptionArguments(source));

                        // Remember the handle in our output array.
                        handleArray[i] = handle;
                    }
                }

                // Store the handles in the _itemDictionary; the handles it would have whether the subscription succeeded.
                for (var i = 0; i < handleArray.Length; i++)
                {
                    // Every returned handle, whether subscribed now or only queued, is recorded in
                    // _itemDictionary, which is what IsKnownItemSubscriptionHandle and
                    // IsItemSubscriptionHandleTaken consult.
                    var source = itemSubscriptionArgumentsArray[i];
                    _itemDictionary.AddNew(handleArray[i], new EasyDAItemSubscriptionArguments(source));
                }
            }
            return handleArray;
        }

        public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            // Duplicates are rejected up front, because the loops below index _itemDictionary and
            // _deltaItemsToChange by handle and a repeated handle would be applied twice.
            if (new HashSet<int>(argumentsArray.Select(arguments => arguments.Handle)).Count != argumentsArray.Length)
            {
                throw new ArgumentException("Duplicate item subscription handle in resilient OPC Data Access client.").SetErrorId("BriviNex.{668A5402}");
            }

            lock (_serializeItemSubscriptions)
            {
                var argumentList = new List<DAHandleGroupArguments>();

                // Go through handles; check handle validity, storing also the corresponding base handles
                foreach (var arguments in argumentsArray)
                {
                    // Item subscription handle to check
                    var handle = arguments.Handle;

                    // Check the handle
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException("Item subscription handle is invalid in resilient OPC Data Access client.").SetErrorId("BriviNex.{6E566726}");

                    // Only change groups currently subscribed
                    if (base.IsKnownItemSubscriptionHandle(handle))
                        argumentList.Add(arguments);
                }

                // Convert to an otuput array
                var baseArgumentsArray = argumentList.ToArray();

                // Now perform the approproate operation
                try
                {
                    // Try the main call
                    Submit(() => base.ChangeMultipleItemSubscriptions(baseArgumentsArray));
                }
                catch (ProcedureCallException procedureCallException)
                {
                    // A failed change is remembered per handle; a later change of the same handle
                    // overwrites the queued parameters, so only the newest group parameters are
                    // replayed.
                    SubmitCallFailed(procedureCallException);

                    // Add to the group change set, because not done yet
                    foreach (var arguments in baseArgumentsArray)
                    {
                        _deltaItemsToChange[arguments.Handle] = arguments.GroupParameters;
                    }
                }

                // Store the changed settings in the _itemDictionary.
                foreach (var arguments in argumentsArray)
                {
                    // The stored arguments are updated for every requested handle, including ones
                    // still waiting in _deltaItemsToSubscribe, so a replayed subscription uses the
                    // changed parameters.
                    var itemSubscriptionArguments = _itemDictionary[arguments.Handle];
                    itemSubscriptionArguments.GroupParameters = new DAGroupParameters(arguments.GroupParameters);
                    EasyDAItemSubscriptionArguments queuedArguments;
                    if (_deltaItemsToSubscribe.TryGetValue(arguments.Handle, out queuedArguments) && !ReferenceEquals(queuedArguments, itemSubscriptionArguments))
                        queuedArguments.GroupParameters = new DAGroupParameters(arguments.GroupParameters);
                }
            }
        }

        public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // Because we manipulate the collection..., make it a list
            var handleListToUnsubscribe = handlesToUnsubscribe.ToList();

            // Are there no duplicates?
            if (new HashSet<int>(handleListToUnsubscribe).Count != handleListToUnsubscribe.Count)
            {
                throw new ArgumentException("Duplicate item subscription handle in resilient OPC Data Access client.").SetErrorId("BriviNex.{D552F0FA}");
            }

            lock (_serializeItemSubscriptions)
            {
                var handleList = new List<int>();

                // Go through handles; check handle validity, storing also the corresponding base handles
                foreach (var handle in handleListToUnsubscribe)
                {
                    // Check the handle
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException("Item subscription handle is invalid in resilient OPC Data Access client.").SetErrorId("BriviNex.{1B7F137C}");

                    // Only unsubscribe groups currently subscribed
                    if (base.IsKnownItemSubscriptionHandle(handle))
                        handleList.Add(handle);
                }

                // Convert to an otuput array
                var baseHandleArray = handleList.ToArray();

                // Now perform the approproate operation
                try
                {
                    Submit(() => BaseUnsubscribeMultipleItems(baseHandleArray));
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);

                    // A queued parameter change for a handle being unsubscribed is dropped, so the
                    // replay never changes a handle it has just unsubscribed.
                    _deltaItemsToChange.RemoveRange(baseHandleArray);
                    _deltaItemsToUnsubscribe.AddRange(baseHandleArray);
                }

                // Remove groups now unsubscribed from _itemDictionary.
                _deltaItemsToSubscribe.RemoveRange(handleListToUnsubscribe);
                _itemDictionary.RemoveExistingRange(handleListToUnsubscribe);
            }
        }

        public override void UnsubscribeAllItems()
        {
            lock (_serializeItemSubscriptions)
            {
                // Do a quick call first
                try
                {
                    Submit(() => base.UnsubscribeAllItems());
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);

                    // The handles come from the inner client, not from _itemDictionary, so items
                    // that are only queued for subscription are not added to the unsubscribe list.
                    var handleList = GetItemSubscriptionHandles().ToList();
                    _deltaItemsToChange.RemoveRange(handleList);
                    _deltaItemsToUnsubscribe.AddRange(handleList);
                }

                _deltaItemsToSubscribe.Clear();
                _itemDictionary.Clear();
            }
        }

        /// <summary>
        /// Checks for item changes and returns them in an array of <see cref="EasyDAItemChangedEventArgs"/> objects.
        /// Changes can be due to subscribed item value changes, or others, such as item attribute changes or shutdown.
        /// </summary>
        /// <param name="maximumCount">The maximum count of items to retrieve.</param>
        /// <param name="millisecondsTimeout">The timeout, in milliseconds. The value of 0 causes non-blocking behavior.
        /// The value of Timeout.Infinite (-1) causes waiting for an unlimited amount of time.</param>
        /// <returns>The array of the retrieved <see cref="EasyDAItemChangedEventArgs"/> objects.</returns>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(Timeout.Infinite, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Only pulls go through Pull, which waits and retries; reads, writes and browses fail
            // at once.
            return Pull(millisecondsTimeout, () => base.PullMultipleItemChanges(maximumCount, millisecondsTimeout));
        }

        #endregion

        #region IEasyDAClientResiliency Members

        /// <summary>
        /// Milliseconds to wait when an error occurs before next attempt of a pull method call.
        /// </summary>
        public const int DefaultPullErrorSpinDelay = 5000;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _pullErrorSpinDelay;
        public int PullErrorSpinDelay
        {
            get { return _pullErrorSpinDelay; }
            set { _pullErrorSpinDelay = value; }
        }

        public void TargetStateLost()
        {
            // After the target's state is lost, the remembered inner settings are reset so
            // SetBaseSettings pushes them again, and every known item is queued for
            // resubscription.
            ResetClientSettings();
            ResetClientEnqeueuing();
            ResetItemSubscriptions();
        }
        #endregion

        #region IEasyDAClientSettings Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAInstanceParameters _instanceParameters = EasyDAInstanceParameters.Default;
        /// <summary>
        /// Parameters affecting the EasyOPC DA engine instance (or, more precisely, indirectly
        /// the way the engine instance interacts with the low-level Interop).
        /// </summary>
        /// <remarks>
        /// The value is passed on to the inner client before the next actual method call.
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAInstanceParameters InstanceParameters
        {
            get { return _instanceParameters; }
            set { _instanceParameters = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAAdaptableParameters _isolatedParameters = EasyDAAdaptableParameters.Default;
        /// <summary>
        /// Parameters affecting behavior of the EasyOPC DA engine, but changeable throughout
        /// the lifetime of an EasyOPC DA engine instance.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            get { return _isolatedParameters; }
            set { _isolatedParameters = value; }
        }

        public bool Isolated
        {
            get;
            set;
        }
        #endregion

        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(IEasyDAClientResiliency))
                return this;
            if (serviceType == typeof(IEasyDAClientSettings))
                return this;
            return base.GetService(serviceType);
        }

        protected override bool IsItemSubscriptionHandleTaken(int handle)
        {
            return _itemDictionary.ContainsKey(handle);
        }

        #region Private methods

        private void Construct()
        {
            // Construct is shared by both constructors and sets the defaults before any call
            // reaches the inner client.
            PullErrorSpinDelay = DefaultPullErrorSpinDelay;

            // Locate the necessary interfaces
            _settings = InnerClient.GetService<IEasyDAClientSettings>();

            // Reset the list of settings
            ResetClientEnqeueuing();
            ResetClientSettings();
        }

        private void BaseApplyItemSubscriptionDelta()
        {
            // Perform unsubscriptions at the base level
            BaseUnsubscribeMultipleItems(_deltaItemsToUnsubscribe.ToArray());
            _deltaItemsToUnsubscribe.Clear();

            // Perform subscription parameters changes at the base level
            var changeArgumentsArray = new DAHandleGroupArguments[_deltaItemsToChange.Count];
            // Despite its name, this variable is a running index into changeArrayArray, not a
            // subscription handle.
            var handle = 0;
            foreach (var keyValuePair in _deltaItemsToChange)
            {
                var groupParameters = keyValuePair.Value;
                changeArgumentsArray[handle++] = new DAHandleGroupArguments(keyValuePair.Key, groupParameters);
            }
            base.ChangeMultipleItemSubscriptions(changeArgumentsArray);
            _deltaItemsToChange.Clear();

            // Perform new subscriptions at the base level
            MappedSubscribeMultipleItems(_deltaItemsToSubscribe);
            _deltaItemsToSubscribe.Clear();
        }

        private void BaseUnsubscribeMultipleItems([NotNull] int[] handleArray)
        {
            // If we have all handles, we use the more efficient way to do it
            if (handleArray.Length == base.GetItemSubscriptionHandles().Count())
            {
                base.UnsubscribeAllItems();
            }
            else
            {
                base.UnsubscribeMultipleItems(handleArray);
            }
        }

        [CanBeNull]
        private TResult InternalPull<TResult>([NotNull] Func<TResult> performFunction)
            where TResult : class
        {
            // Both locks are held across the delta replay and the pull, so no subscription change
            // can slip in between.
            lock (_serializeItemSubscriptions)
            {
                lock (_serializeBase)
                {
                    // Set then new set of parameters before
                    SetBaseSettings();

                    // Set the set of enqueueing parameters
                    SetBaseEnqueuing();

                    // Send delta information on item subscriptions
                    BaseApplyItemSubscriptionDelta();

                    // The actual call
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
                    // Set then new set of parameters before
                    SetBaseSettings();

                    // The actual call
                    return performFunction();
                }
            }
            catch (ProcedureCallException procedureCallException)
            {
                throw CreateOpcException(procedureCallException);
            }
        }

        [CanBeNull]
        private Exception PerformMultiple<TArguments, TResult>([ItemNotNull, NotNull] TArguments[] argumentsArray, [NotNull] Func<TArguments[], TResult[]> performMultipleFunction, [ItemNotNull, CanBeNull] out TResult[] resultArray)
        {
            // Default result
            resultArray = null;

            try
            {
                lock (_serializeBase)
                {
                    // Set then new set of parameters before
                    SetBaseSettings();

                    // The actual call
                    resultArray = performMultipleFunction(argumentsArray);
                }
                return null;
            }
            catch (ProcedureCallException exception)
            {
                return exception;
            }
        }

        [NotNull, ItemNotNull]
        private TResult[] PerformMultiple<TArguments, TResult>([ItemNotNull, NotNull] TArguments[] argumentsArray, [NotNull] Func<TArguments[], TResult[]> performMultipleFunc)
            where TResult : OperationResult, new()
            where TArguments : OperationArguments
        {
            // First perform the actual call
            TResult[] resultArray;
            var exception = PerformMultiple(argumentsArray, performMultipleFunc, out resultArray);

            // If exception, change all results to exception information (in case of all-or-nothing semantic)
            if (exception != null)
            {
                // If the inner call throws ProcedureCallException, each argument gets a failed
                // result of the same length instead of an exception; other exception types still
                // propagate.
                return exception.MakeOperationResultArray<TResult>(argumentsArray);
            }

            // Everything went fine.
            return resultArray;
        }

        [CanBeNull]
        private TResult Pull<TResult>(int millisecondsTimeout, [NotNull] Func<TResult> performFunc)
            where TResult : class
        {
            // Keep looping until we obtain the final status (success or failure)
            var startTickCount = _timing.GetTickCount64();
            // With 0 as millisecondsTimeout the loop body runs once; with Timeout.Infinite the
            // loop retries until a call succeeds.
            Exception lastException;
            do
            {
                // Obtain the last exception thrown (it is shared with many consumers, so we need to serialize access to it).
                // Synchronized in order to access the version seen by the current processor's cache.
                TResult result = null;
                // This lock is held through the sleep, so concurrent pullers back off one after
                // another rather than all hitting a failing inner client together.
                lock (_serializePullErrorSpin)
                {
                    // Perform the delay loop, if not first attempt
                    if (_lastPullException != null)
                    {
                        var currentTickCount = _timing.GetTickCount64();

                        // Check for PullErrorSpinDelay since last failure
                        var spinDelay = TickCountUtilities.TimeoutSince(_lastPullExceptionTick, PullErrorSpinDelay, currentTickCount);

                        // Check for millisecondsTimeout since first attempt
                        var timeout = TickCountUtilities.TimeoutSince(startTickCount, millisecondsTimeout, currentTickCount);

                        // Do the sleeping (at least the minimum of the two periods)
                        Thread.Sleep((int)Math.Min(spinDelay, timeout));
                    }

                    // Try the call
                    lastException = null;
                    var lastExceptionTick = 0L;
                    try
                    {
                        result = InternalPull<TResult>(performFunc);
                    }
                    catch (ProcedureCallException exception)
                    {
                        lastExceptionTick = _timing.GetTickCount64();
                        lastException = exception;
                    }

                    // Store the (new?) state of the last exception
                    _lastPullException = lastException;
                    _lastPullExceptionTick = lastExceptionTick;
                }

                // If call succeeded, we are done
                if (lastException == null)
                {
                    return result;
                }
            }
            // Keep looping while some time remains
            while (!TickCountUtilities.IsIntervalOver(startTickCount, millisecondsTimeout, _timing.GetTickCount64()));

            // If we came here, we have to report failure. We also know we can safely dereference lastException.
            throw lastException;
        }

        private void ResetClientEnqeueuing()
        {
        }

        private void ResetClientSettings()
        {
            _clientInstanceParameters = EasyDAInstanceParameters.Default;
            _clientIsolated = false;
            _clientIsolatedParameters = EasyDAAdaptableParameters.Default;
        }

        private void ResetItemSubscriptions()
        {
            // Serialize the access to item subscription information.
            // Synchronized in order to access the version seen by the current processor's cache.
            lock (_serializeItemSubscriptions)
            {
                // Clear the delta lists.
                _deltaItemsToUnsubscribe.Clear();
                _deltaItemsToChange.Clear();

                _deltaItemsToSubscribe.Clear();
                _deltaItemsToSubscribe.AddRange(_itemDictionary);
            }
        }

        private void SetBaseEnqueuing()
        {
            // Preserve the current item enqueuing configuration
            _clientPullItemChangedQueueCapacity = PullItemChangedQueueCapacity;
        }

        private void SetBaseSettings()
        {
            if (_settings == null)
            {
                return;
            }
            // Each setting is forwarded only when it differs from the value last sent; because
            // this is a reference comparison, an equal but distinct instance is sent again.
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
            if (Isolated != _clientIsolated)
            {
                _settings.Isolated = Isolated;
                _clientIsolated = Isolated;
            }
        }

        private void Submit([NotNull] Action performAction)
        {
            // The non-generic overload wraps the action in a function whose result is ignored, so
            // both paths share one locking and settings sequence.
            Submit<object>(() =>
            {
                performAction();
                return 0;
            });
        }

        [NotNull]
        private TResult Submit<TResult>([NotNull] Func<TResult> performFunc)
            where TResult : class
        {
            // Serialize all access to this instance
            lock (_serializeBase)
            {
                // Set then new set of parameters before
                SetBaseSettings();

                // Set the set of enqueueing parameters
                SetBaseEnqueuing();

                // Perform the actual call
                return performFunc();
            }
        }
        #endregion

        #region Private variables

        /// <summary>
        /// Data related to changes in subscription settings, to be performed next time.
        /// <para>Access serialized using <see cref="_serializeItemSubscriptions"/>.</para>
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<int, DAGroupParameters> _deltaItemsToChange = new Dictionary<int, DAGroupParameters>();

        /// <summary>
        /// Data related to new subscriptions to be performed next time.
        /// <para>Access serialized using <see cref="_serializeItemSubscriptions"/>.</para>
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _deltaItemsToSubscribe = new Dictionary<int, EasyDAItemSubscriptionArguments>();

        /// <summary>
        /// Data related to unsubscribing items to be performed next time.
        /// <para>Access serialized using <see cref="_serializeItemSubscriptions"/>.</para>
        /// </summary>
        [NotNull]
        private readonly List<int> _deltaItemsToUnsubscribe = new List<int>();

        /// <summary>
        /// Dictionary of <see cref="EasyDAItemSubscriptionArguments"/>, indexed by their handles.
        /// Stores the arguments for all the subscribed items.
        /// <para>Access serialized using <see cref="_serializeItemSubscriptions"/>.</para>
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _itemDictionary = new Dictionary<int, EasyDAItemSubscriptionArguments>();

        /// <summary>
        /// Last exception that was encountered in a pull operation (such as in <see cref="PullMultipleItemChanges"/> method,
        /// which is often called in a loop).
        /// <para>Access serialized using <see cref="_serializePullErrorSpin"/>.</para>
        /// </summary>
        /// <remarks>
        /// In case of recurrent conditions, avoids spinning up the loop, because of quick stream of exceptions.
        /// </remarks>
        [CanBeNull]
        private Exception _lastPullException;

        /// <summary>
        /// Timestamp of <see cref="_lastPullException"/>.
        /// <para>Access serialized using <see cref="_serializePullErrorSpin"/>.</para>
        /// </summary>
        /// <remarks>
        /// When used in conjunction with <see cref="PullErrorSpinDelay"/>, avoids spinning up the loop,
        /// because exception was encountered recently.
        /// </remarks>
        private long _lastPullExceptionTick;

        /// <summary>
        /// Lock object for serializing access to this object as a whole. This is necessary since we do complex operations
        /// preserving state.
        /// </summary>
        [NotNull]
        private readonly object _serializeBase = new object();

        /// <summary>
        /// Object for serializing access to the subscription-related state the <see cref="_itemDictionary"/> and corresponding delta lists.
        /// We need that to synchronize access in <see cref="Pull{TResult}"/> method.
        /// </summary>
        [NotNull]
        private readonly object _serializeItemSubscriptions = new object();

        /// <summary>
        /// Lock object for serializing access to <see cref="_lastPullException"/> and <see cref="_lastPullExceptionTick"/>.
        /// </summary>
        [NotNull]
        private readonly object _serializePullErrorSpin = new object();

        [NotNull]
        private readonly ITiming _timing = SystemTiming.Instance;

        #endregion

        #region Private variables related to client settings

        /// <summary>
        /// Settings interface of the inner client, if it provides one.
        /// </summary>
        [CanBeNull]
        private IEasyDAClientSettings _settings;

        /// <summary>
        /// Client configuration prior to last actual method call. Serialized in the same way
        /// as all other base calls.
        /// </summary>
        [NotNull]
        private EasyDAInstanceParameters _clientInstanceParameters;

        private bool _clientIsolated;

        [NotNull]
        private EasyDAAdaptableParameters _clientIsolatedParameters;

        #endregion


        #region Private variables related to enqueueing

        /// <summary>
        /// Client configuration prior to last actual use of it. Serialized in the same way
        /// as all other base calls.
        /// </summary>
        private int _clientPullItemChangedQueueCapacity;
        #endregion
    }
}
