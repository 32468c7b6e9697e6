using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Resilient OPC Data Access client.
    /// </summary>
    [ComVisible(false)]
    [InheritTesters(false)]
    [Designable(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public partial class ResilientEasyDAClient : HandleRemappingEasyDAClient, IEasyDAClientEnqueuing,
        IEasyDAClientResiliency, IEasyDAClientSettings
    {
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ResilientEasyDAClient([NotNull] CookieManager cookieManager, [NotNull] IEasyDAClient baseClient)
            : base(cookieManager, baseClient)
        {
            // The cookie manager must be non-null and must be a short one.
            ContractUtils.RequiresNotNull(cookieManager, "cookieManager");
            Contract.Requires(cookieManager.IsShort);
            ContractUtils.RequiresNotNull(baseClient, "baseClient");
            Construct();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ResilientEasyDAClient(int offset, [NotNull] IEasyDAClient baseClient)
            : base(offset, baseClient)
        {
            // Only the base client is checked here. The offset is passed to the base constructor
            // as it is.
            ContractUtils.RequiresNotNull(baseClient, "baseClient");
            Construct();
        }

        /// <summary>
        /// Wraps the <see cref="ProcedureCallException">ProcedureCallException</see> class into
        /// <see cref="OpcException"/> class.
        /// </summary>
        /// <param name="procedureCallException">The procedure call exception to wrap.</param>
        /// <returns>New <see cref="OpcException"/> object.</returns>
        [NotNull]
        private static OpcException CreateOpcException([NotNull] ProcedureCallException procedureCallException)
        {
            ContractUtils.RequiresNotNull(procedureCallException, "procedureCallException");
            ContractUtils.EnsuresNotNullResult<OpcException>();

            OpcException result = default(OpcException);
            return result;
        }

        /// <summary>
        /// Called when the call to a method submitting something to the underlying target system (server) failed.
        /// </summary>
        /// <param name="procedureCallException">The procedure call exception.</param>
        private static void SubmitCallFailed([NotNull] ProcedureCallException procedureCallException)
        {
            ContractUtils.RequiresNotNull(procedureCallException, "procedureCallException");
        }

        /// <summary>
        /// Gets value indicating OPC technologies supported by this object.
        /// </summary>
        /// <value>
        /// Bit flags indicating which OPC technologies are supported by this object.
        /// </value>
        public override OpcTechnologies SupportedTechnologies
        {
            get { return OpcTechnologies.All; }
        }

        /// <summary>
        /// Returns a value indicating whether a passed item subscription handle is known to this object.
        /// </summary>
        /// <param name="handle">Item subscription handle to check.</param>
        /// <returns>
        /// True if the handle is known, false otherwise.
        /// </returns>
        /// <remarks>Checks the handle against item subscription handles returned by this object.
        /// If another object is also creating item subscriptions,
        /// a handle belonging to such subscription is not known by this object.
        /// </remarks>
        public override bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (_itemDictionary)
            {
                // Handles are known only if they are in this object's dictionary, including ones
                // the base client has not yet subscribed.
                return _itemDictionary.ContainsKey(handle);
            }
        }

        /// <summary>
        /// Performs reading a multiple items once, return full results as VTQs.
        /// </summary>
        /// <param name="argumentsArray">The parameters specifying how to perform the operation.</param>
        /// <returns>An array of VTQ results.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Array operations go through PerformMultiple, so they share this client's handling of
            // an unreachable server.
            return PerformMultiple(argumentsArray,
                array => base.ReadMultipleItems(array));
        }

        /// <summary>
        /// Performs reading a multiple items once, return items values.
        /// </summary>
        /// <param name="argumentsArray">The parameters specifying how to perform the operation.</param>
        /// <returns>An array of results.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray,
                array => base.ReadMultipleItemValues(array));
        }

        /// <summary>
        /// Gets multiple property values, treating partial success as error.
        /// </summary>
        /// <param name="argumentsArray">The parameters specifying how to perform the operation.</param>
        /// <returns>Array of results.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray,
                array => base.GetMultiplePropertyValues(array));
        }

        /// <summary>
        /// Sets (writes) multiple items, treating partial success as error.
        /// </summary>
        /// <param name="argumentsArray">The parameters specifying how to perform the operation.</param>
        /// <returns>Array of results.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray,
                array => base.WriteMultipleItems(array));
        }

        /// <summary>
        /// Sets (writes) multiple items, treating partial success as error.
        /// </summary>
        /// <param name="argumentsArray">The parameters specifying how to perform the operation.</param>
        /// <returns>Array of results.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            return PerformMultiple(argumentsArray,
                array => base.WriteMultipleItemValues(array));
        }

        /// <summary>
        /// Browses available OPC servers.
        /// </summary>
        /// <param name="location">Location where the servers are supposed to be.</param>
        /// <param name="technologies">Flags of technologies to look for.</param>
        /// <returns>A collection of retrieved server names.</returns>
        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Single-call browse operations go through Perform, so they share this client's
            // handling of an unreachable server.
            return Perform(() => base.BrowseServers(location, technologies));
        }

        /// <summary>
        /// Browses nodes in an OPC address space.
        /// </summary>
        /// <param name="serverDescriptor">Server to browse from.</param>
        /// <param name="parentNodeDescriptor">Parent node of the nodes to browse or null to browse
        /// root nodes.</param>
        /// <param name="browseParameters">The parameters for the operation.</param>
        /// <returns>A collection of child node elements of the given parent node.</returns>
        /// <remarks>
        /// <para>An OPC address space is a hierarchical structure of nodes organized as a tree graph,
        /// accessed normally by navigating from a parent node to a child tree node.
        /// This method retrieves the child tree nodes given a parent tree node.</para>
        /// </remarks>
        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // The base result is copied into a new collection before it is returned.
            return Perform(() => new DANodeElementCollection(base.BrowseNodes(serverDescriptor,
                parentNodeDescriptor,
                browseParameters)));
        }

        /// <summary>
        /// Browses access paths of one access path type for a given node.
        /// </summary>
        /// <param name="serverDescriptor">Server to browse from.</param>
        /// <param name="nodeDescriptor">Node for which to retrieve the paths.</param>
        /// <returns>A collection of available access paths.</returns>
        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            return Perform(() => base.BrowseAccessPaths(serverDescriptor,
                nodeDescriptor));
        }

        /// <summary>
        /// Browses properties for a given node.
        /// </summary>
        /// <param name="serverDescriptor">Server to browse from.</param>
        /// <param name="nodeDescriptor">Node for which to retrieve the properties.</param>
        /// <returns>A collection of available property elements.</returns>
        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            return Perform(() => base.BrowseProperties(serverDescriptor,
                nodeDescriptor));
        }

        /// <summary>
        /// Unsubscribes multiple items identified by handles.
        /// </summary>
        /// <param name="handlesToUnsubscribe">The handles of the subscribed items to unsubscribe.</param>
        /// <remarks>
        /// <para>If this resilient client is not connected to the target server, item subscriptions
        /// are marked to be invalid. Then they will be properly unsubscribed on the server when it
        /// re-connects.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // Do check in all cases
            var handleList = handlesToUnsubscribe.ToList();
            // Duplicate handles are rejected before the lock is taken and before any state
            // changes. For example, {3, 3, 5} gives a set of 2 against a list of 3, so the call
            // throws.
            if (new HashSet<int>(handleList).Count != handleList.Count)
                throw new ArgumentException("Duplicite item subscription handle in resilient OPC Data Access client.");

            // One lock covers validation, the submit, the delta-list updates and the local
            // removal. Another subscribe, unsubscribe or reset therefore never sees a half-applied
            // state. Submit also requires this lock to be held by the caller.
            lock (_serializeItemSubscriptions)
            {
                // Check all handles know at this side even before performing the operation
                var baseHandleList = new List<int>();
                foreach (var handle in handleList)
                {
                    // Every handle is checked before anything is sent, so one unknown handle
                    // throws and leaves all subscriptions unchanged.
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException("Item subscription handle is invalid in resilient OPC Data Access client.");
                    // Only handles the base client also knows are forwarded. A handle known here
                    // but not to the base is removed from the local dictionary only, and nothing
                    // is queued for it.
                    if (base.IsKnownItemSubscriptionHandle(handle))
                        baseHandleList.Add(handle);
                }

                // Perform the operation first, to be able to detect error
                var baseHandleArray = baseHandleList.ToArray();
                try
                {
                    // The unsubscribe goes through Submit, so a failure while the server is
                    // unreachable is caught below as ProcedureCallException instead of reaching
                    // the caller.
                    Submit(() => BaseUnsubscribeMultipleItems(baseHandleArray)); // Call indirectly
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);

                    // If the submit failed, pending changes for these handles are dropped because
                    // the items are going away. The unsubscription is queued to be replayed when
                    // the connection returns.
                    _deltaItemsToChange.RemoveRange(baseHandleArray);
                    _deltaItemsToUnsubscribe.AddRange(baseHandleArray);
                }

                // Local removal happens whether or not the submit succeeded, so the caller always
                // sees the handles as gone.
                _itemDictionary.RemoveExistingRange(handleList);
            }
        }

        /// <summary>
        /// Unsubscribes all subscribed items.
        /// </summary>
        public override void UnsubscribeAllItems()
        {
            lock (_serializeItemSubscriptions)
            {
                try
                {
                    // Runs under the subscription lock, as Submit requires.
                    Submit(() => base.UnsubscribeAllItems());
                }
                catch (ProcedureCallException procedureCallException)
                {
                    SubmitCallFailed(procedureCallException);

                    // The handles must be read before the dictionary is cleared below. Otherwise
                    // the failure path would queue nothing for unsubscription.
                    var handleList = GetItemSubscriptionHandles().ToList();
                    _deltaItemsToChange.RemoveRange(handleList);
                    _deltaItemsToUnsubscribe.AddRange(handleList);
                }

                // Cleared on both paths. After a failure, the real unsubscription is left to the
                // replay on reconnect.
                _itemDictionary.Clear();
            }
        }

        /// <summary>
        /// Pulls information about a change that happened to an item.
        /// </summary>
        /// <remarks>
        /// <para>If there is no change available before the timeout elapses, the return value is null.</para></remarks>
        /// <param name="millisecondsTimeout">The timeout in milliseconds, or -1 if timeout is disabled.</param>
        /// <returns>A <see cref="EasyDAItemChangedEventArgs" />
        /// instance, or null if the timeout elapses and no change is available.</returns>
        public override EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // The same timeout is checked by Pull and then passed on to the base pull.
            return Pull(millisecondsTimeout, () => base.PullItemChanged(millisecondsTimeout));
        }

        /// <summary>
        /// Pulls multiple changes that happened to items.
        /// </summary>
        /// <remarks>
        /// <para>This method returns null if the timeout elapses and there was no change to return.</para></remarks>
        /// <param name="millisecondsTimeout">The timeout in milliseconds, or -1 if timeout is disabled.</param>
        /// <returns>An array of <see cref="EasyDAItemChangedEventArgs" />
        /// instances, or null if the timeout elapses and there is no change available.</returns>
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            return Pull(millisecondsTimeout, () => base.PullMultipleItemChanges(millisecondsTimeout));
        }

        /// <summary>
        /// Gets or sets a new value of the <see cref="IEasyDAClientEnqueuing.PullItemChangedQueueCapacity">PullItemChangedQueueCapacity</see>
        /// property.
        /// </summary>
        /// <value>
        /// a new value for the <see cref="IEasyDAClientEnqueuing.PullItemChangedQueueCapacity">PullItemChangedQueueCapacity</see> property.
        /// </value>
        public int PullItemChangedQueueCapacity
        {
            get { return _pullItemChangedQueueCapacity; }
            set
            {
                // The value is stored without a check. The object invariant still requires it to
                // be zero or more.
                _pullItemChangedQueueCapacity = value;
            }
        }

        /// <summary>
        /// Gets or sets how long to wait if an exception happens when pulling the item changes.
        /// </summary>
        public int PullErrorSpinDelay { get; set; }

        /// <summary>
        /// Called by a monitor thread when it notices that communication to the target state object has been lost.
        /// </summary>
        public void TargetStateLost()
        {
            // Each reset returns the client-side mirror of the server state to its unconnected
            // defaults. The settings, queue capacity and subscriptions are then treated as not yet
            // applied to the server.
            ResetClientSettings();
            ResetClientEnqeueuing();
            ResetItemSubscriptions();
        }

        /// <summary>
        /// Gets or sets a new value of the <see cref="IEasyDAClientSettings.InstanceParameters">InstanceParameters</see>
        /// property.
        /// </summary>
        /// <value>
        /// a new value for the <see cref="IEasyDAClientSettings.InstanceParameters">InstanceParameters</see> property.
        /// </value>
        [InvalidValue(null, typeof (ArgumentNullException))]
        public EasyDAInstanceParameters InstanceParameters
        {
            get { return _instanceParameters; }
            set
            {
                _instanceParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets a new value of the <see cref="IEasyDAClientSettings.IsolatedParameters">IsolatedParameters</see>
        /// property.
        /// </summary>
        /// <value>
        /// a new value for the <see cref="IEasyDAClientSettings.IsolatedParameters">IsolatedParameters</see> property.
        /// </value>
        [InvalidValue(null, typeof (ArgumentNullException))]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            get { return _isolatedParameters; }
            set
            {
                _isolatedParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets a new value of the <see cref="IEasyDAClientSettings.Isolated">Isolated</see>
        /// property.
        /// </summary>
        /// <value>
        /// a new value for the <see cref="IEasyDAClientSettings.Isolated">Isolated</see> property.
        /// </value>
        public bool Isolated { get; set; }

        /// <summary>
        /// Returns an object that represents a service provided by this object.
        /// </summary>
        /// <param name="serviceType"> A Type object representing the type of service requested.</param>
        /// <returns>
        /// An instance of the service if the service type is found; otherwise null value.
        /// </returns>
        protected override object GetService(Type serviceType)
        {
            // This object answers for all three interfaces itself, so callers get the resilient
            // behaviour rather than the base client's own implementation.
            if (serviceType == typeof(IEasyDAClientEnqueuing))
                return this;
            else if (serviceType == typeof(IEasyDAClientResiliency))
                return this;
            else if (serviceType == typeof (IEasyDAClientSettings))
                return this;
            else
                return base.GetService(serviceType);
        }

        /// <summary>
        /// Returns whether the given handle is taken or free.
        /// </summary>
        /// <param name="handle">The item subscription handle to test.</param>
        /// <returns>True if the handle is taken, false if free.</returns>
        protected override bool IsItemSubscriptionHandleTaken(int handle)
        {
            return _itemDictionary.ContainsKey(handle);
        }

        /// <summary>
        /// The caller must pass a non-null handle array. It may be empty.
        /// </summary>
        private void BaseUnsubscribeMultipleItems([NotNull] int[] handleArray)
        {
            ContractUtils.RequiresNotNull(handleArray, "handleArray");
        }

        /// <summary>
        /// A part of the constructor.
        /// </summary>
        private void Construct()
        {
            // 5000 ms, that is 5 seconds, unless changed through the property later.
            PullErrorSpinDelay = DefaultPullErrorSpinDelay;

            // Remember interfaces
            _enqueuing = BaseClient.GetService<IEasyDAClientEnqueuing>();
            _settings = BaseClient.GetService<IEasyDAClientSettings>();

            // Clear everything to presume state
            ResetClientEnqeueuing();
            ResetClientSettings();
        }

        /// <summary>
        /// Executes a delegate for pulling.
        /// </summary>
        /// <param name="performFunction">A function delegate to execute.</param>
        /// <typeparam name="TResult">Result value type.</typeparam>
        /// <returns>Pull result.</returns>
        [CanBeNull]
        private TResult InternalPull<TResult>([NotNull] Func<TResult> performFunction) where TResult : class
        {
            ContractUtils.RequiresNotNull(performFunction, "performFunction");
            TResult result = default(TResult);
            return result;
        }

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // These fields must never be null, and both queue capacities must never be negative,
            // at any public method boundary.
            Contract.Invariant(_clientInstanceParameters != null);
            Contract.Invariant(_clientIsolatedParameters != null);
            Contract.Invariant(_clientPullItemChangedQueueCapacity >= 0);
            Contract.Invariant(_deltaItemsToChange != null);
            Contract.Invariant(_deltaItemsToSubscribe != null);
            Contract.Invariant(_deltaItemsToUnsubscribe != null);
            Contract.Invariant(_instanceParameters != null);
            Contract.Invariant(_isolatedParameters != null);
            Contract.Invariant(_itemDictionary != null);
            Contract.Invariant(_pullItemChangedQueueCapacity >= 0);
            Contract.Invariant(_serializeBase != null);
            Contract.Invariant(_serializeItemSubscriptions != null);
            Contract.Invariant(_serializePullErrorSpin != null);
        }

        /// <summary>
        /// Executes a delegate.
        /// </summary>
        /// <typeparam name="TResult">Result value type.</typeparam>
        /// <param name="performFunction">A function delegate to execute.</param>
        /// <returns>Operation result.</returns>
        [NotNull]
        private TResult Perform<TResult>([NotNull] Func<TResult> performFunction) where TResult : class
        {
            ContractUtils.RequiresNotNull(performFunction, "performFunction");
            ContractUtils.EnsuresNotNullResult<TResult>();

            TResult result = default(TResult);
            return result;
        }

        /// <summary>
        /// Performs the given pull function.
        /// </summary>
        /// <typeparam name="TResult">Result type of the delegate to execute.</typeparam>
        /// <param name="millisecondsTimeout">The timeout in milliseconds, or -1 if timeout is disabled.</param>
        /// <param name="performFunc">Function to execute.</param>
        /// <returns>Pull result.</returns>
        [CanBeNull]
        private TResult Pull<TResult>(int millisecondsTimeout, [NotNull] Func<TResult> performFunc)
            where TResult : class
        {
            // The timeout must be valid for TimeoutUtilities, where -1 means no timeout.
            Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
            ContractUtils.RequiresNotNull(performFunc, "performFunc");

            TResult result = default(TResult);
            return result;
        }

        /// <summary>
        /// Resets the client enqueuing, so it is in the presumed unconnected default state.
        /// </summary>
        private void ResetClientEnqeueuing()
        {
            // Zero is the presumed unconnected value. The object invariant requires this value to
            // be zero or more.
            _clientPullItemChangedQueueCapacity = 0;
        }

        /// <summary>
        /// Resets client settings, so they are in the presumed unconnected default state.
        /// </summary>
        private void ResetClientSettings()
        {
            _clientInstanceParameters = EasyDAInstanceParameters.Default;
            _clientIsolated = false;
            _clientIsolatedParameters = EasyDAAdaptableParameters.Default;
        }

        /// <summary>
        /// Resets the item subscription state, so they are in the presumed unconnected default state.
        /// </summary>
        private void ResetItemSubscriptions()
        {
            lock (_serializeItemSubscriptions)
            {
                _deltaItemsToUnsubscribe.Clear();
                _deltaItemsToChange.Clear();
                _deltaItemsToSubscribe.Clear();
                // After the connection is lost, every known subscription is queued to be
                // subscribed again. Pending unsubscriptions and changes are discarded, so the
                // known items become the only thing to replay.
                _deltaItemsToSubscribe.AddRange(_itemDictionary);
            }
        }

        private void SetBaseEnqueuing()
        {
            // The caller must already hold _serializeBase.
            Contract.Requires(Monitor.IsEntered(_serializeBase));
        }

        private void SetBaseSettings()
        {
            // The caller must already hold _serializeBase.
            Contract.Requires(Monitor.IsEntered(_serializeBase));
        }

        private void Submit([NotNull] Action performAction)
        {
            ContractUtils.RequiresNotNull(performAction, "performAction");
            // The caller must already hold _serializeItemSubscriptions, so delta-list updates stay
            // consistent with the submit.
            Contract.Requires(Monitor.IsEntered(_serializeItemSubscriptions));
        }

        /// <summary>
        /// Executes the function against the original client.
        /// </summary>
        /// <typeparam name="TResult">Result value type.</typeparam>
        /// <param name="performFunc">A function delegate to execute.</param>
        /// <returns>Result value.</returns>
        [NotNull]
        private TResult Submit<TResult>([NotNull] Func<TResult> performFunc) where TResult : class
        {
            ContractUtils.RequiresNotNull(performFunc, "performFunc");
            // The caller must already hold _serializeItemSubscriptions.
            Contract.Requires(Monitor.IsEntered(_serializeItemSubscriptions));
            ContractUtils.EnsuresNotNullResult<TResult>();

            TResult result = default(TResult);
            return result;
        }

        /// <summary>
        /// Default value of the PullErrorSpinDelay property.
        /// </summary>
        public const int DefaultPullErrorSpinDelay = 5000;

        [NotNull]
        private EasyDAInstanceParameters _clientInstanceParameters;

        /// <summary>
        /// Presumed server-side Isolated flag. It is reset to false whenever the connection is
        /// lost.
        /// </summary>
        private bool _clientIsolated;

        [NotNull]
        private EasyDAAdaptableParameters _clientIsolatedParameters;

        /// <summary>
        /// This is the value presumed to be set on the server, as opposed to
        /// _pullItemChangedQueueCapacity, which the caller requested.
        /// </summary>
        private int _clientPullItemChangedQueueCapacity;

        [CanBeNull]
        private IEasyDAClientEnqueuing _enqueuing;

        /// <summary>
        /// Contains delta list of item changes to apply during connect.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, DAGroupParameters> _deltaItemsToChange = new Dictionary<int, DAGroupParameters>();

        /// <summary>
        /// Contains delta list of item subscriptions to perform during connect.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _deltaItemsToSubscribe = new Dictionary<int, EasyDAItemSubscriptionArguments>();

        /// <summary>
        /// Contains delta list of item unsubscriptions to perform during connect.
        /// </summary>
        [NotNull]
        private readonly List<int> _deltaItemsToUnsubscribe = new List<int>();

        /// <summary>
        /// Last exception seen while pulling. Access is serialized by _serializePullErrorSpin.
        /// </summary>
        [CanBeNull]
        private System.Exception _lastPullException;

        /// <summary>
        /// Tick count that goes with _lastPullException.
        /// </summary>
        private int _lastPullExceptionTick;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAInstanceParameters _instanceParameters = EasyDAInstanceParameters.Default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAAdaptableParameters _isolatedParameters = EasyDAAdaptableParameters.Default;

        [NotNull]
        private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _itemDictionary = new Dictionary<int, EasyDAItemSubscriptionArguments>();

        private int _pullItemChangedQueueCapacity;

        /// <summary>
        /// Synchronizes internal access to this client.
        /// </summary>
        [NotNull]
        private readonly object _serializeBase = new object();

        /// <summary>
        /// Serializes internal delta lists.
        /// </summary>
        [NotNull]
        private readonly object _serializeItemSubscriptions = new object();

        /// <summary>
        /// Serializes access to _lastPullException
        /// </summary>
        [NotNull]
        private readonly object _serializePullErrorSpin = new object();

        [CanBeNull]
        private IEasyDAClientSettings _settings;
    }
}
