using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.UA.Filtering;

namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// An OPC-UA read-only model provider that provides the information in runtime by interrogating the OPC-UA servers.<br/>
    /// </summary>
    [ComVisible(false)]
    [DisplayName(@"OPC-UA Client Read-Only Model Provider")]
    [Description(@"An OPC-UA read-only model provider that provides the information in runtime by interrogating the OPC-UA servers.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [BriviNex.BaseLib.Annotations.Designable]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAClientReadOnlyModelProvider : IUAReadOnlyModelProvider
    {
        #region Construction and Destruction

        /// <summary>
        /// Default constructor.<br/>
        /// </summary>
        public UAClientReadOnlyModelProvider()
            : this(DefaultClient)
        {
        }

        /// <summary>
        /// Constructor that takes custom client.<br/>
        /// </summary>
        /// <param name="client">Client object to be used by the model provider.</param>
        public UAClientReadOnlyModelProvider([NotNull] IEasyUAClient client)
        {
            // Rejects a null client before anything is stored, so Client is never null after
            // construction.
            Always.RequiresNotNull(client, nameof(client));
            Client = client;
            // Connection monitoring is an optional service; when the client does not offer it, no
            // offline or reconnect updates are raised.
            var clientConnectionMonitoring = client.GetService<IEasyUAClientConnectionMonitoring>();
            if (clientConnectionMonitoring is not null)
            {
                // The handler goes through a weak-handler mimic so that the client's event does
                // not by itself keep this provider alive.
                var weakEventHandlerMimic = new WeakEventHandlerMimic<EasyUAServerConditionChangedEventArgs>(ClientOnServerConditionChanged);
                clientConnectionMonitoring.ServerConditionChanged += weakEventHandlerMimic.Handler;
                // The mimic gets its own removal action so that it can detach from the client
                // event without holding a reference back to this provider.
                weakEventHandlerMimic.RemoveHandlerAction = _ => clientConnectionMonitoring.ServerConditionChanged -= weakEventHandlerMimic.Handler;
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Default client.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static IEasyUAClient DefaultClient
        {
            // Every read returns the same EasyUAClientCore, so parameterless constructor calls
            // share one client instead of each making its own.
            get { return LazyDefaultClient.Value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<IEasyUAClient> LazyDefaultClient =
            new Lazy<IEasyUAClient>(() => new EasyUAClientCore());


        /// <summary>
        /// The endpoint subscription handle.<br/>
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Dictionary<(UAEndpointDescriptor endpointDescriptor, bool weak), (int count, int handle)> _endpointSubscriptionCountAndHandleDictionary = new();

        #endregion

        #region Public Properties

        /// <summary>
        /// The client object used to access the OPC-UA servers.<br/>
        /// </summary>
        [DisplayName(@"Client")]
        [Description(@"The client object used to access the OPC-UA servers.")]
        [NotNull]
        public IEasyUAClient Client { [UsedImplicitly] get; }
        #endregion

        #region IUAReadOnlyModelProvider members

        /// <summary>
        /// Executes the <see cref="IEasyUAClient.BrowseOne(UAEndpointDescriptor, UANodeDescriptor, UABrowseParameters)"/> method on the underlying UA-Client object.
        /// This method is used to exctract information about the address space
        /// from the OPC-UA servers.<br/>
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node descriptor.
        /// </param>
        /// <param name="browseParameters">
        /// Information that specifies the browsing scope and result the nodes to return in the browse operation.
        /// </param>
        /// <returns>
        /// The result of the operation.<br/>
        /// The property <see cref="OperationModel.UANodeElementCollectionResult.AdditionalResult"/> relays UA-specific information.
        /// </returns>
        /// <seealso cref="IEasyUAClient.BrowseOne(UAEndpointDescriptor, UANodeDescriptor, UABrowseParameters)"/>
        public UANodeElementCollectionResult Browse(UAModelNodeDescriptor modelNodeDescriptor, UABrowseParameters browseParameters)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));
            return Client.BrowseOne(modelNodeDescriptor.EndpointDescriptor, modelNodeDescriptor.NodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Executes the <see cref="IEasyUAClientExtension2.ReadDataType(IEasyUAClient, UAEndpointDescriptor, UANodeDescriptor)"/> method on the underlying UA-Client object.
        /// This method is used to exctract information about the address space
        /// from the OPC-UA servers.<br/>
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node descriptor.
        /// </param>
        /// <returns>
        /// The result of the operation.
        /// </returns>
        /// <seealso cref="IEasyUAClientExtension2.ReadDataType(IEasyUAClient, UAEndpointDescriptor, UANodeDescriptor)"/>
        public ValueResult<UANodeId> GetDataTypeId(UAModelNodeDescriptor modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            return ValueResult.PerformOperation(() =>
                Client.ReadDataType(modelNodeDescriptor.EndpointDescriptor,
                    modelNodeDescriptor.NodeDescriptor));
        }

        /// <summary>
        /// Executes the <see cref="IEasyUAClientExtension2.ReadValueRank(IEasyUAClient, UAEndpointDescriptor, UANodeDescriptor)"/> method on the underlying UA-Client object.
        /// This method is used to exctract information about the address space
        /// from the OPC-UA servers.<br/>
        /// </summary>
        /// <param name="modelNodeDescriptor">
        /// Model node descriptor.
        /// </param>
        /// <returns>
        /// The result of the operation.
        /// </returns>
        /// <seealso cref="IEasyUAClientExtension2.ReadValueRank(IEasyUAClient, UAEndpointDescriptor, UANodeDescriptor)"/>
        public ValueResult<int> GetValueRank(UAModelNodeDescriptor modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            return ValueResult.PerformOperation(() =>
                Client.ReadValueRank(modelNodeDescriptor.EndpointDescriptor,
                    modelNodeDescriptor.NodeDescriptor));
        }

        /// <inheritdoc/>
        public bool IsModelNode(UAModelNodeDescriptor modelNodeDescriptor)
        {
            Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
            return true;
        }

        /// <inheritdoc/>
        public void SubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            lock (_endpointSubscriptionCountAndHandleDictionary)
            {
                // Key is the endpoint plus the weak flag, so weak and strong subscriptions to one
                // endpoint are counted and subscribed separately.
                if (_endpointSubscriptionCountAndHandleDictionary.TryGetValue((endpointDescriptor, weak),
                        out var tuple))
                {
                    // A repeated subscribe only raises the count and keeps the existing server
                    // subscription handle.
                    _endpointSubscriptionCountAndHandleDictionary[(endpointDescriptor, weak)] = (tuple.count + 1, tuple.handle);
                    return;
                }
                // Only the first subscribe for a key reaches the server; if it throws, no entry is
                // added and the count stays unchanged.
                var subscriptionHandle = InternalSubscribeEndpoint(endpointDescriptor, weak);
                _endpointSubscriptionCountAndHandleDictionary[(endpointDescriptor, weak)] = (1, subscriptionHandle);
            }
        }

        /// <inheritdoc/>
        public void UnsubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            lock (_endpointSubscriptionCountAndHandleDictionary)
            {
                // Unsubscribing a key that was never subscribed, or one already released, throws
                // rather than being ignored.
                if (!_endpointSubscriptionCountAndHandleDictionary.TryGetValue((endpointDescriptor, weak), out var tuple)) 
                    throw new InvalidOperationException(
                        $"Cannot unsubscribe endpoint from OPC UA client read-only model provider that is not subscribed: {endpointDescriptor}.")
                        .SetErrorId("BriviNex.{174F4923}");
                // The last release removes the entry before the server unsubscribe, so the key
                // counts as unsubscribed even if the client call throws.
                if (tuple.count == 1)
                {
                    _endpointSubscriptionCountAndHandleDictionary.Remove((endpointDescriptor, weak));
                    InternalUnsubscribeEndpoint(tuple.handle);
                }
                else
                {
                    // Three subscribes followed by one unsubscribe leave a count of 2 and the same
                    // handle.
                    _endpointSubscriptionCountAndHandleDictionary[(endpointDescriptor, weak)] = (tuple.count - 1, tuple.handle);
                }
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// Indicates a change in address space structure or its accessibility.
        /// </summary>
        [field: NonSerialized]
        [DisplayName(@"Model Update")]
        [Description(@"Indicates a change in address space structure or its accessibility.")]
        public event EventHandler<UAModelUpdateEventArgs> ModelUpdate;

        #endregion

        #region Private Methods

        private void ClientModelChangeEventNotification([NotNull] object sender, [NotNull] EasyUAEventNotificationEventArgs eventArgs )
        {
            var endpointDescriptor = eventArgs.Arguments.EndpointDescriptor;
            // A failed notification reports the model as unfeasible for that endpoint instead of
            // as a change.
            if (eventArgs.Exception is not null)
            {
                ModelUpdate?.Invoke(this, new UAModelUpdateEventArgs(endpointDescriptor, UAModelUpdateKind.Unfeasible));
                return;
            }

            var eventData = eventArgs.EventData;
            // Refresh notifications and notifications with no event data raise no update.
            if ((eventArgs.Refresh) || (eventData is null))
                return;
            // The update is raised with a null change list, so handlers cannot rely on receiving
            // the specific changed elements.
            IReadOnlyList<UAModelChangeElement> modelChanges = null;
            ModelUpdate?.Invoke(this, new UAModelUpdateEventArgs(endpointDescriptor, modelChanges));
        }

        private void ClientOnServerConditionChanged([NotNull] object sender,
            [NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
        {
            var endpointDescriptor = eventArgs.EndpointDescriptor;
            // Connection changes for endpoints that no provider caller has subscribed to are
            // ignored.
            if (!IsEndpointSubscribed(endpointDescriptor))
                return;
            switch (eventArgs.ConnectionState)
            {
                // A disconnect marks the model offline.
                case CommunicationConnectionState.Disconnected:
                    ModelUpdate?.Invoke(this,
                        new UAModelUpdateEventArgs(endpointDescriptor, UAModelUpdateKind.ModelOffline));
                    break;
                // A reconnect is reported as a model change, because the address space may differ
                // from what was seen before.
                case CommunicationConnectionState.Connected:
                    ModelUpdate?.Invoke(this,
                        new UAModelUpdateEventArgs(endpointDescriptor, UAModelUpdateKind.ModelChange));
                    break;
            }
        }

        private int InternalSubscribeEndpoint([NotNull] UAEndpointDescriptor endpointDescriptor, bool weak)
        {
            // Publishing interval in milliseconds.
            const int publishingInterval = 1000;

            // Only BaseModelChangeEventType events, and events of its subtypes, pass this filter.
            var eventFilter = new UAEventFilterBuilder(UAFilterElements.OfType(UAObjectTypeIds.BaseModelChangeEventType));
            
            // Model-change events are taken from the Server object, which reports changes for the
            // whole address space.
            var subscriptionHandle = Client.SubscribeEvent(endpointDescriptor,
                UAObjectIds.Server, publishingInterval, eventFilter, false, weak,
                ClientModelChangeEventNotification, null);
            return subscriptionHandle;
        }

        private void InternalUnsubscribeEndpoint(int subscriptionHandle)
        {
            Client.UnsubscribeMonitoredItem(subscriptionHandle);
        }

        private bool IsEndpointSubscribed([NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            lock (_endpointSubscriptionCountAndHandleDictionary)
            {
                // A match with either weak flag counts, so one subscription of either kind is
                // enough to receive connection updates.
                return _endpointSubscriptionCountAndHandleDictionary.Keys.Any(tuple =>
                    tuple.endpointDescriptor == endpointDescriptor);
            }
        }

        #endregion

        /// <summary>
        /// Instance invariant.<br/>
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private bool ShouldSerializeClient()
        {
            // DefaultClient is the same shared instance on every read, so this compares against
            // that shared default.
            return !Client.Equals(DefaultClient);
        }
    }
}
