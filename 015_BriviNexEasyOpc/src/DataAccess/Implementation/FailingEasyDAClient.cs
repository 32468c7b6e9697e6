using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    // ReSharper disable once UnusedMember.Local
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal abstract class FailingEasyDAClient : IEasyDAClient
    {
        #region Construction and Destruction

        /// <summary>
        /// Each concrete subclass supplies HandleOffset and the per-server exception; this base
        /// only keeps handle bookkeeping so subscribe, change and unsubscribe behave consistently
        /// while every data operation fails.
        /// </summary>
        protected FailingEasyDAClient(OpcTechnologies supportedTechnologies)
        {
            SupportedTechnologies = supportedTechnologies;
            // HandleOffset is a virtual call made from the base constructor, so an override must
            // not depend on fields the subclass constructor has yet to set.
            _handleManager = new HandleManager<EasyDAItemSubscriptionArguments>(HandleOffset);
        }

        #endregion

        #region Private Constants and Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly HandleManager<EasyDAItemSubscriptionArguments> _handleManager;

        /// <summary>
        /// Guards _handleManager; every handle lookup, allocation and release happens under this
        /// lock.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new();

        /// <summary>
        /// Stored only so the property round-trips; nothing in this class reads it, because pulling
        /// changes is not supported here.
        /// </summary>
        private int _pullItemChangedQueueCapacity;

        #endregion

        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected abstract int HandleOffset
        {
            get;
        }

        #endregion

        #region Implementation of IServiceProvider

        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // Only the client interface is offered; every other service type yields null.
            if (serviceType == typeof(IEasyDAClient))
                return this;
            return null;
        }

        #endregion

        #region IEasyDAClient Members

        public int PullItemChangedQueueCapacity
        {
            get { return _pullItemChangedQueueCapacity; }
            set { _pullItemChangedQueueCapacity = value; }
        }

        /// <summary>
        /// Gets the OPC technologies supported.
        /// </summary>
        /// <value>
        /// The value indicating which OPC technologies are supported by this component.
        /// </value>
        public OpcTechnologies SupportedTechnologies
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets item subscription arguments made from the specified handle.
        /// </summary>
        /// <returns>
        /// Item subscription arguments.
        /// </returns>
        /// <param name="handle">An item subscription handle.</param>
        public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            lock (_serialize)
            {
                // An unknown or already freed handle is a caller error, not a server failure, so
                // it throws instead of producing a failed result.
                if (!_handleManager.FindObject(handle, out var arguments))
                    throw new ArgumentException($"Attempt to get item subscription arguments using an unknown handle {handle} "+
                        $"in failing OPC Data Access client.");
                return arguments;
            }
        }

        /// <summary>
        /// Tests whether the specified handle is a known item subscription handle.
        /// </summary>
        /// <returns>
        /// Value indicating whether the specified handle is a known item subscription handle.
        /// </returns>
        /// <param name="handle">Item subscription handle.</param>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (_serialize)
            {
                return _handleManager.IsKnownHandle(handle);
            }
        }

        /// <summary>
        /// Reads an array of OPC items.
        /// </summary>
        /// <param name="argumentsArray">Specification of how the Read operation is performed.</param>
        /// <returns>
        /// An array of tuples containing the values, qualities and timestamps in the supplied array of OPC items.
        /// </returns>
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // The output array matches the input one to one, so result i always belongs to
            // argument i; an empty input gives an empty result and creates no exception.
            var count = argumentsArray.Length;
            var results = new DAVtqResult[count];
            for (var index = 0; index < count; index++)
            {
                var argument = argumentsArray[index];
                // The caller's State object is carried into the result so asynchronous callers can
                // match results to requests, and the error is chosen per server descriptor.
                results[index] = new DAVtqResult(argument.State, CreateInnerException(argument.ServerDescriptor));
            }
            return results;
        }

        /// <summary>
        /// Returns an array of value results corresponding to an array of property identifiers.
        /// </summary>
        /// <param name="argumentsArray">An array of property identifiers.</param>
        /// <returns>
        ///   <para>An array of value results corresponding to the supplied array of property identifiers.</para>
        /// </returns>
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            var count = argumentsArray.Length;
            var results = new ValueResult[count];
            for (var index = 0; index < count; index++)
            {
                var argument = argumentsArray[index];
                // Failure is reported inside each result rather than thrown, mirroring how a real
                // client reports per-item errors.
                results[index] = new ValueResult(argument.State, CreateInnerException(argument.ServerDescriptor));
            }
            return results;
        }

        /// <summary>
        /// Writes an array of OPC items.
        /// </summary>
        /// <param name="argumentsArray">Specification of how the Write operation is performed.</param>
        /// <returns>
        /// An array of tuples containing status code information about the write operation for each item in the array.
        /// Individual items in the array may have failed to be written within the larger call.
        /// </returns>
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            var count = argumentsArray.Length;
            var results = new OperationResult[count];
            for (var index = 0; index < count; index++)
            {
                var argument = argumentsArray[index];
                // Writes never reach a server; every element reports the error for its own server.
                results[index] = new OperationResult(argument.State, CreateInnerException(argument.ServerDescriptor));
            }
            return results;
        }

        /// <summary>
        /// Writes an array of OPC item values only.
        /// </summary>
        /// <param name="argumentsArray">Specification of how the Write operation is performed.</param>
        /// <returns>
        /// An array of tuples containing status code information about the write operation for each item in the array.
        /// Individual items in the array may have failed to be written within the larger call.
        /// </returns>
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            var count = argumentsArray.Length;
            var results = new OperationResult[count];
            for (var index = 0; index < count; index++)
            {
                var argument = argumentsArray[index];
                results[index] = new OperationResult(argument.State, CreateInnerException(argument.ServerDescriptor));
            }
            return results;
        }

        public ServerElementCollection BrowseServers([ValueDomain(typeof(BaseLib.ValueDomains.LocationValueDomain))] string location, OpcTechnologies technologies)
        {
            // Browsing for servers succeeds with an empty collection instead of failing, since no
            // server descriptor is available to pick an error.
            return ServerElementCollection.Empty;
        }

        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // Browse operations have no per-item result, so the per-server error is thrown wrapped
            // in an OpcException.
            throw CreateOpcException(serverDescriptor);
        }

        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            throw CreateOpcException(serverDescriptor);
        }

        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        ///   <para>Subscribes multiple items, and returns an array of item subscription handles.</para>
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">An array of item subscription arguments.</param>
        /// <returns>
        ///   <para>An array of item subscription handles.</para>
        /// </returns>
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Create results
            var count = itemSubscriptionArgumentsArray.Length;
            // Handles are returned in the same order as the arguments.
            var itemSubscriptionHandles = new int[count];
            // Event arguments are built under the lock but raised only after it is released, so
            // handlers that call back into this client, for example to unsubscribe, cannot
            // deadlock or re-enter the handle manager mid-update.
            var itemChangedEventArgsArray = new EasyDAItemChangedEventArgs[count];
            lock (_serialize)
            {
                for (var index = 0; index < count; index++)
                {
                    var itemSubscriptionArguments = itemSubscriptionArgumentsArray[index];
                    // A handle is allocated even though the subscription fails, so the caller can
                    // later change or unsubscribe it like a real one.
                    var itemSubscriptionHandle = _handleManager.AllocateHandle(itemSubscriptionArguments);
                    itemSubscriptionHandles[index] = itemSubscriptionHandle;
                    var innerException = CreateInnerException(itemSubscriptionArguments.ServerDescriptor);
                    var itemChangedEventArgs = new EasyDAItemChangedEventArgs(itemSubscriptionArguments)
                    {
                        Exception = innerException,
                    };
                    // Each subscription immediately gets one change notification carrying the
                    // error, which is how subscribers learn of the failure.
                    itemChangedEventArgsArray[index] = itemChangedEventArgs;
                }
            }

            // Invoke events
            var eventHandler = ItemChanged;
            foreach (var itemChangedEventArgs in itemChangedEventArgsArray)
            {
                eventHandler?.Invoke(this, itemChangedEventArgs);
                // The per-subscription callback is called after the shared event, for every item,
                // even when no ItemChanged handler is attached.
                itemChangedEventArgs.Arguments.Callback?.Invoke(this, itemChangedEventArgs);
            }

            return itemSubscriptionHandles;
        }

        /// <summary>
        /// Changes multiple OPC item subscriptions.
        /// </summary>
        /// <param name="argumentsArray">Specification of how the operation is performed.</param>
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            lock (_serialize)
            {
                // Only validates; there is no subscription state to change. The first unknown
                // handle throws, naming its index.
                for (var index = 0; index < argumentsArray.Length; index++)
                {
                    var handle = argumentsArray[index].Handle;
                    // Relies on C# locks being re-entrant, since IsKnownItemSubscriptionHandle
                    // takes the same lock.
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException($"Attempt to change an item subscription using an unknown handle {handle} "+
                            $"at index {index} in failing OPC Data Access client.");
                }
            }
        }

        /// <summary>
        /// Removes OPC item subscriptions corresponding to the supplied sequence of item subscription handles.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Handles to unsubscribe.</param>
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            lock (_serialize)
            {
                // The sequence is materialised once so it is enumerated a single time, and
                // validation and freeing see the same handles.
                var handlesToUnsubscribeArray = handlesToUnsubscribe.ToArray();
                // Validation
                for (var index = 0; index < handlesToUnsubscribeArray.Length; index++)
                {
                    var handle = handlesToUnsubscribeArray[index];
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException($"Attempt to unsubscribe an item subscription using an unknown handle {handle} "+
                            $"at index {index} in failing OPC Data Access client.");
                }
                // Common processing
                foreach (var handle in handlesToUnsubscribeArray)
                    _handleManager.FreeHandle(handle);
            }
        }

        public void UnsubscribeAllItems()
        {
            lock (_serialize)
            {
                _handleManager.FreeAllHandles();
            }
        }

        /// <summary>
        ///   <para>Pulls changes of multiple items.</para>
        /// </summary>
        /// <param name="maximumCount">Maximum number of items to pull.</param>
        /// <param name="millisecondsTimeout">Timeout in milliseconds, or zero for infinite timeout.</param>
        /// <returns>
        ///   <para>An array of new item values or qualities.</para>
        /// </returns>
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
        {
            // Failures are only delivered through events and callbacks, so pulled queues are not
            // supported.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Occurs in the eventing infrastructure when a failure occurs internally within a component.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Occurs when value, quality or timestamp changes for items subscribed by the SubscribeMultipleItems method.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        #endregion

        #region Private Methods

        [NotNull]
        private OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
        {
            // The same per-server error used for item results, wrapped so browse callers see an
            // OpcException.
            return OpcException.Create(CreateInnerException(serverDescriptor));
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates an inner exception dependent on server properties.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <returns>Inner exception.</returns>
        [NotNull]
        protected abstract Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor);

        #endregion

        #region ObjectInvariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
