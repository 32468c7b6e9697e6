using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    #region Class ResilientEasyDAClient

    [Designable(false)]
    [InheritTesters(false)]
    internal class ResilientEasyDAClient : HandleRemappingEasyDAClient, IEasyDAClientEnqueuing, IEasyDAClientResiliency, IEasyDAClientSettings
    {
        #region Constants

        /// <summary>
        /// This is the default time in milliseconds to wait before retrying a pull after a failed
        /// one.
        /// </summary>
        public const int DefaultPullErrorSpinDelay = 5000;

        #endregion

        #region Private Fields

        /// <summary>
        /// Last exception thrown by the PullXXX method.
        /// </summary>
        [CanBeNull]
        private Exception _lastPullException;

        /// <summary>
        /// <see cref="Environment.TickCount"/> of the last loss of connection.
        /// </summary>
        private int _lastPullExceptionTick;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _pullErrorSpinDelay;

        private int _pullItemChangedQueueCapacity;

        [NotNull]
        private readonly Dictionary<int, DAGroupParameters> _deltaItemsToChange = new Dictionary<int, DAGroupParameters>();
        [NotNull]
        private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _deltaItemsToSubscribe = new Dictionary<int, EasyDAItemSubscriptionArguments>();
        [NotNull]
        private readonly List<int> _deltaItemsToUnsubscribe = new List<int>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAInstanceParameters _instanceParameters = EasyDAInstanceParameters.Default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAAdaptableParameters _isolatedParameters = EasyDAAdaptableParameters.Default;

        [NotNull]
        private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _itemDictionary = new Dictionary<int, EasyDAItemSubscriptionArguments>();
        [NotNull]
        private readonly object _serializeBase = new object();
        [NotNull]
        private readonly object _serializeItemSubscriptions = new object();
        [NotNull]
        private readonly object _serializePullErrorSpin = new object();

        [CanBeNull]
        private IEasyDAClientEnqueuing _enqueuing;

        [NotNull]
        private EasyDAInstanceParameters _clientInstanceParameters;

        private bool _clientIsolated;

        [NotNull]
        private EasyDAAdaptableParameters _clientIsolatedParameters;

        private int _clientPullItemChangedQueueCapacity;

        [CanBeNull]
        private IEasyDAClientSettings _settings;

        #endregion

        #region Construction and Destruction

        public ResilientEasyDAClient([NotNull] CookieManager cookieManager, [NotNull] IEasyDAClient baseClient)
            : base(cookieManager.PassThroughNonNull(nameof(cookieManager)), baseClient.PassThroughNonNull(nameof(baseClient)))
        {
            Construct();
        }

        public ResilientEasyDAClient(int offset, [NotNull] IEasyDAClient baseClient)
            : base(offset, baseClient.PassThroughNonNull(nameof(baseClient)))
        {
            Construct();
        }

        #endregion

        #region Internal Methods

        [NotNull]
        private static BriviNex.EasyOpc.OperationModel.OpcException CreateOpcException([NotNull] ProcedureCallException procedureCallException)
        {
            var errorCode = procedureCallException.HResult;
            // An OPC error code must be negative, but a ProcedureCallException may carry a zero or
            // positive HResult. Those values are forced to -1 so callers always see a failure
            // code. For example, an HResult of 0 or 5 becomes -1, while -2147467259 passes through
            // unchanged.
            if (errorCode >= 0) errorCode = -1;
            return new BriviNex.EasyOpc.OperationModel.OpcException(Resource1.ResilientEasyDAClient_CreateOpcException_ProcedureCallException, errorCode, procedureCallException);
        }

        #endregion

        #region Private Methods

        private static void SubmitCallFailed([NotNull] ProcedureCallException procedureCallException)
        {
        }

        #endregion

        #region IEasyDAClient Members

        public override OpcTechnologies SupportedTechnologies
        {
            get { return OpcTechnologies.All; }
        }

        /// <summary>
        /// Determines whether the specified item subscription handle is known to the external interface.
        /// An item subscription handle is 'known' if it has previously been returned from
        /// <see cref="IEasyDAClient.SubscribeMultipleItems"/> method.
        /// </summary>
        public override bool IsKnownItemSubscriptionHandle(int handle)
        {
            // The subscription lock guards the dictionary here, as it does for the writers. Callers
            // inside the subscription methods already hold that lock and re-enter it.
            lock (_serializeItemSubscriptions)
            {
                return _itemDictionary.ContainsKey(handle);
            }
        }

        [NotNull]
        public override DAVtqResult[] ReadMultipleItems([NotNull] DAReadItemArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray, array => base.ReadMultipleItems(array));
        }

        [NotNull]
        public override ValueResult[] ReadMultipleItemValues([NotNull] DAReadItemArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray, array => base.ReadMultipleItemValues(array));
        }

        [NotNull]
        public override ValueResult[] GetMultiplePropertyValues([NotNull] DAPropertyArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray, array => base.GetMultiplePropertyValues(array));
        }

        [NotNull]
        public override OperationResult[] WriteMultipleItems([NotNull] DAItemVtqArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray, array => base.WriteMultipleItems(array));
        }

        [NotNull]
        public override OperationResult[] WriteMultipleItemValues([NotNull] DAItemValueArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray, array => base.WriteMultipleItemValues(array));
        }

        [NotNull]
        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            return Perform(() => base.BrowseServers(location, technologies));
        }

        [NotNull]
        public override DANodeElementCollection BrowseNodes([NotNull] ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            return Perform(() => new DANodeElementCollection(base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters)));
        }

        [NotNull]
        public override string[] BrowseAccessPaths([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            return Perform(() => base.BrowseAccessPaths(serverDescriptor, nodeDescriptor));
        }

        [NotNull]
        public override DAPropertyElementCollection BrowseProperties([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            return Perform(() => base.BrowseProperties(serverDescriptor, nodeDescriptor));
        }

        /// <summary>
        /// Synchronously subscribes multiple item subscriptions.
        /// </summary>
        /// <remarks>
        /// The method subscribes all the item subscriptions specified in the array,
        /// specified in <i>itemSubscriptionArgumentsArray</i>, to the OPC server.
        /// For each array element of the <i>itemSubscriptionArgumentsArray</i> array, it returns
        /// a unique item subscription handle; it is returned as an array element of an array returned
        /// by this method. The item subscription handles are not unique amongst different clients; i.e., two different
        /// clients may return the same value of an item subscription handle.
        /// As it is a synchronous operation, handles in a returned array are allocated only
        /// after the client fully subscribes to all item subscriptions from the array specified in
        /// <i>itemSubscriptionArgumentsArray</i>. If an error occurs on subscribing to an item subscription
        /// in the array, then handles in the returned array will be set to <see cref="BaseLib.KnownHandle.None" />.
        /// It is guaranteed that the items in a returned array of handles correspond to the item subscriptions
        /// in the array <i>itemSubscriptionArgumentsArray</i> by preserving and corresponding between the array indexes.
        /// If <i>itemSubscriptionArgumentsArray</i> contains multiple items to subscribe with the same value of an item subscription handle
        /// specified in <see cref="DAHandleArguments.Handle" />, then each such occurence will be assigned a new value of item subscription handle,
        /// and be returned separately in the return value. Thus, it is guaranteed that items in an array returned by this method will
        /// not be duplicated (as long as it was not duplicated in <i>itemSubscriptionArgumentsArray</i>), and will all
        /// be valid (unless some error condition will occur).
        /// Item subscription handles of item subscriptions which were not successfully subscribed to the
        /// OPC server are not remembered by the client and can not be used on subsequent method calls.
        /// The method does not operate on item subscriptions which were subscribed prior to the current
        /// method call.
        /// </remarks>
        /// <param name="itemSubscriptionArgumentsArray">Array of objects
        /// containing the arguments specifying which and how the items are to be subscribed to.</param>
        /// <returns>
        /// Array of item subscription handles, each element corresponding to the respective element in the <see cref="EasyDAItemSubscriptionArguments" /> array, where
        /// each element is <see cref="BaseLib.KnownHandle.None" /> if the respective item subscription was not successfully created.
        /// </returns>
        [NotNull]
        public override int[] SubscribeMultipleItems([NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            int[] result;
            lock (_serializeItemSubscriptions)
            {
                try
                {
                    // When the submit fails, handles are made up locally and the arguments are
                    // queued, so the caller gets valid handles even while the server cannot be
                    // reached.
                    result = Submit(() => base.SubscribeMultipleItems(itemSubscriptionArgumentsArray));
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);

                    // delay the operation to be performed later
                    var count = itemSubscriptionArgumentsArray.Length;
                    result = new int[count];
                    for (var index = 0; index < count; index++)
                    {
                        var itemSubscriptionArguments = itemSubscriptionArgumentsArray[index];

                        // make up our own handle
                        var newHandle = ObtainNewHandle();

                        // A copy of the arguments is stored, so later changes to the caller's
                        // object do not alter the pending replay.
                        _deltaItemsToSubscribe.AddNew(newHandle, new EasyDAItemSubscriptionArguments(itemSubscriptionArguments));
                        result[index] = newHandle;
                    }
                }

                // Both paths fill the item dictionary. Whether the base call succeeded or was
                // postponed, the handles count as known to later change and unsubscribe calls.
                for (var index = 0; index < result.Length; index++)
                {
                    var itemSubscriptionArguments = itemSubscriptionArgumentsArray[index];
                    if (result[index] == KnownHandle.None) continue;
                    _itemDictionary.AddNew(result[index], _deltaItemsToSubscribe.ContainsKey(result[index]) ? _deltaItemsToSubscribe[result[index]] : new EasyDAItemSubscriptionArguments(itemSubscriptionArguments));
                }
            }

            return result;
        }

        /// <summary>
        /// Synchronously changes parameters of multiple item subscriptions.
        /// </summary>
        /// <remarks>
        /// The functionality to specify item group parameters is deprecated.
        /// </remarks>
        /// <param name="argumentsArray">Array of <see cref="DAHandleGroupArguments" /> objects.</param>
        /// <exception cref="ArgumentException">
        /// Item subscription handle is invalid in resilient OPC Data Access client.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Duplicate item subscription handle in resilient OPC Data Access client.
        /// </exception>
        public override void ChangeMultipleItemSubscriptions([NotNull] DAHandleGroupArguments[] argumentsArray)
        {
            // Duplicate handles are rejected before the lock is taken and before any state
            // changes, so an invalid call leaves both the base client and the pending delta
            // untouched.
            if (new HashSet<int>(argumentsArray.Select(arguments => arguments.Handle)).Count != argumentsArray.Length)
                throw new ArgumentException("Duplicate item subscription handle in resilient OPC Data Access client.");

            lock (_serializeItemSubscriptions)
            {
                // Check that all item subscription handles are known to us.
                var baseArgumentsList = new List<DAHandleGroupArguments>();
                foreach (var arguments in argumentsArray)
                {
                    var handle = arguments.Handle;
                    // Every handle is validated before anything is submitted. One unknown handle
                    // therefore rejects the whole call with no partial change.
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException("Item subscription handle is invalid in resilient OPC Data Access client.");
                    // Add the entry to the "base" list only if the item subscription handle exists in the base client. Otherwise, we cannot add
                    // any corresponding entry in the item dictionary, and that's where the corresponding entry on the next
                    // UnsubscribeXxxItems would take the handles from. The "_deltaItemsToChange" dictionary contains only entries for which
                    // we are certain that there should be a corresponding entry in the corresponding ItemGroup.
                    if (base.IsKnownItemSubscriptionHandle(handle))
                        baseArgumentsList.Add(arguments);
                }

                // Fist, try with the "base" client.
                var baseArgumentsArray = baseArgumentsList.ToArray();
                try
                {
                    Submit(() => base.ChangeMultipleItemSubscriptions(baseArgumentsArray));
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);

                    // delay the operation to be performed later; but do not remove any possibly pending object creation
                    foreach (var arguments in baseArgumentsArray)
                        _deltaItemsToChange[arguments.Handle] = arguments.GroupParameters;
                }

                // Update the local expectation of parameters and item subscription modes.
                // We update the _itemDictionary dictionary regardless, because that's
                // the one that will be used when performing the delta application.
                foreach (var arguments in argumentsArray)
                {
                    // The indexer cannot throw here, because every handle was checked against this
                    // dictionary above while the same lock was held.
                    _itemDictionary[arguments.Handle].GroupParameters = new DAGroupParameters(arguments.GroupParameters);
                }
            }
        }

        /// <summary>
        /// Synchronously unsubscribes multiple item subscriptions.
        /// </summary>
        /// <remarks>
        /// The method requests unsubscription of the item subscriptions from the OPC server, specifying
        /// which item subscriptions are specified by an array of item subscription handles in
        /// the parameter <i>handlesToUnsubscribe</i>.
        /// The method is synchronous, and it blocks until the entire unsubscription operation is completed.
        /// The method can unsubscribe multiple item subscriptions in a single operation.
        /// The item subscription handles specified in <i>handlesToUnsubscribe</i> must have
        /// earlier been returned by a call to <see cref="SubscribeMultipleItems"/> method on the same <see cref="ResilientEasyDAClient" /> object.
        /// </remarks>
        /// <param name="handlesToUnsubscribe">
        /// Collection of item subscription handles that are to be unsubscribed.
        /// </param>
        /// <exception cref="ArgumentException">
        /// Item subscription handle is invalid in resilient OPC Data Access client.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Duplicate item subscription handle in resilient OPC Data Access client.
        /// </exception>
        public override void UnsubscribeMultipleItems([NotNull] IEnumerable<int> handlesToUnsubscribe)
        {
            var handleList = handlesToUnsubscribe.ToList();
            if (new HashSet<int>(handleList).Count != handleList.Count)
                throw new ArgumentException("Duplicate item subscription handle in resilient OPC Data Access client.");

            lock (_serializeItemSubscriptions)
            {
                // Check that all item subscription handles are known to us.
                var baseHandleList = new List<int>();
                foreach (var handle in handleList)
                {
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException("Item subscription handle is invalid in resilient OPC Data Access client.");
                    // Add the entry to the "base" list only if the item subscription handle exists in the base client. Otherwise, we cannot add
                    // any corresponding entry in the item dictionary, and that's where the corresponding entry on the next
                    // UnsubscribeXxxItems would take the handles from. The "_deltaItemsToChange" and "_deltaItemsToUnsubscribe" dictionaries
                    // contain only entries for which we are certain that there should be a corresponding entry in the corresponding ItemGroup.
                    if (base.IsKnownItemSubscriptionHandle(handle))
                        baseHandleList.Add(handle);
                }
                var baseHandleArray = baseHandleList.ToArray();

                // Unsubscribe item subscriptions from the "base" client.
                try
                {
                    Submit(() => BaseUnsubscribeMultipleItems(baseHandleArray));
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);

                    // delay the operation to be performed later; but remove any possibly pending object change or creation
                    _deltaItemsToChange.RemoveRange(baseHandleArray);
                    _deltaItemsToUnsubscribe.AddRange(baseHandleArray);
                }
                _deltaItemsToSubscribe.RemoveRange(handleList);

                // Remove the items from the internal dictionary
                // (regardless the operation has succeeded or was postponed).
                _itemDictionary.RemoveExistingRange(handleList);
            }
        }

        /// <summary>
        /// Synchronously unsubscribes all item subscriptions currently subscribed to a server.
        /// </summary>
        /// <remarks>
        /// The method unsubscribes all item subscriptions that exist in the <see cref="IEasyDAClient" /> object.
        /// Only item subscriptions subscribed through the same client object can be unsubscribed.
        /// </remarks>
        public override void UnsubscribeAllItems()
        {
            lock (_serializeItemSubscriptions)
            {
                // Unsubscribe item subscriptions from the "base" client.
                try
                {
                    Submit(() => base.UnsubscribeAllItems());
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);

                    // delay the operation to be performed later; but remove any possibly pending object change or creation
                    var handleList = GetItemSubscriptionHandles().ToList();
                    _deltaItemsToChange.RemoveRange(handleList);
                    _deltaItemsToUnsubscribe.AddRange(handleList);
                }
                _deltaItemsToSubscribe.Clear();

                // Remove the items from the internal dictionary
                // (regardless the operation has succeeded or was postponed).
                _itemDictionary.Clear();
            }
        }

        /// <summary>
        /// Synchronously retrieves a single data change pending for delivery, with specified time-out.
        /// </summary>
        /// <param name="millisecondsTimeout">Time-out for the pull, in milliseconds.</param>
        /// <returns>
        /// Returns an object (of type <see cref='EasyDAItemChangedEventArgs' />) with the pulled
        /// notification, or <see langword="null" /> if the pull timed out.
        /// </returns>
        /// <exception cref="BriviNex.BaseLib.ProcedureCallException">
        /// The method call failed.
        /// </exception>
        [CanBeNull]
        public override EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            return Pull(millisecondsTimeout, () => base.PullItemChanged(millisecondsTimeout));
        }

        /// <summary>
        /// Synchronously retrieves all data changes pending for delivery, with specified time-out.
        /// </summary>
        /// <param name="millisecondsTimeout">Time-out for the pull, in milliseconds.</param>
        /// <returns>
        /// Returns an array of objects (<see cref='EasyDAItemChangedEventArgs' />) with the pulled
        /// items, or an array with zero elements if the pull timed out.
        /// </returns>
        /// <exception cref="BriviNex.BaseLib.ProcedureCallException">
        /// The method call failed.
        /// </exception>
        [NotNull]
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            return Pull(millisecondsTimeout, () => base.PullMultipleItemChanges(millisecondsTimeout));
        }

        #endregion

        #region IEasyDAClientEnqueuing Members

        /// <summary>
        /// Maximum number of elements in the queue used with PullItemChanged method for queuing item data changes
        /// waiting in the client to be read by the application. In the default state, when this property is zero,
        /// each item has its own queue which can hold only one item change at a time,
        /// any extra changes will overwrite the unread earlier ones.
        /// By assigning non-zero value to this property, you can get a common queue for all item subscriptions
        /// for which item changes are queued in the oldest-first order.
        /// This is equivalent to the <c>OpcQueueSize</c> item group level property.
        /// </summary>
        public int PullItemChangedQueueCapacity
        {
            get { return _pullItemChangedQueueCapacity; }
            set { _pullItemChangedQueueCapacity = value; }
        }

        /// <summary>
        /// The delay in milliseconds to spin wait after <see cref="PullItemChanged" /> method throws an exception, for smoother operation of the method.
        /// Specifies how long the method waits after catching an exception.
        /// </summary>
        public int PullErrorSpinDelay
        {
            get { return _pullErrorSpinDelay; }
            set { _pullErrorSpinDelay = value; }
        }

        #endregion

        #region IEasyDAClientResiliency Members

        /// <summary>
        /// The target lost it's state.
        /// </summary>
        public void TargetStateLost()
        {
            // The cached copies of what the base client holds are reset to defaults, so the next
            // Submit or pull pushes every non-default setting again.
            ResetClientSettings();
            ResetClientEnqeueuing();
            ResetItemSubscriptions();
        }

        #endregion

        #region IEasyDAClientSettings Members

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public EasyDAInstanceParameters InstanceParameters
        {
            get { return _instanceParameters; }
            set { _instanceParameters = value; }
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            get { return _isolatedParameters; }
            set { _isolatedParameters = value; }
        }

        public bool Isolated { get; set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// This wrapper answers the enqueuing, resiliency and settings services itself, so callers
        /// set values on the wrapper and the wrapper forwards them to the base client.
        /// </summary>
        protected override object GetService(Type serviceType)
        {
            if (serviceType == typeof(IEasyDAClientEnqueuing)) return this;
            if (serviceType == typeof(IEasyDAClientResiliency)) return this;
            if (serviceType == typeof(IEasyDAClientSettings)) return this;
            return base.GetService(serviceType);
        }

        /// <summary>
        /// A handle counts as taken if this wrapper has issued it, even when it exists only in the
        /// pending delta and not yet in the base client.
        /// </summary>
        protected override bool IsItemSubscriptionHandleTaken(int handle)
        {
            return _itemDictionary.ContainsKey(handle);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The order matters. Pending unsubscriptions go first, then changes, then new
        /// subscriptions. Changes are recorded only for handles the base client already knows, and
        /// unsubscribing first removes handles before any change could target them. After each step
        /// its pending list is cleared, but only once the base call has returned. If a call throws,
        /// the remaining delta stays queued for the next pull.
        /// </summary>
        private void BaseApplyItemSubscriptionDelta()
        {
            // unsubscribe the pending unsubscriptions
            BaseUnsubscribeMultipleItems(_deltaItemsToUnsubscribe.ToArray());
            _deltaItemsToUnsubscribe.Clear();

            // change the pending changes
            var length = _deltaItemsToChange.Count;
            var argumentsArray = new DAHandleGroupArguments[length];
            var index = 0;
            foreach (var keyValuePair in _deltaItemsToChange)
            {
                DAGroupParameters groupParameters;
                var handle = keyValuePair.Key;
                groupParameters = keyValuePair.Value;
                argumentsArray[index++] = new DAHandleGroupArguments(handle, groupParameters);
            }
            base.ChangeMultipleItemSubscriptions(argumentsArray);
            _deltaItemsToChange.Clear();

            // perform the pending subscriptions
            SubscribeMultipleItems(_deltaItemsToSubscribe);
            _deltaItemsToSubscribe.Clear();
        }

        private void BaseUnsubscribeMultipleItems([NotNull] int[] handleArray)
        {
            // When the set being removed is as large as the whole set of base handles, one
            // unsubscribe-all call replaces the per-handle call. The check compares counts only,
            // so it relies on every handle here being one that the base client knows.
            if (handleArray.Length == GetItemSubscriptionHandles().Count())
            {
                base.UnsubscribeAllItems();
                return;
            }

            base.UnsubscribeMultipleItems(handleArray);
        }

        private void Construct()
        {
            // The spin delay is set before the reset calls, so a pull that follows construction
            // always has the default delay of 5000 ms.
            PullErrorSpinDelay = DefaultPullErrorSpinDelay;

            // Either service may be absent in the base client. In that case the matching Set
            // method does nothing.
            _enqueuing = BaseClient.GetService<IEasyDAClientEnqueuing>();
            _settings = BaseClient.GetService<IEasyDAClientSettings>();

            // The cached client-side values start at defaults, so the first submit or pull pushes
            // only values that differ from the defaults.
            ResetClientEnqeueuing();
            ResetClientSettings();
        }

        /// <summary>
        /// Performs the <i>Pull</i> method, where client splits.
        /// </summary>
        /// <param name="performFunction">The perform function.</param>
        /// <returns>The result of the perform function.</returns>
        [CanBeNull]
        private TResult InternalPull<TResult>([NotNull] Func<TResult> performFunction)
            where TResult : class
        {
            // The lock order is item subscriptions first, then base. Submit and the subscription
            // methods take the locks in the same order, which keeps them from deadlocking against
            // each other.
            lock (_serializeItemSubscriptions)
            {
                lock (_serializeBase)
                {
                    SetBaseSettings();
                    SetBaseEnqueuing();

                    // The delta is replayed on every pull, so queued subscription work reaches the
                    // server as soon as a pull gets through. A failure here surfaces as a failed
                    // pull and is retried by Pull.
                    BaseApplyItemSubscriptionDelta();
                    return performFunction.Invoke();
                }
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The object state is never invalid.
        }

        /// <summary>
        /// Performs the Operation, allocating the remote object when it is not allocated.
        /// </summary>
        /// <typeparam name="TResult">The type of the result.</typeparam>
        /// <param name="performFunction">The perform function.</param>
        /// <returns>The result of the perform function.</returns>
        /// <exception cref="BriviNex.EasyOpc.OperationModel.OpcException">
        /// The procedure call failed.
        /// </exception>
        [NotNull]
        private TResult Perform<TResult>([NotNull] Func<TResult> performFunction)
            where TResult : class
        {
            try
            {
                lock (_serializeBase)
                {
                    // Browse and per-item operations push settings but not the queue capacity.
                    // Only Submit and pulls push that.
                    SetBaseSettings();
                    return performFunction.Invoke();
                }
            }
            catch (ProcedureCallException procedureCallException)
            {
                // Browse operations do not degrade per item. A transport failure is rethrown as an
                // OpcException so callers get the OPC error model.
                throw CreateOpcException(procedureCallException);
            }
        }

        [CanBeNull]
        private Exception PerformMultiple<TArguments, TResult>([NotNull] TArguments[] argumentsArray,
            [NotNull] Func<TArguments[], TResult[]> performMultipleFunction, [CanBeNull] out TResult[] resultArray)
        {
            resultArray = null;

            TResult[] result;
            try
            {
                lock (_serializeBase)
                {
                    SetBaseSettings();
                    result = performMultipleFunction.Invoke(argumentsArray);
                }
            }
            catch (ProcedureCallException procedureCallException)
            {
                // The exception is returned rather than thrown, so the caller can build per-item
                // error results. On failure the result array stays null.
                return procedureCallException;
            }

            resultArray = result;
            return null;
        }

        [NotNull]
        private TResult[] PerformMultiple<TArguments, TResult>([NotNull] TArguments[] argumentsArray,
            [NotNull] Func<TArguments[], TResult[]> performMultipleFunc)
            where TResult : OperationResult, new()
            where TArguments : OperationArguments
        {
            Exception exception;
            TResult[] resultArray;
            exception = PerformMultiple(argumentsArray, performMultipleFunc, out resultArray);
            // Instead of throwing, a failure is turned into one error result for each argument, so
            // the result array always lines up index by index with the arguments.
            if (exception != null) return exception.MakeOperationResultArray<TResult>(argumentsArray); // conversion
            return resultArray;
        }

        /// <summary>
        /// Performs the <i>Pull</i> method, where client splits.
        /// </summary>
        /// <param name="millisecondsTimeout">The milliseconds timeout.</param>
        /// <param name="performFunc">The perform function.</param>
        [CanBeNull]
        private TResult Pull<TResult>(int millisecondsTimeout, [NotNull] Func<TResult> performFunc)
            where TResult : class
        {
            var startTick = Environment.TickCount;

            Exception lastException;
            do
            {
                var result = default(TResult);
                lock (_serializePullErrorSpin)
                {
                    if (_lastPullException != null)
                    {
                        var finishTick = Environment.TickCount;

                        // The wait is whichever is shorter: the time left of the spin delay
                        // counted from the last failure, or the time left of the caller's timeout
                        // counted from the start of this call. For example, with a 5000 ms spin
                        // delay, a failure 1200 ms ago and a 2000 ms caller timeout started 500 ms
                        // ago, the sleep is min(3800, 1500) = 1500 ms.
                        var spinDelay = TimePlus.TimeoutSince(_lastPullExceptionTick, PullErrorSpinDelay, finishTick);
                        var available = TimePlus.TimeoutSince(startTick, millisecondsTimeout, finishTick);
                        // This sleep runs while the spin lock is held. Other threads that pull at
                        // the same time queue up behind it, so they do not all hammer an
                        // unreachable server at once.
                        Thread.Sleep(Math.Min(spinDelay, available));
                    }

                    lastException = null;
                    var tick = 0;

                    try
                    {
                        result = InternalPull(performFunc);
                    }
                    catch (ProcedureCallException procedureCallException)
                    {
                        tick = Environment.TickCount;
                        lastException = procedureCallException;
                    }
                    // The outcome is recorded for every pull, successful or not. A success clears
                    // the exception, so the next pull does not sleep. The tick is zero after a
                    // success and is only read while an exception is recorded.
                    _lastPullException = lastException;
                    _lastPullExceptionTick = tick;
                }
                // A null result on success means the pull timed out inside the base client. It is
                // returned as-is and not retried.
                if (lastException == null) return result;
            }
            while (!TimePlus.IsIntervalOver(startTick, millisecondsTimeout));

            // The loop runs at least once, so lastException is set here: it holds the failure from
            // the last attempt made before the timeout ran out. A timeout of zero or less means
            // one attempt only.
            throw lastException;
        }

        private void ResetClientEnqeueuing()
        {
            _clientPullItemChangedQueueCapacity = 0;
        }

        private void ResetClientSettings()
        {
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
                _deltaItemsToSubscribe.Clear();
                // After the target loses its state, every subscription the caller still holds is
                // queued to be made again under its existing handle. Pending unsubscriptions and
                // changes are dropped, because they referred to server state that no longer
                // exists.
                _deltaItemsToSubscribe.AddRange(_itemDictionary);
            }
        }

        private void SetBaseEnqueuing()
        {
            if (_enqueuing == null) return;

            // The capacity is pushed only when it changes. The cached value starts at zero, so a
            // nonzero capacity is sent on the first submit or pull.
            if (PullItemChangedQueueCapacity != _clientPullItemChangedQueueCapacity)
            {
                _enqueuing.PullItemChangedQueueCapacity = PullItemChangedQueueCapacity;
                _clientPullItemChangedQueueCapacity = PullItemChangedQueueCapacity;
            }
        }

        private void SetBaseSettings()
        {
            if (_settings == null) return;

            // ReSharper disable once InvertIf
            if (InstanceParameters != _clientInstanceParameters)
            {
                _settings.InstanceParameters = InstanceParameters;
                _clientInstanceParameters = InstanceParameters;
            }

            // ReSharper disable once InvertIf
            if (IsolatedParameters != _clientIsolatedParameters)
            {
                _settings.IsolatedParameters = IsolatedParameters;
                _clientIsolatedParameters = IsolatedParameters;
            }

            // ReSharper disable once InvertIf
            if (Isolated != _clientIsolated)
            {
                _settings.Isolated = Isolated;
                _clientIsolated = Isolated;
            }
        }

        /// <summary>
        /// Submits the specified action to the base client.
        /// </summary>
        /// <param name="performAction">The perform action.</param>
        private void Submit([NotNull] Action performAction)
        {
            Submit<object>(() =>
            {
                performAction();
                return 0;
            });
        }

        /// <summary>
        /// Every call to the base client passes through the base lock and first brings settings and
        /// queue capacity up to date, so the base client never runs with stale configuration.
        /// </summary>
        [NotNull]
        private TResult Submit<TResult>([NotNull] Func<TResult> performFunc)
            where TResult : class
        {
            lock (_serializeBase)
            {
                SetBaseSettings();
                SetBaseEnqueuing();
                return performFunc.Invoke();
            }
        }

        #endregion
    }

    #endregion
}
