#nullable enable

using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.InformationModel;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.InformationModel;

/// <summary>
/// An OPC-UA read-only model provider that provides the information in runtime
/// by interrogating the OPC-UA servers.
/// </summary>
[ComVisible(false)]
[Description("An OPC-UA read-only model provider that provides the information in runtime by interrogating the OPC-UA servers.")]
[Designable]
[DisplayName("OPC-UA Client Read-Only Model Provider")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UAClientReadOnlyModelProvider : IUAReadOnlyModelProvider
{
    /// <summary>
    /// Reference counts per (endpoint, weak) pair, so repeated subscribes share one server event
    /// subscription. Each entry holds the number of outstanding subscribes and the handle returned
    /// by the client. Every access happens under a lock on this dictionary.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private readonly Dictionary<(UAEndpointDescriptor EndpointDescriptor, bool Weak), (int SubscriptionCount, int SubscriptionHandle)>
        _endpointSubscriptionCountAndHandleDictionary = new();

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    public UAClientReadOnlyModelProvider()
        : this(DefaultClient)
    {
    }

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="client">Client object to use to access the OPC-UA servers.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="client"/> is a <see langword="null"/> reference.</exception>
    public UAClientReadOnlyModelProvider([JetBrains.Annotations.NotNull] IEasyUAClient client)
    {
        Always.RequiresNotNull(client, nameof(client));

        Client = client;

        // ReSharper disable once InverseTypeCheckingPattern
        IEasyUAClientConnectionMonitoring? clientConnectionMonitoring = client.GetService<IEasyUAClientConnectionMonitoring>();
        // Connection-state notifications are only available when the client exposes the monitoring
        // service. Without it, ModelOffline and the reconnect ModelChange are never raised.
        if (clientConnectionMonitoring != null)
        {
            // The handler goes through a weak-event mimic so the client's ServerConditionChanged
            // event does not keep this provider reachable. RemoveHandlerAction lets the mimic
            // detach itself from the event later.
            var weakEventHandlerMimic =
                new BriviNex.BaseLib.Internal.WeakEventHandlerMimic<EasyUAServerConditionChangedEventArgs>(ClientOnServerConditionChanged);
            clientConnectionMonitoring.ServerConditionChanged += weakEventHandlerMimic.Handler;
            weakEventHandlerMimic.RemoveHandlerAction = handler =>
                clientConnectionMonitoring.ServerConditionChanged -= weakEventHandlerMimic.Handler;
        }
    }

    /// <summary>
    /// Default client.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static IEasyUAClient DefaultClient => LazyDefaultClient.Value;

    // One default client is shared by all providers made with the parameterless constructor.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    private static readonly Lazy<IEasyUAClient> LazyDefaultClient = new Lazy<IEasyUAClient>(() => new EasyUAClientCore());

    /// <summary>
    /// The client object used to access the OPC-UA servers.
    /// </summary>
    [Description("The client object used to access the OPC-UA servers.")]
    [DisplayName("Client")]
    [JetBrains.Annotations.NotNull]
    public IEasyUAClient Client { get; }

    /// <summary>
    /// Browses a model node directly downward, using the specified criteria.
    /// </summary>
    /// <param name="modelNodeDescriptor">
    /// Descriptor of the model node to browse.</param>
    /// <param name="browseParameters">The parameters of the browse operation.</param>
    /// <returns>Information about the performed operation.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="modelNodeDescriptor"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic)
    /// or
    /// <paramref name="browseParameters"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    public UANodeElementCollectionResult Browse(UAModelNodeDescriptor modelNodeDescriptor, UABrowseParameters browseParameters)
    {
        Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));

        // Both descriptor parts are passed straight to the client, and any failure shows up in the
        // returned result.
        return Client.BrowseOne(modelNodeDescriptor.EndpointDescriptor, modelNodeDescriptor.NodeDescriptor, browseParameters);
    }

    /// <summary>
    /// Attempts to get the data type NodeId associated with the specified model node.
    /// </summary>
    /// <param name="modelNodeDescriptor">Descriptor of the model node of interest.</param>
    /// <returns>Information about the performed operation.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="modelNodeDescriptor"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    public ValueResult<UANodeId> GetDataTypeId(UAModelNodeDescriptor modelNodeDescriptor)
    {
        Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

        // PerformOperation turns exceptions from the read into a failed ValueResult instead of
        // letting them propagate.
        return ValueResult.PerformOperation(() =>
            Client.ReadDataType(modelNodeDescriptor.EndpointDescriptor, modelNodeDescriptor.NodeDescriptor));
    }

    /// <summary>
    /// Attempts to get the value rank of node (which indicates whether the value
    /// attribute of the variable is an array) associated with...
    /// </summary>
    /// <param name="modelNodeDescriptor">Descriptor of the model node of interest.</param>
    /// <returns>Information about the performed operation.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="modelNodeDescriptor"/> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    public ValueResult<int> GetValueRank(UAModelNodeDescriptor modelNodeDescriptor)
    {
        Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

        return ValueResult.PerformOperation(() =>
            Client.ReadValueRank(modelNodeDescriptor.EndpointDescriptor, modelNodeDescriptor.NodeDescriptor));
    }

    /// <summary>
    /// Determines whether the specified node descriptor describes a node in this model.
    /// </summary>
    /// <param name="modelNodeDescriptor">The model node descriptor to check.</param>
    /// <returns>
    /// <see langword="true"/> if the node descriptor describes a node in this model,
    /// <see langword="false"/> otherwise.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="modelNodeDescriptor"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    public bool IsModelNode(UAModelNodeDescriptor modelNodeDescriptor)
    {
        Always.RequiresNotNull(modelNodeDescriptor, nameof(modelNodeDescriptor));

        // The endpoint and node are not checked, so every descriptor counts as part of this model.
        return true;
    }

    /// <summary>
    /// Configures the provider so the <see cref="ModelUpdate" /> event is firing notifications on the
    /// endpoint-descriptor level.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">If true, uses a weak instance of a subscription.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> is a <see langword="null" /> reference.</exception>
    public void SubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        lock (_endpointSubscriptionCountAndHandleDictionary)
        {
            // An existing entry only has its count raised, and the stored handle is reused. A
            // missing entry performs the real subscription, so the first call for a pair is the
            // only one that contacts the server.
            if (_endpointSubscriptionCountAndHandleDictionary.TryGetValue((endpointDescriptor, weak), out var data))
                // Present
                _endpointSubscriptionCountAndHandleDictionary[(endpointDescriptor, weak)]
                    = (data.SubscriptionCount + 1, data.SubscriptionHandle);
            else
            {
                // Absent
                var subscriptionHandle = InternalSubscribeEndpoint(endpointDescriptor, weak);
                // The entry is stored only after InternalSubscribeEndpoint returns. If that call
                // throws, nothing is recorded and the count stays unchanged.
                _endpointSubscriptionCountAndHandleDictionary[(endpointDescriptor, weak)] = (1, subscriptionHandle);
            }
        }
    }

    /// <summary>
    /// Configures the provider so the <see cref="ModelUpdate" /> event is no longer firing notifications on the
    /// endpoint-descriptor level.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">If true, uses a weak instance of a subscription.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> is a <see langword="null" /> reference.</exception>
    public void UnsubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

        lock (_endpointSubscriptionCountAndHandleDictionary)
        {
            // Unsubscribing more times than subscribing throws instead of letting the count drop
            // below one.
            if (!_endpointSubscriptionCountAndHandleDictionary.TryGetValue((endpointDescriptor, weak), out var data))
            {
                throw new InvalidOperationException(
                        $"Cannot unsubscribe endpoint from OPC UA client read-only model provider that is not subscribed: {endpointDescriptor}.")
                    .SetErrorId("BriviNex.{174F4923}");
            }

            // When the last reference goes, the entry is removed and then the server item is
            // released with the stored handle. Example: two subscribes give a count of 2. The
            // first unsubscribe sets it to 1, and the second removes the entry and unsubscribes.
            if (data.SubscriptionCount == 1)
            {
                _endpointSubscriptionCountAndHandleDictionary.Remove((endpointDescriptor, weak));
                InternalUnsubscribeEndpoint(data.SubscriptionHandle);
            }
            else
                _endpointSubscriptionCountAndHandleDictionary[(endpointDescriptor, weak)]
                    = (data.SubscriptionCount - 1, data.SubscriptionHandle);
        }
    }

    /// <summary>
    /// Fires when a model underwent a change.
    /// </summary>
    [Description("Indicates a change in address space structure or its accessibility.")]
    [DisplayName("Model Update")]
    [field: NonSerialized]
    public event EventHandler<UAModelUpdateEventArgs>? ModelUpdate;

    private void ClientModelChangeEventNotification(
        [JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EasyUAEventNotificationEventArgs eventArgs)
    {
        var endpointDescriptor = eventArgs.Arguments.EndpointDescriptor;

        // A failed notification is reported as Unfeasible for that endpoint, and no change
        // elements are attached.
        if (eventArgs.Exception != null)
        {
            ModelUpdate?.Invoke(this, new UAModelUpdateEventArgs(endpointDescriptor, UAModelUpdateKind.Unfeasible));
            return;
        }

        var eventData = eventArgs.EventData;
        // Refresh notifications and notifications without event data are ignored. They do not
        // describe a structural change.
        if (eventArgs.Refresh || eventData == null)
            return;

        // event notification does not support the specifics, so we yield a null list here
        IReadOnlyList<UAModelChangeElement>? modelChangeElements = null;

        // Subscribers receive a model change with a null element list, which means the specifics
        // are unknown.
        ModelUpdate?.Invoke(this, new UAModelUpdateEventArgs(endpointDescriptor, modelChangeElements));
    }

    private void ClientOnServerConditionChanged(
        [JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
    {
        var endpointDescriptor = eventArgs.EndpointDescriptor;
        // Condition changes for endpoints with no subscription of either kind are dropped. Other
        // connection states besides Disconnected and Connected raise nothing.
        if (!IsEndpointSubscribed(endpointDescriptor))
            return;

        var connectionState = eventArgs.ConnectionState;
        switch (connectionState)
        {
            case BriviNex.BaseLib.Communication.CommunicationConnectionState.Disconnected:
                ModelUpdate?.Invoke(this, new UAModelUpdateEventArgs(endpointDescriptor, UAModelUpdateKind.ModelOffline));
                break;
            case BriviNex.BaseLib.Communication.CommunicationConnectionState.Connected:
                // On reconnection, the model is reported as changed because the address space may
                // differ from before the outage.
                ModelUpdate?.Invoke(this, new UAModelUpdateEventArgs(endpointDescriptor, UAModelUpdateKind.ModelChange));
                break;
        }
    }

    private int InternalSubscribeEndpoint([JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        // The same constant handle serves every endpoint. Subscriptions are told apart by the
        // handle returned from SubscribeEvent, not by this value.
        const int clientHandle = 1000; // Any number could be here.

        // Filter - require baseModelChangedEventType (or its subtypes).
        UAEventFilter eventFilter = new UAEventFilterBuilder(
            UAFilterElements.OfType(UAObjectTypeIds.BaseModelChangeEventType));

        // Model-change events are subscribed on the Server object. The returned handle is the one
        // InternalUnsubscribeEndpoint later releases.
        return Client.SubscribeEvent(
            endpointDescriptor, UAObjectIds.Server, clientHandle, eventFilter, false, weak, ClientModelChangeEventNotification);
    }

    private void InternalUnsubscribeEndpoint(int subscriptionHandle)
    {
        Client.UnsubscribeMonitoredItem(subscriptionHandle);
    }

    private bool IsEndpointSubscribed([JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        lock (_endpointSubscriptionCountAndHandleDictionary)
            return _endpointSubscriptionCountAndHandleDictionary.Keys.Any(tuple => (tuple.EndpointDescriptor == endpointDescriptor));
    }

    /// <summary>
    /// Invariant method for this class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0051:Remove unused private members", Justification = "Invariant method")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0052:Remove unread private members", Justification = "Invariant method")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "CA1822:Mark members as static", Justification = "Invariant method")]
    [JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // Designer support
    // ReSharper disable once UnusedMember.Local
    private bool ShouldSerializeClient() => !Client.Equals(DefaultClient);
}
