/*
 * Presents an IEasyDAClient whose work is done by a client composed from the service providers of
 * the CompositeServiceProvider base, built with the attribute-based compositor factory. Every
 * interface member forwards to the current composed client in _client, and that client's
 * ItemChanged and EventingFailure events are re-raised with this object as sender. Whenever the
 * set of service providers changes, the composed client and the composed IDisposable are fetched
 * again, and event subscriptions move from the old client to the new one. Disposing releases the
 * composed IDisposable.
 */
namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class CompositeEasyDAClient : CompositeServiceProvider, IDisposable, IEasyDAClient
{
    /// <summary>
    /// Current composed client; UpdateClient replaces it, so calls made after a provider change go
    /// to a different client.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEasyDAClient _client;

    /// <summary>
    /// Composed IDisposable that Dispose(true) releases; fetched separately from the client and
    /// refreshed at the same times.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IDisposable _disposable;

    public CompositeEasyDAClient()
        : base(AttributeBasedInterfaceCompositorFactory.Instance)
    {
        // Client first, then disposable; _client is still null here, so UpdateClient only
        // subscribes and has nothing to detach.
        UpdateClient();
        UpdateDisposable();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public override object GetService(Type serviceType)
    {
        // Requests for IDisposable and IEasyDAClient are answered by this object rather than by
        // the composition, so consumers get the forwarding wrapper whose events follow provider
        // changes; any other type goes to the base.
        if (serviceType == typeof(IDisposable))
            return this;

        if (serviceType == typeof(IEasyDAClient))
            return this;

        return base.GetService(serviceType);
    }

    public int PullItemChangedQueueCapacity
    {
        get => _client.PullItemChangedQueueCapacity;
        // The setter reaches only the client composed at the time of the call.
        set => _client.PullItemChangedQueueCapacity = value;
    }

    public OpcTechnologies SupportedTechnologies => _client.SupportedTechnologies;

    public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle) =>
        _client.GetItemSubscriptionArguments(handle);

    public bool IsKnownItemSubscriptionHandle(int handle) =>
        _client.IsKnownItemSubscriptionHandle(handle);

    public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray) =>
        _client.ReadMultipleItems(argumentsArray);

    public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray) =>
        _client.GetMultiplePropertyValues(argumentsArray);

    public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray) =>
        _client.WriteMultipleItems(argumentsArray);

    public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray) =>
        _client.WriteMultipleItemValues(argumentsArray);

    public ServerElementCollection BrowseServers([ValueDomain(typeof(LocationValueDomain))] string location,
        OpcTechnologies technologies) =>
        _client.BrowseServers(location, technologies);

    public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters) =>
        _client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);

    public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor) =>
        _client.BrowseAccessPaths(serverDescriptor, nodeDescriptor);

    public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
        DANodeDescriptor nodeDescriptor) =>
        _client.BrowseProperties(serverDescriptor, nodeDescriptor);

    public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray) =>
        _client.SubscribeMultipleItems(itemSubscriptionArgumentsArray);

    public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray) =>
        _client.ChangeMultipleItemSubscriptions(argumentsArray);

    public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe) =>
        _client.UnsubscribeMultipleItems(handlesToUnsubscribe);

    public void UnsubscribeAllItems() =>
        _client.UnsubscribeAllItems();

    public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout) =>
        _client.PullMultipleItemChanges(maximumCount, millisecondsTimeout);

    /// <summary>
    /// field: NonSerialized keeps the event's backing delegate out of serialization, so subscribed
    /// handlers are not serialized with the object.
    /// </summary>
    [field: NonSerialized]
    public event EasyDAItemChangedEventHandler ItemChanged;

    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Only the composed disposable is disposed; the handlers attached to _client stay
            // attached.
            _disposable.Dispose();
        }
    }

    protected override void OnServiceProvidersChanged()
    {
        // The client and disposable are rebuilt after the base handling, in the same order as in
        // the constructor.
        base.OnServiceProvidersChanged();
        UpdateClient();
        UpdateDisposable();
    }

    private void ClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
    {
        // Re-raised with this as sender, so subscribers see the composite rather than whichever
        // inner client raised it; the null-conditional skips the call when nobody has subscribed.
        EventingFailure?.Invoke(this, failureEventArgs);
    }

    private void ClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
    {
        ItemChanged?.Invoke(this, itemChangedEventArgs);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void UpdateClient()
    {
        // Handlers are removed from the previous client before replacing it, so the old client no
        // longer feeds events here and handlers are not attached twice if composition returns the
        // same client again.
        if (_client != null)
        {
            _client.EventingFailure -= ClientOnEventingFailure;
            _client.ItemChanged -= ClientOnItemChanged;
        }

        var client = GetComposedService<IEasyDAClient>();
        _client = client;

        // Requires the composition to return a client; a null result throws here when subscribing.
        _client.EventingFailure += ClientOnEventingFailure;
        _client.ItemChanged += ClientOnItemChanged;
    }

    private void UpdateDisposable()
    {
        // Fetched as its own composed service, so the disposable may be a different object from
        // _client.
        var disposable = GetComposedService<IDisposable>();
        _disposable = disposable;
    }
}
