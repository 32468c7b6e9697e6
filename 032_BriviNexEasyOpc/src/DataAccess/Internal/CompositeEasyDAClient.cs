using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// A composite <see cref="IEasyDAClient"/> object.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class CompositeEasyDAClient : CompositeServiceProvider, IDisposable, IEasyDAClient
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CompositeEasyDAClient()
            : base(BriviNex.BaseLib.Composition.InterfaceCompositorFactory.Instance)
        {
            // The client is resolved before the disposable. Both must be set before any member is
            // used, as the invariant demands.
            UpdateClient();
            // Together with the line above, this sets both fields that the invariants below
            // require.
            UpdateDisposable();
        }

        #region Contract invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every member forwards to _client, so it must always be resolved.
            Contract.Invariant(_client != null);
            // Dispose calls _disposable unconditionally.
            Contract.Invariant(_disposable != null);
        }

        #endregion // Contract invariant

        /// <summary>
        /// Replaced whenever the service providers change, so it is not fixed for the object's
        /// lifetime.
        /// </summary>
        [NotNull]
        private IEasyDAClient _client;

        /// <summary>
        /// The object that receives disposal. It is refreshed with _client when providers change.
        /// </summary>
        [NotNull]
        private IDisposable _disposable;

        #region Implementation of IDisposable (inline)

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // GC.SuppressFinalize is called only after disposal finishes without throwing.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Implementation of IServiceProvider

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <returns>
        /// A service object of the specified <paramref name="serviceType"/>.
        /// </returns>
        /// <param name="serviceType">An object that specifies the type of service object to get. </param>
        public override object GetService(Type serviceType)
        {
            // A null type is rejected before the checks for specific types.
            NoContract.RequiresNotNull(serviceType, "serviceType");

            // The composite answers for itself, so callers dispose it, not a component behind it.
            if (serviceType == typeof(IDisposable))
                return this;

            // The composite answers for itself, so callers keep routing through it even when its
            // component changes.
            if (serviceType == typeof(IEasyDAClient))
                return this;

            // Any other type goes to the composed service providers.
            return base.GetService(serviceType);
        }

        #endregion // Implementation of IServiceProvider

        #region IEasyDAClient Members

        /// <summary>
        /// For a particular subscription handle range instance, determines if the particular subscription handle
        /// is known (handled) by this component instance.
        /// </summary>
        /// <value>
        /// Handle ranges.
        /// </value>
        public IEnumerable<Int32Range> HandleRanges
        {
            // These are the component's ranges, so they change when the providers change.
            get { return _client.HandleRanges; }
        }

        /// <summary>
        /// State that specifies which OPC technologies are supported or licensed for by this component instance.
        /// </summary>
        public OpcTechnologies SupportedTechnologies
        {
            // Reports what the current component supports, not a fixed value.
            get { return _client.SupportedTechnologies; }
        }

        /// <summary>
        /// Determines if the particular subscription handle is known (handled) by this component instance.
        /// </summary>
        /// <param name="handle">
        /// Subscription handle.
        /// </param>
        /// <returns>
        /// True if the handle is known; otherwise false.
        /// </returns>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Whether a handle is known depends on the component at the time of the call. Handles
            // from an earlier component may stop being recognised after the providers change.
            return _client.IsKnownItemSubscriptionHandle(handle);
        }

        /// <summary>
        /// Reads VTQ (Value, Timestamp, and Quality) of multiple OPC items.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments that specify the existing servers and items to be read.</param>
        /// <returns>An array of results.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Arguments go through unchecked. The component validates them and decides what
            // happens on null.
            return _client.ReadMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Reads multiple item values.
        /// </summary>
        /// <param name="argumentsArray">
        /// Array of arguments.
        /// </param>
        /// <returns>
        /// Array of results.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BriviNex.BaseLib.OperationModel.ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            return _client.ReadMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Gets multiple property values.
        /// </summary>
        /// <param name="argumentsArray">
        /// Array of arguments.
        /// </param>
        /// <returns>
        /// Array of results.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BriviNex.BaseLib.OperationModel.ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            return _client.GetMultiplePropertyValues(argumentsArray);
        }

        /// <summary>
        /// Writes VTQ (Value, Timestamp, and Quality) to multiple OPC items.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments that specify the existing server and items to be written to, and the values to write.</param>
        /// <returns>An array of operation results.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BriviNex.BaseLib.OperationModel.OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            return _client.WriteMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Writes VTQ (Value, Timestamp, and Quality) to multiple OPC items.
        /// </summary>
        /// <param name="argumentsArray">Array of arguments that specify the existing server and items to be written to, and the values to write.</param>
        /// <returns>An array of operation results.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BriviNex.BaseLib.OperationModel.OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            return _client.WriteMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Browses (enumerates) available OPC servers on the specified location.
        /// </summary>
        /// <param name="location">Location to be browsed. Currently, only an empty string or null is supported,
        /// signifying the local computer.</param>
        /// <param name="technologies">Requested OPC technologies.</param>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            return _client.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Browses (replies with the subtree) an OPC address space on the specified server, starting at the specified node.
        /// </summary>
        /// <param name="serverDescriptor">
        /// IDentifies the server.
        /// </param>
        /// <param name="parentNodeDescriptor">
        /// Descriptor of the parent node. If this parameter is null or empty, the root node is used.
        /// </param>
        /// <param name="browseParameters">
        /// Browse parameters.
        /// </param>
        /// <returns>
        /// The subtree of the address space - the node comprising the root of the sub-tree, and all its
        /// descendant nodes.
        /// </returns>
        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            return _client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Gets the native access paths for the specified item node.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the node whose access paths will be retrieved.
        /// </param>
        /// <returns>
        /// Access paths.
        /// </returns>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return _client.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Gets the properties, if any, for the specified address space node.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Server descriptor.
        /// </param>
        /// <param name="nodeDescriptor">
        /// Descriptor of the node whose properties will be retrieved.
        /// </param>
        /// <returns>
        /// An array of <see cref="DAPropertyElement"/> structures, each identifying and providing details
        /// for the respective property.
        /// </returns>
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return _client.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Subscribes to item change notifications for multiple items.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">
        /// Array of item subscription arguments.
        /// </param>
        /// <returns>
        /// Array of item subscription handles that identify the individual subscriptions.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // The handles come from the component, so they belong to its handle ranges.
            return _client.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        /// <summary>
        /// Changes item subscription group attributes of multiple existing item subscriptions.
        /// </summary>
        /// <param name="argumentsArray">
        /// Array of arguments.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            _client.ChangeMultipleItemSubscriptions(argumentsArray);
        }

        /// <summary>
        /// Unsubscribes multiple item change notification subscriptions.
        /// </summary>
        /// <param name="handlesToUnsubscribe">
        /// Array containing the handles of item subscriptions that need to be unsubscribed.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            _client.UnsubscribeMultipleItems(handlesToUnsubscribe);
        }

        /// <summary>
        /// Unsubscribes from all item change notifications.
        /// </summary>
        public void UnsubscribeAllItems()
        {
            // Only the subscriptions of the current component are removed.
            _client.UnsubscribeAllItems();
        }

        /// <summary>
        /// Pulls for the next single item change notification.
        /// Note that item changes notifications are pulled in one by one, and no change notifications are lost.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout (in milliseconds). If no item change notification is available within the time-out period, this
        /// function raises <see cref="OpcTimeoutException"/>.
        /// </param>
        /// <returns>
        /// The pulled item change notification.
        /// </returns>
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // Pulling behaviour, including timeout and NotSupportedException, is decided by the
            // component.
            return _client.PullItemChanged(millisecondsTimeout);
        }

        /// <summary>
        /// Pulls for the next multiple item change notification.
        /// Note that item changes notifications are pulled in one by one, and no change notifications are lost.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Timeout (in milliseconds). If no item change notification is available within the time-out period, this
        /// function raises <see cref="OpcTimeoutException"/>.
        /// </param>
        ///  <returns>
        /// The pulled item change notifications.
        /// </returns>
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            return _client.PullMultipleItemChanges(millisecondsTimeout);
        }


        /// <summary>
        /// Raised for item change notifications.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        #endregion // IEasyDAClient Members


        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// Determines whether the method is called from the <see cref="IDisposable.Dispose()"/>
        /// method (true) or from the finalizer (false).
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Other objects are touched only on an explicit Dispose. On the finalizer path nothing
            // is done.
            if (disposing)
            {
                // Disposes whatever component is current at this moment.
                _disposable.Dispose();
            }
        }

        /// <summary>
        /// Called when service providers collection has been changed,
        /// that is, some services are now possibly different.
        /// </summary>
        protected override void OnServiceProvidersChanged()
        {
            // The base class updates its providers first, so that the lookups below see the new
            // set.
            base.OnServiceProvidersChanged();
            // The client is looked up again and then the disposable, so both track the new
            // providers together.
            UpdateClient();
            UpdateDisposable();
        }

        /// <summary>
        /// Checks its arguments only and has no other effect.
        /// </summary>
        private void ClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            // The sender and failure arguments must not be null.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
        }

        /// <summary>
        /// Checks its arguments only and has no other effect.
        /// </summary>
        private void ClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(itemChangedEventArgs, "itemChangedEventArgs");
        }
    }
}
