#nullable enable
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    /// <summary>
    /// A forwarding easy OPC Data Access client that forwards the calls to the OPC Data Access client wrapped in property <see cref="InnerClient"/>.
    /// </summary>
    /// <remarks>
    /// <para>Use the forwarding classes as a starting point when implementing wrappers (decorators) of OPC DA clients,
    /// that is, client classes that internally use an inner client that does most of the work,
    /// and add extra behavior in specific places.</para>
    /// <para>The forwarding classes implement all instance methods provided in <see cref="IEasyDAClient"/>
    /// by calling the corresponding method of the inner client. When a performance-sensitive method (such as
    /// <see cref="ReadMultipleItems"/> or <see cref="WriteMultipleItems"/>) is called repeatedly,
    /// it is always recommended to operate on an array of arguments (such as by using the <see cref="ReadMultipleItems"/>
    /// method) rather than on individual arguments. This is why the forwarding classes only contain methods
    /// that operate on arrays of arguments, except one method: <see cref="PullMultipleItemChanges"/>.</para>
    /// <para>The inner client can be any implementation of <see cref="IEasyDAClient"/>.</para>
    ///
    /// </remarks>
    [DisplayName("Forwarding Easy OPC-DA Client")]
    internal class ForwardingEasyDAClient :
        IDisposable,
        IEasyDAClient

    {
        #region Construction and Destruction

        /// <summary>
        /// Performs cleanup related to the component.
        /// </summary>
        /// <remarks>
        /// This method performs cleanup as part of the component's <see cref="IDisposable.Dispose"/>
        /// implementation. If Dispose wasn't called, this method is called from the
        /// component's run-time finalizer.
        /// </remarks>
        ~ForwardingEasyDAClient()
        {
            // Runs from the finalizer with disposing false, so the inner client is neither touched
            // nor disposed here.
            Dispose(false);
        }

        /// <summary>
        /// Initializes a new instance that forwards the functionality to the specified inner client.
        /// </summary>
        /// <param name="innerClient">Inner client to which the functionality is forwarded.</param>
        public ForwardingEasyDAClient([NotNull] IEasyDAClient innerClient)
        {
            // The setter hooks the inner client's events, so from construction onward its
            // notifications are forwarded through this wrapper.
            InnerClient = innerClient;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Inner client to which the functionality is forwarded.
        /// </summary>
        [Description("Inner client to which the functionality is forwarded.")]
        [DisplayName("Inner Client")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IEasyDAClient InnerClient
        {
            get
            {
                return _innerClient;
            }
            protected set
            {
                // Setting the same instance again is ignored so handlers are not subscribed twice
                // and events are not raised twice.
                if (ReferenceEquals(value, _innerClient))
                    return;
                // Unhook the previous inner client.
                if (HasInnerClient())
                    UnhookInnerClientEvents();
                // Remember the value.
                _innerClient = value;
                // Hook the new inner client.
                _innerClient.EventingFailure += InnerClientOnEventingFailure;
                // Handlers are removed from the old client before the new one is stored; otherwise
                // the old client would keep this wrapper alive and keep raising events through it.
                _innerClient.ItemChanged += InnerClientOnItemChanged;
            }
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Performs cleanup related to the component.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once cleanup has run, the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion // Dispose pattern for proper object disposal

        #region Implementation of IServiceProvider

        /// <summary>
        /// Used internally by the framework.
        /// </summary>
        [CanBeNull]
        object? IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // Checked here as well because GetService is virtual; this keeps the interface answer
            // even if an override changes that method.
            if (serviceType==typeof(IEasyDAClient))
                return this;
            return GetService(serviceType);
        }

        #endregion

        #region Private Constants and Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        #endregion

        #region Private Methods

        private bool HasInnerClient()
        {
            // The field starts as null until the constructor assigns it, even though it is
            // declared non-nullable; this check covers that first assignment.
            return _innerClient is not null;
        }

        #endregion

        #region Private Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyDAClient _innerClient = default!;

        #endregion

        #region Implementation of IEasyDAClient

        /// <summary>
        /// Gives the queue capacity used by the operation <see cref="PullMultipleItemChanges"/>.
        /// </summary>
        public int PullItemChangedQueueCapacity
        {
            // No queue is kept locally; capacity lives entirely in the inner client.
            get { return InnerClient.PullItemChangedQueueCapacity; }
            set { InnerClient.PullItemChangedQueueCapacity = value; }
        }

        /// <summary>
        /// Gets the OPC technologies supported.
        /// </summary>
        [Description("Gets the OPC technologies supported.")]
        [DisplayName("Supported Technologies")]
        public virtual OpcTechnologies SupportedTechnologies
        {
            // A wrapper supports exactly what its inner client supports unless a subclass
            // overrides this.
            get { return InnerClient.SupportedTechnologies; }
        }

        /// <summary>
        /// Gets item subscription arguments made from the specified handle.
        /// </summary>
        /// <returns>
        /// Item subscription arguments.
        /// </returns>
        /// <param name="handle">An item subscription handle.</param>
        [Pure] // This states that the method neither modifies state nor depends on mutable state.
        public virtual EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            // Handles are the inner client's handles; a wrapper that issues its own handles must
            // override this and related methods together.
            return InnerClient.GetItemSubscriptionArguments(handle);
        }

        /// <summary>
        /// Tests whether the specified handle is a known item subscription handle.
        /// </summary>
        /// <returns>
        /// Value indicating whether the specified handle is a known item subscription handle.
        /// </returns>
        /// <param name="handle">Item subscription handle.</param>
        [Pure] // This states that the method neither modifies state nor depends on mutable state.
        public virtual bool IsKnownItemSubscriptionHandle(int handle)
        {
            return InnerClient.IsKnownItemSubscriptionHandle(handle);
        }

        /// <summary>
        /// Reads an array of OPC items.
        /// </summary>
        /// <param name="argumentsArray">Specification of how the Read operation is performed.</param>
        /// <returns>
        /// An array of tuples containing the values, qualities and timestamps in the supplied array of OPC items.
        /// </returns>
        public virtual DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            return InnerClient.ReadMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Returns an array of value results corresponding to an array of property identifiers.
        /// </summary>
        /// <param name="argumentsArray">An array of property identifiers.</param>
        /// <returns>
        ///   <para>An array of value results corresponding to the supplied array of property identifiers.</para>
        /// </returns>
        public virtual ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            return InnerClient.GetMultiplePropertyValues(argumentsArray);
        }

        /// <summary>
        /// Writes an array of OPC items.
        /// </summary>
        /// <param name="argumentsArray">Specification of how the Write operation is performed.</param>
        /// <returns>
        /// An array of tuples containing status code information about the write operation for each item in the array.
        /// Individual items in the array may have failed to be written within the larger call.
        /// </returns>
        public virtual OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            return InnerClient.WriteMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Writes an array of OPC item values only.
        /// </summary>
        /// <param name="argumentsArray">Specification of how the Write operation is performed.</param>
        /// <returns>
        /// An array of tuples containing status code information about the write operation for each item in the array.
        /// Individual items in the array may have failed to be written within the larger call.
        /// </returns>
        public virtual OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            return InnerClient.WriteMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Gets a collection of OPC servers.
        /// </summary>
        /// <param name="location">Host name to query.</param>
        /// <param name="technologies">OPC technologies to include in the collection.</param>
        /// <returns>
        /// A collection of OPC servers.
        /// </returns>
        public virtual ServerElementCollection BrowseServers([ValueDomain(typeof(BaseLib.ValueDomains.LocationValueDomain))]
                                                     string location, OpcTechnologies technologies)
        {
            return InnerClient.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Gets nodes at a specified parent node position of an OPC server.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <param name="parentNodeDescriptor">Descriptor of a parent node.</param>
        /// <param name="browseParameters">A set of properties that affect the semantics of the browse operation.</param>
        /// <returns>
        /// A collection of nodes.
        /// </returns>
        public virtual DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            return InnerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Gets all valid accesses paths for the specified node.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <param name="nodeDescriptor">Node to browse.</param>
        /// <returns>
        /// An array of access pathstrings. An empty array means that the node cannot
        /// be accessed using an access path.
        /// </returns>
        public virtual string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return InnerClient.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Browses properties for a specified node.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <param name="nodeDescriptor">Node to browse.</param>
        /// <returns>
        /// A collection of properties.
        /// </returns>
        public virtual DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return InnerClient.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        ///   <para>Subscribes multiple items, and returns an array of item subscription handles.</para>
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">An array of item subscription arguments.</param>
        /// <returns>
        ///   <para>An array of item subscription handles.</para>
        /// </returns>
        public virtual int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Handles come from the inner client as they are; change and unsubscribe calls must
            // pass those same values back.
            return InnerClient.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        /// <summary>
        ///   <para>Changes multiple OPC item subscriptions.</para>
        /// </summary>
        /// <param name="argumentsArray">Specification of how the operation is performed.</param>
        public virtual void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            InnerClient.ChangeMultipleItemSubscriptions(argumentsArray);
        }

        /// <summary>
        /// Removes OPC item subscriptions corresponding to the supplied sequence of item subscription handles.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Handles to unsubscribe.</param>
        public virtual void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            InnerClient.UnsubscribeMultipleItems(handlesToUnsubscribe);
        }

        /// <summary>
        /// Unsubscribes all previous item subscriptions.
        /// </summary>
        public virtual void UnsubscribeAllItems()
        {
            InnerClient.UnsubscribeAllItems();
        }

        /// <summary>
        ///   <para>Pulls changes of multiple items.</para>
        /// </summary>
        /// <param name="maximumCount">Maximum number of items to pull.</param>
        /// <param name="millisecondsTimeout">Timeout in milliseconds, or zero for infinite timeout.</param>
        /// <returns>
        ///   <para>An array of new item values or qualities.</para>
        /// </returns>
        /// <exclude/>
        public virtual EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
        {
            return InnerClient.PullMultipleItemChanges(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Occurs when value, quality or timestamp changes for items subscribed by the SubscribeMultipleItems method.
        /// </summary>
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        [DisplayName("Item Changed")]
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler? ItemChanged;

        /// <summary>
        /// Occurs in the eventing infrastructure when a failure occurs internally within a component.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DisplayName("Eventing Failure")]
        [field: NonSerialized]
        public event FailureEventHandler? EventingFailure;

        #endregion // Implementation of IEasyDAClient

        #region Public Methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return GetType().Name;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Performs cleanup related to the component.
        /// </summary>
        /// <param name="disposing">
        /// Value indicating whether the method is being called from <see cref="Dispose()"/> rather than from the finalizer.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Dispose may be called more than once, including from the finalizer after an explicit
            // call; only the first call does any work.
            if (_disposed)
                return;
            // Call the inner-dispose pattern method.
            InnerDispose(disposing);
            // The flag is set only after InnerDispose returns, so if InnerDispose throws, a later
            // call will try again.
            _disposed = true;
        }

        /// <summary>
        /// Disposes the inner client, if it is disposable.
        /// </summary>
        protected virtual void DisposeInnerClient()
        {
            (InnerClient as IDisposable)?.Dispose();
        }

        /// <summary>
        /// Gets the specified type of service.
        /// </summary>
        /// <param name="serviceType">Type of service to return.</param>
        /// <returns>An instance of the service, or a null reference (<b>Nothing</b> in Visual Basic)
        /// if there is no service object of type serviceType.</returns>
        [CanBeNull]
        protected virtual object? GetService([NotNull] Type serviceType)
        {
            if (serviceType==typeof(IDisposable))
                return this;
            if (serviceType==typeof(IEasyDAClient))
                return this;
            // Unknown service types are delegated to the inner client, so services of any wrapped
            // layer remain reachable through the outermost one.
            return InnerClient.GetService(serviceType);
        }

        /// <summary>
        /// Handles the <see cref="IEasyDAClient.EventingFailure"/> event raised by <see cref="InnerClient"/> which
        /// forwards it inside the signature expressed by the <see cref="EventingFailure"/> event.
        /// </summary>
        /// <param name="sender">Standard event handler parameter.</param>
        /// <param name="failureEventArgs">Standard event handler parameter.</param>
        protected virtual void InnerClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            // The event is re-raised with this wrapper as sender, so subscribers see the wrapper
            // rather than the inner client.
            InvokeEventingFailureEventHandler(EventingFailure, failureEventArgs);
        }

        /// <summary>
        /// Handles the <see cref="IEasyDAClient.ItemChanged"/> event raised by <see cref="InnerClient"/> which
        /// forwards it inside the signature expressed by the <see cref="ItemChanged"/> event.
        /// </summary>
        /// <param name="sender">Standard event handler parameter.</param>
        /// <param name="itemChangedEventArgs">Standard event handler parameter.</param>
        protected virtual void InnerClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            // Only the ItemChanged event is re-raised here; per-subscription callbacks are not
            // called again, since the inner client already invokes them.
            InvokeItemChangedEventHandler(ItemChanged, itemChangedEventArgs);
        }

        /// <summary>
        /// Performs the inner part of cleanup related to the component.
        /// </summary>
        /// <param name="disposing">
        /// Value indicating whether the method is being called from <see cref="Dispose()"/> rather than from the finalizer.
        /// </param>
        protected virtual void InnerDispose(bool disposing)
        {
            // Nothing is done on the finalizer path, because the inner client may already have
            // been finalized.
            if (disposing)
            {
                // Unhook to inner client events
                UnhookInnerClientEvents();
                // Do the work
                DisposeInnerClient();
            }
        }

        /// <summary>
        /// Invokes the specified <see cref="FailureEventHandler"/> event to notify about an eventing failure.
        /// </summary>
        /// <param name="eventingFailureEventHandler">
        /// Function of event handler that is <see cref="FailureEventHandler"/> type, and corresponds to the event
        /// raised when a failure occurs in the eventing infrastructure of a component.
        /// </param>
        /// <param name="failureEventArgs">Standard event handler parameter.</param>
        /// <exclude/>
        protected virtual void InvokeEventingFailureEventHandler([CanBeNull] FailureEventHandler? eventingFailureEventHandler,
            [NotNull] FailureEventArgs failureEventArgs)
        {
            eventingFailureEventHandler?.Invoke(this, failureEventArgs);
        }

        /// <summary>
        /// Invoked the specified <see cref="EasyDAItemChangedEventHandler"/> both for the <see cref="ItemChanged"/>
        /// event and the callback provided in subscription arguments.
        /// </summary>
        /// <param name="itemChangedEventArgs">Standard event handler parameter.</param>
        protected void InvokeItemChangedEventAndCallback([NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            InvokeItemChangedEventHandler(ItemChanged, itemChangedEventArgs);
            // For subclasses that raise notifications themselves: both the shared event and the
            // subscription's own callback are invoked, in that order.
            InvokeItemChangedEventHandler(itemChangedEventArgs.Arguments.Callback, itemChangedEventArgs);
        }

        /// <summary>
        /// Invoked the specified event handler of type <see cref="EasyDAItemChangedEventHandler"/>, corresponded
        /// to the the event raised for the items subscribed by the SubscribeMultipleItems methods
        /// of the <see cref="IEasyDAClient"/> interface.
        /// This method can then be called from both an event handler and a callback method.
        /// </summary>
        /// <param name="itemChangedEventHandler">The event handler that value, quality or timestamp
        /// changes for items subscribed by the SubscribeMultipleItems method.
        /// method.</param>
        /// <param name="itemChangedEventArgs">Standard event handler parameter.</param>
        protected virtual void InvokeItemChangedEventHandler([CanBeNull] EasyDAItemChangedEventHandler? itemChangedEventHandler,
            [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            if (itemChangedEventHandler is not null)
                itemChangedEventHandler(this, itemChangedEventArgs);
        }

        #endregion

        #region ObjectInvariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void UnhookInnerClientEvents()
        {
            // Removing handlers that were never added is harmless, so this is safe to call on a
            // client that was never hooked.
            _innerClient.EventingFailure -= InnerClientOnEventingFailure;
            _innerClient.ItemChanged -= InnerClientOnItemChanged;
        }

        #endregion // ObjectInvariant
    }
}
