/*
 * Implements the easy OPC Data Access client by forwarding each property and method to an
 * IEasyDAClient taken from the composition base class, after checking the arguments in this
 * wrapper. The inner client's ItemChanged and EventingFailure events are raised again with this
 * object as the sender. In the constructor, and again whenever the service providers change,
 * UpdateClient fetches the composed client and moves the event handlers onto it, and
 * UpdateDisposable fetches the composed IDisposable that Dispose later releases. GetService
 * answers IDisposable and IEasyDAClient with this instance, so callers reach the wrapper and not
 * the composed parts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Testing;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess.Internal
{

[ComVisible(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class CompositeEasyDAClient : CompositeServiceProvider, IEasyDAClient
{
    /// <summary>
    /// The composed client that every member forwards to; UpdateClient replaces it and moves the
    /// two event handlers from the old instance to the new one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEasyDAClient _client;

    /// <summary>
    /// The composed IDisposable, fetched by UpdateDisposable and released only by Dispose(true).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IDisposable _disposable;

    /// <summary>
    /// Both fields are filled here, so forwarding members can dereference them without checks;
    /// UpdateClient dereferences the result of GetComposedService directly.
    /// </summary>
    public CompositeEasyDAClient()
        : base(AttributeBasedInterfaceCompositorFactory.Instance)
    {
        UpdateClient();
        UpdateDisposable();
    }


    #region IDisposable Members
    /// <summary>
    /// Standard dispose pattern: the real work is in the virtual Dispose(bool), and the finalizer
    /// call is suppressed afterwards.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion


    #region IServiceProvider Members
    /// <summary>
    /// The two interface types this class implements are answered with this instance, so callers
    /// get the argument checks and the re-raised events; any other type is resolved by the base
    /// class.
    /// </summary>
    public override object GetService(Type serviceType)
    {
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        if (serviceType == typeof(IDisposable))
        {
            return this;
        }
        if (serviceType == typeof(IEasyDAClient))
        {
            return this;
        }
        return base.GetService(serviceType);
    }
    #endregion


    #region Object Properties
    public int PullItemChangedQueueCapacity
    {
        get { return _client.PullItemChangedQueueCapacity; }
        set
        {
            // Zero is accepted; a negative capacity throws ArgumentOutOfRangeException here and
            // never reaches the inner client.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _client.PullItemChangedQueueCapacity = value;
        }
    }

    public OpcTechnologies SupportedTechnologies
    {
        get { return _client.SupportedTechnologies; }
    }
    #endregion


    #region Client Object Methods
    public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
    {
        return _client.GetItemSubscriptionArguments(handle);
    }
    #endregion


    #region IEasyDAReadWriteClient Members
    public bool IsKnownItemSubscriptionHandle(int handle)
    {
        return _client.IsKnownItemSubscriptionHandle(handle);
    }

    public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        // The checks in these forwarding methods run before the inner client sees the call, so a
        // bad argument throws from this wrapper.
        Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
        return _client.ReadMultipleItems(argumentsArray);
    }

    public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
        return _client.GetMultiplePropertyValues(argumentsArray);
    }

    public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
        return _client.WriteMultipleItems(argumentsArray);
    }

    public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
        return _client.WriteMultipleItemValues(argumentsArray);
    }
    #endregion


    #region IEasyDAAddressSpaceClient Members
    /// <summary>
    /// Only null is rejected here; the ValueDomain attribute documents the expected computer-name
    /// form but is not checked by this method.
    /// </summary>
    public ServerElementCollection BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        Always.RequiresNotNull(location, nameof(location));
        return _client.BrowseServers(location, technologies);
    }

    public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
        DABrowseParameters browseParameters)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
        Always.RequiresNotNull(browseParameters, nameof(browseParameters));
        return _client.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        return _client.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
    }

    public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        return _client.BrowseProperties(serverDescriptor, nodeDescriptor);
    }
    #endregion


    #region IEasyDAMonitoringClient Members
    public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        Always.RequiresAllNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));
        return _client.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
    }

    public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
    {
        Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
        _client.ChangeMultipleItemSubscriptions(argumentsArray);
    }

    public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
    {
        // Only the sequence reference is checked; the handles are not enumerated here.
        Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));
        _client.UnsubscribeMultipleItems(handlesToUnsubscribe);
    }

    public void UnsubscribeAllItems()
    {
        _client.UnsubscribeAllItems();
    }

    [ThrowsAttribute(typeof(ArgumentOutOfRangeException))]
    public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
        [ValueLimits(1, int.MaxValue)] int maximumCount,
        [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // For example, a maximumCount of 0 fails this check and throws
        // ArgumentOutOfRangeException; the timeout is validated separately by IsValidTimeout.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        Always.Requires<ArgumentOutOfRangeException>(BriviNex.BaseLib.Threading.Utilities.TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));
        return _client.PullMultipleItemChanges(maximumCount, millisecondsTimeout);
    }

    /// <summary>
    /// The backing delegate field is not serialized, so subscribers are not carried along with a
    /// serialized instance.
    /// </summary>
    [field: NonSerialized]
    public event EasyDAItemChangedEventHandler ItemChanged;

    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;
    #endregion


    #region Protected Methods
    /// <summary>
    /// With disposing false nothing is released; only the managed path disposes the composed
    /// IDisposable.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _disposable.Dispose();
        }
    }
    #endregion


    #region Extensibility Method Definitions
    /// <summary>Called when service providers have changed.</summary>
    protected override void OnServiceProvidersChanged()
    {
        // The base class runs first so its composition is current before the client and disposable
        // are fetched again.
        base.OnServiceProvidersChanged();
        UpdateClient();
        UpdateDisposable();
    }
    #endregion


    #region Event Handlers
    /// <summary>
    /// The inner client's sender is replaced by this wrapper; the event arguments are passed on
    /// unchanged.
    /// </summary>
    private void ClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
    {
        EventingFailure?.Invoke(this, failureEventArgs);
    }

    /// <summary>
    /// Same as above for item changes: subscribers see the composite as the sender.
    /// </summary>
    private void ClientOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
    {
        ItemChanged?.Invoke(this, itemChangedEventArgs);
    }
    #endregion


    #region Friend Invariant Methods
    /// <summary>
    /// Empty invariant hook, found by name.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion


    #region Updating Methods
    private void UpdateClient()
    {
        // The field is null only during the constructor's call; on later calls, removing the
        // handlers stops a replaced client from still raising events through this wrapper.
        if (_client is not null)
        {
            _client.EventingFailure -= ClientOnEventingFailure;
            _client.ItemChanged -= ClientOnItemChanged;
        }
        // If composition returns the same client again, its handlers were just removed and are
        // added back, so each event still fires once.
        this._client = GetComposedService<IEasyDAClient>();
        _client.EventingFailure += ClientOnEventingFailure;
        _client.ItemChanged += ClientOnItemChanged;
    }

    private void UpdateDisposable()
    {
        // Fetched on every provider change so that Dispose releases the current composition.
        this._disposable = GetComposedService<IDisposable>();
    }
    #endregion
}

}
