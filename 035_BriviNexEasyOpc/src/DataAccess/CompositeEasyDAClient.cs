/*
 * Implements IEasyDAClient as a thin shell over a composed set of service providers. Each
 * IEasyDAClient method and property passes its arguments unchanged to the _client instance and
 * returns that client's result as is. The constructor hands InterfaceCompositorFactory.Instance to
 * the CompositeServiceProvider base and then calls UpdateClient. OnServiceProvidersChanged calls
 * UpdateClient again, so _client follows the provider set whenever it changes. GetService answers
 * requests for IEasyDAClient with this object itself and passes every other type to the base
 * provider.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Provides a "carcass" of the &lt;see cref="IEasyDAClient"/&gt; interface for composition that delegates
    /// all functionality implementation to service providers.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class CompositeEasyDAClient : CompositeServiceProvider, IEasyDAClient, IServiceProvider
    {
        /// <summary>
        /// Target of every forwarded call. The contract invariant requires it to be non-null, so
        /// UpdateClient must assign it during construction and every later reassignment must keep
        /// it non-null.
        /// </summary>
        [NotNull]
        private IEasyDAClient _client;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeEasyDAClient"/> class.
        /// </summary>
        public CompositeEasyDAClient()
            : base(InterfaceCompositorFactory.Instance)
        {
            // Runs after the base constructor has set up composition with the compositor factory,
            // so the provider state already exists when _client is first assigned. Without this
            // call _client would stay null and break the invariant.
            UpdateClient();
        }

        // Object invariant
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable ExpressionIsAlwaysNull
            System.Diagnostics.Contracts.Contract.Invariant(_client != null);
            // ReSharper restore ExpressionIsAlwaysNull
        }

        #region Implementation of IServiceProvider

        /// <summary>
        /// Gets the specified service.
        /// </summary>
        /// <param name="serviceType">Type of the service.</param>
        /// <returns>An <see cref="object"/> that implements the requested service; returns <b>null</b> if the
        /// service interface is not supported.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="serviceType"/> is <b>null</b>.</exception>
        public override object GetService(Type serviceType)
        {
            // Contracts
            NoContract.RequiresNotNull(serviceType, "serviceType");

            // The serviceType specifies what kind of interface is to be provided.
            if (serviceType == typeof(IEasyDAClient))
            {
                // We support the interface directly.
                return this;
            }

            // Try whether the service provider can provide the interface
            return base.GetService(serviceType);
        }

        #endregion

        #region Implementation of IEasyDAClient

        public IEnumerable<Int32Range> HandleRanges
        {
            // Read from whichever client UpdateClient last assigned, so the value can differ
            // before and after the service providers change.
            get { return _client.HandleRanges; }
        }

        public OpcTechnologies SupportedTechnologies
        {
            // Reports the current client's technologies only. No member of this class filters or
            // validates calls against this value.
            get { return _client.SupportedTechnologies; }
        }

        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Answered by the current client alone. A handle obtained before UpdateClient replaced
            // the client is judged by the new client.
            return _client.IsKnownItemSubscriptionHandle(handle);
        }

        // ----------------------------------------------------------------------
        // Item Value Read
        // ----------------------------------------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // The array reaches the client without a null or length check here, which is why
            // CA1062 is suppressed. Empty or null input, and the order of the results, are handled
            // by the client.
            return _client.ReadMultipleItems(argumentsArray);
        }

        // ----------------------------------------------------------------------
        // Item Value Read (Convenience)
        // ----------------------------------------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            // Same pass-through as ReadMultipleItems. Any conversion from full results to values
            // happens in the client.
            return _client.ReadMultipleItemValues(argumentsArray);
        }

        // ----------------------------------------------------------------------
        // Property Value Read
        // ----------------------------------------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Forwarded without checks. Each result's position and content are whatever the client
            // returns.
            return _client.GetMultiplePropertyValues(argumentsArray);
        }

        // ----------------------------------------------------------------------
        // Item Value Write
        // ----------------------------------------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // Write requests go to the client as given, and the per-item results come back
            // unchanged.
            return _client.WriteMultipleItems(argumentsArray);
        }

        // ----------------------------------------------------------------------
        // Item Value Write (Convenience)
        // ----------------------------------------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Same pass-through as WriteMultipleItems, for value-only arguments.
            return _client.WriteMultipleItemValues(argumentsArray);
        }

        // ----------------------------------------------------------------------
        // Browsing
        // ----------------------------------------------------------------------

        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // The location and the technology flags are passed unchanged. No narrowing by
            // SupportedTechnologies happens here.
            return _client.BrowseServers(location, technologies);
        }

        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // All three descriptors go to the client as given, including any null parent node.
            return _client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // Delegated unchanged to the current client.
            return _client.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // Delegated unchanged to the current client.
            return _client.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        // ----------------------------------------------------------------------
        // Item Subscriptions
        // ----------------------------------------------------------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Handles come from the current client. Later change and unsubscribe calls go to
            // whichever client is current at that time, so the handles only match while the
            // provider set stays the same.
            return _client.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            // Forwarded with no check that the handles were issued by the current client.
            _client.ChangeMultipleItemSubscriptions(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // The handle sequence is passed as is, so duplicates or unknown handles are left to
            // the client.
            _client.UnsubscribeMultipleItems(handlesToUnsubscribe);
        }

        public void UnsubscribeAllItems()
        {
            // Affects only subscriptions known to the current client.
            _client.UnsubscribeAllItems();
        }

        // ----------------------------------------------------------------------
        // Item Subscription Results
        // ----------------------------------------------------------------------

        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // The timeout is forwarded unchanged, so the meaning of zero, negative or infinite
            // values is decided by the client.
            return _client.PullItemChanged(millisecondsTimeout);
        }

        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // Same timeout rule as PullItemChanged; the array returned is the client's own.
            return _client.PullMultipleItemChanges(millisecondsTimeout);
        }

        /// <summary>
        /// Signature matches FailureEventHandler. It checks both arguments for null through
        /// ContractUtils and does nothing further with them.
        /// </summary>
        private void ClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            // Contracts
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
        }

        /// <summary>
        /// The actual event sink for the <see cref="ItemChanged"/> event of the client component interface.
        /// </summary>
        /// <param name="sender">Event <paramref name="sender"/>.</param>
        /// <param name="itemChangedEventArgs">The event arguments.</param>
        protected void ClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            // Contracts
            ContractUtils.RequiresNotNull(sender, "sender");
            // Like ClientOnEventingFailure, the body only validates its arguments and does nothing
            // more with them.
            ContractUtils.RequiresNotNull(itemChangedEventArgs, "itemChangedEventArgs");
        }

        /// <summary>
        /// NonSerialized on the backing field keeps subscribed handlers out of serialized state,
        /// the same as for ItemChanged.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        #endregion

        /// <summary>
        /// Called when the service provider (or all service providers) change.
        /// </summary>
        /// <remarks>
        /// After calling the base method, it calls the <see cref="UpdateClient"/> method which obtains
        /// the client component instance.
        /// </remarks>
        protected override void OnServiceProvidersChanged()
        {
            // The base runs first so that its handling of the new provider set is complete before
            // the client is looked up again.
            base.OnServiceProvidersChanged();
            // Reassigns _client after every provider change, so all forwarded calls made after
            // this point reach the newly composed client.
            UpdateClient();
        }
    }
}
