using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using BriviNex.BaseLib.Testing;

#pragma warning disable CA1307 // Specify StringComparison

namespace BriviNex.EasyOpc.DataAccess.Implementation
{

#region Declarations

/// <summary>
/// Composite instance of <see cref="IEasyDAClient"/> which in turn creates all technology-specific instances as needed.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
internal class EasyDAClientCompositor : InterfaceCompositorBase<IEasyDAClient>, IDisposable, IEasyDAClient, IServiceProvider
{

#endregion

// ReSharper disable NotNullMemberIsNotInitialized

#region Construction and destruction

/// <summary>
/// Default constructor.
/// </summary>
public EasyDAClientCompositor()
{
    // All handle-mapping wrappers share this one cookie manager, which keeps handles unique across
    // clients, so a handle identifies exactly one client.
    _cookieManager = CookieManager.Create(260000000, true);
    _itemChangedPullMerger = new PullMerger<IEasyDAClient, EasyDAItemChangedEventArgs>(Interfaces,
        
        (client, count, timeout) => client.PullMultipleItemChanges(count, timeout));
    
    // The placeholder for unsupported technologies never passes through AfterAdd, so it gets a
    // handle-mapping wrapper here; without it, subscribing to a server whose technology no client
    // supports would fail with a missing dictionary key instead of reaching the placeholder.
    AddHandleMappingClient(_technologyUnsupportedClient);
}


/// <summary>
/// Finalizes an instance of the <see cref="EasyDAClientCompositor"/> class.
/// </summary>
~EasyDAClientCompositor()
{
    Dispose(false);
}

#endregion


#region Static methods

private static void CheckItemSubscriptionHandles([NotNull] IEasyDAClient client, [NotNull] IEnumerable<int> handles)
{
    var handlesArray = handles.ToArray();
    for(int index = 0; index < handlesArray.Length; index++)
    {
        var handle = handlesArray[index];
        if(!client.IsKnownItemSubscriptionHandle(handle))
        {
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "Unknown handle {0} at index {1} in an argument to composite OPC Data Access client.", handle, index));
        }
    }
}

#endregion

#region "IDisposable implementation"

/// <summary>
/// Calls the virtual <see cref="Dispose(bool)"/> method.
/// </summary>
public void Dispose()
{
    Dispose(true);
    GC.SuppressFinalize(this);
}

#endregion

#region "IServiceProvider" implementation

/// <summary>
/// Gets the specified service.
/// </summary>
/// <param name="serviceType">Type of the service.</param>
/// <returns>An object that implements the requested service.</returns>
[CanBeNull]
object IServiceProvider.GetService([NotNull] Type serviceType)
{
    if(serviceType == typeof(IEasyDAClient))
        return this;

    return GetService(serviceType);
}

#endregion

#region IEasyDAClient Members

/// <summary>
/// Gets or sets the number of OPC items to allocate space for, when internally pulling OPC item changes from an item subscription.
/// Changing this value to 0 suppresses internal pulling.
/// </summary>
public int PullItemChangedQueueCapacity
{
    get { return _pullItemChangedQueueCapacity; }
    set
    {
        _pullItemChangedQueueCapacity = value;
        // Stored locally as well so the value is available on reads; only clients present now are
        // updated, and clients added later are not given this value here.
        foreach(var client in Interfaces)
            client.PullItemChangedQueueCapacity = value;
    }
}

#region Operations not specific to any particular item subscription

/// <summary>
/// Gets the OPC technologies supported by this instance.
/// </summary>
/// <value>
/// OPC technologies supported.
/// </value>
public OpcTechnologies SupportedTechnologies
{
    // Bitwise union of the technologies of all current clients; None when the composite is empty.
    get { return Interfaces.Aggregate(OpcTechnologies.None, (current, client) => current | client.SupportedTechnologies); }
}

/// <summary>
/// Reads multiple OPC items.
/// </summary>
/// <param name="argumentsArray">Array of <see cref="DAReadItemArguments"/>.</param>
/// <returns>Array of <see cref="DAVtqResult"/>.</returns>
public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
{
    // Arguments are grouped by the client their server needs and each group goes to that client in
    // one call, in parallel. The result is expected to keep the order of argumentsArray.
    return Parallelism.Maximum.GroupSelect(
        argumentsArray,
        (arguments) => SelectClient(arguments.ServerDescriptor, "ReadMultipleItems", false),
        (client, enumerable) => client.ReadMultipleItems(enumerable.ToArray()));
}

/// <summary>
/// Gets values of multiple OPC properties.
/// </summary>
/// <param name="argumentsArray">Array of <see cref="DAPropertyArguments"/>.</param>
/// <returns>Array of <see cref="ValueResult"/>.</returns>
public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
{
    return Parallelism.Maximum.GroupSelect(
        argumentsArray,
        (arguments) => SelectClient(arguments.ServerDescriptor, "GetMultiplePropertyValues", false),
        (client, enumerable) => client.GetMultiplePropertyValues(enumerable.ToArray()));
}

/// <summary>
/// Writes value, timestamp and quality into multiple OPC items.
/// </summary>
/// <param name="argumentsArray">Array of <see cref="DAItemVtqArguments"/>.</param>
/// <returns>Array of <see cref="OperationResult"/>.</returns>
public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
{
    return Parallelism.Maximum.GroupSelect(
        argumentsArray,
        (arguments) => SelectClient(arguments.ServerDescriptor, "WriteMultipleItems", false),
        (client, enumerable) => client.WriteMultipleItems(enumerable.ToArray()));
}

/// <summary>
/// Writes values into multiple OPC items.
/// </summary>
/// <param name="argumentsArray">Array of <see cref="DAItemValueArguments"/>.</param>
/// <returns>Array of <see cref="OperationResult"/>.</returns>
public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
{
    return Parallelism.Maximum.GroupSelect(
        argumentsArray,
        (arguments) => SelectClient(arguments.ServerDescriptor, "WriteMultipleItemValues", false),
        (client, enumerable) => client.WriteMultipleItemValues(enumerable.ToArray()));
}

/// <summary>
/// Browses for OPC servers available.
/// </summary>
/// <param name="location">Where to browse.</param>
/// <param name="technologies"><see cref="OpcTechnologies"/> specifying the server technologies to return.</param>
/// <returns>Collection of OPC server elements.</returns>
public ServerElementCollection BrowseServers([ValueDomain(typeof(LocationValueDomain))] string location, OpcTechnologies technologies)
{
    var tuples = new List<KeyValuePair<IEasyDAClient, OpcTechnologies>>();
    if(technologies != OpcTechnologies.None)
    {
        foreach(var client in Interfaces)
        {
            var combined = client.SupportedTechnologies & technologies;
            if(combined != OpcTechnologies.None)
            {
                tuples.Add(new KeyValuePair<IEasyDAClient, OpcTechnologies>(client, combined));
                // Technologies already claimed by an earlier client are removed, so each
                // technology is browsed by at most one client, the first in Interfaces order that
                // supports it.
                technologies &= ~combined;
                if(technologies == OpcTechnologies.None)
                    break;
            }
        }
    }

    var valueResults = Parallelism.Maximum.Select(
        tuples,
        pair =>
        {
            try
            {
                var result = pair.Key.BrowseServers(location, pair.Value);
                return new ValueResult<ServerElementCollection>(null, result);
            }
            catch(OpcException exception)
            {
                // Only the inner exception is kept (or the exception itself when it has none), so the
                // combined error below does not wrap each failure twice in OpcException. Other
                // exception types are not caught and propagate out of the parallel select.
                var innerException = exception.InnerException ?? exception;
                return new ValueResult<ServerElementCollection>(null, innerException);
            }
        });

    var result2 = new ServerElementCollection();
    List<Exception> exceptions = null;
    foreach(var valueResult in valueResults)
    {
        var exception = valueResult.Exception;
        if(exception != null)
        {
            exceptions ??= new List<Exception>();
            exceptions.Add(exception);
        }
        else
        {
            var subResult = valueResult.Value;
            result2.AddRange(subResult);
        }
    }

    // Partial failures are dropped and only the successful results are returned; the call throws
    // only when every browse has failed. With zero tuples (technologies None or unsupported) the
    // result is an empty collection.
    if(exceptions != null)
    {
        var count = tuples.Count;
        if(exceptions.Count == count)
            throw new OpcException(string.Format(CultureInfo.CurrentCulture,
                "Error browsing for servers in a composite OPC Data Access client. All {0} operation(s) have failed. The inner exception contains details about the problem.", count),
                ExceptionUtilities.SingleOrAggregate(exceptions)).SetErrorId("{05631AF5}");
    }

    return result2;
}

/// <summary>
/// Browses the namespace of a server for OPC nodes.
/// </summary>
/// <param name="serverDescriptor">An instance of <see cref="ServerDescriptor"/> class
/// containing the specification of the server.</param>
/// <param name="parentNodeDescriptor">An instance of <see cref="DANodeDescriptor"/> class
/// containing the specification of a node whose child nodes are to be browsed.</param>
/// <param name="browseParameters">An instance of the <see cref="DABrowseParameters"/> class
/// containing parameters for browsing.</param>
/// <returns>Collection of node elements.</returns>
public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
{
    return SelectClient(serverDescriptor, "BrowseNodes", false).BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
}

/// <summary>
/// Browses for the access paths, for an item on an OPC server.
/// </summary>
/// <param name="serverDescriptor">An instance of <see cref="ServerDescriptor"/> class
/// containing the specification of the server.</param>
/// <param name="nodeDescriptor">An instance of <see cref="DANodeDescriptor"/> class
/// containing the specification of a node whose property the access paths are browsed for.</param>
/// <returns>
/// Array of strings containing result of the browse.
/// The result might be an empty array, e.g., if the server does not support access paths,
/// or in the unlikely case that no items are defined as an ID for the propery on the server.
/// </returns>
public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
{
    return SelectClient(serverDescriptor, "BrowseAccessPaths", false).BrowseAccessPaths(serverDescriptor, nodeDescriptor);
}

/// <summary>
/// Browses the properties of an OPC item, and for each one of the properties returns a value.
/// </summary>
/// <param name="serverDescriptor">An instance of <see cref="ServerDescriptor" /> class
/// containing the specification of the server.</param>
/// <param name="nodeDescriptor">An instance of <see cref="DANodeDescriptor" /> class
/// containing the specification of a node whose properties should be browsed.</param>
/// <returns>Collection containing element for each property of the item.
/// In the case that that OPC technology version does not support browsing for item properties, the result is an
/// empty collection.
/// </returns>
/// <exception cref="ArgumentException">
/// <paramref name="nodeDescriptor"/> is not an OPC Item.
/// </exception>
public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
{
    return SelectClient(serverDescriptor, "BrowseProperties", false).BrowseProperties(serverDescriptor, nodeDescriptor);
}

#endregion

#region Item subscription-related members

/// <summary>
/// Gets the arguments of an item subscription referred to by a handle.
/// </summary>
/// <param name="handle">The item subscription handle.</param>
/// <returns>The item subscription arguments.</returns>
public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
{
    return SelectClient(handle).GetItemSubscriptionArguments(handle);
}

/// <summary>
/// Determines whether the handle is a known item subscription handle.
/// </summary>
/// <param name="handle">The item subscription handle.</param>
/// <returns><see langword="true"/> if the handle belongs to any client in the composite.</returns>
public bool IsKnownItemSubscriptionHandle(int handle)
{
    // FindClient scans every wrapper, so the lock keeps it consistent with concurrent subscribe,
    // change and unsubscribe calls.
    lock(_synchronizeItemSubscriptions)
    {
        return FindClient(handle) != null;
    }
}

/// <summary>
/// Subscribes multiple items.
/// </summary>
/// <param name="itemSubscriptionArgumentsArray">Array of <see cref="EasyDAItemSubscriptionArguments" />.</param>
/// <returns>Array of <see cref="System.Int32" /> values representing subscription handles.</returns>
/// <exception cref="ArgumentNullException"><paramref name="itemSubscriptionArgumentsArray" /> is a <see langword="null" /> reference.</exception>
/// <exception cref="ArgumentException">One or more elements of <paramref name="itemSubscriptionArgumentsArray" /> is <see langword="null" />.</exception>
/// <exception cref="ArgumentException">Invalid item descriptor syntax.</exception>
/// <exception cref="TypeLoadException">Cannot create the requested OPC client.</exception>
/// <exception cref="OpcException">OPC client error.</exception>
public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
{
    lock(_synchronizeItemSubscriptions)
    {
        return Parallelism.Maximum.GroupSelect(
            itemSubscriptionArgumentsArray,
            (arguments) => SelectClient(arguments.ServerDescriptor, withHandleMapping: true),
            (client, enumerable) => client.SubscribeMultipleItems(enumerable.ToArray()));
    }
}

/// <summary>
/// Changes settings of multiple item subscriptions, each one referred to using a subscription handle.
/// </summary>
/// <param name="argumentsArray">Array of <see cref="DAHandleGroupArguments"/>.</param>
public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
{
    lock(_synchronizeItemSubscriptions)
    {
        var handles = argumentsArray.Select((args) => args.Handle);
        // Fast path: when every handle belongs to one client, the whole array goes to it unchanged
        // and the per-client handle check is skipped.
        var singleClient = SingleClient(handles);
        if(singleClient != null)
        {
            singleClient.ChangeMultipleItemSubscriptions(argumentsArray);
            return;
        }

        // Check handles up front.
        Parallelism.Maximum.GroupForEach(
            argumentsArray,
            (arguments) => SelectClient(arguments.Handle),
            (client, enumerable) => CheckItemSubscriptionHandles(client, enumerable.Select((arguments) => arguments.Handle)),
            ReferenceEqualityComparer<IEasyDAClient>.Default);

        // Do all.
        Parallelism.Maximum.GroupForEach(
            argumentsArray,
            (arguments) => SelectClient(arguments.Handle),
            (client, enumerable) => client.ChangeMultipleItemSubscriptions(enumerable.ToArray()));
    }
}

/// <summary>
/// Unsubscribes multiple item subscriptions, each one referred to using a subscription handle.
/// </summary>
/// <param name="handlesToUnsubscribe">Enumerable collection of handles to be unsubscribed.</param>
/// <exception cref="ArgumentException">Unknown handle</exception>
public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
{
    // The array is built outside the lock, so a lazy enumerable is evaluated only once and not
    // while the lock is held.
    var handlesArray = (handlesToUnsubscribe as int[]) ?? handlesToUnsubscribe.ToArray();

    lock(_synchronizeItemSubscriptions)
    {
        // An empty handle array gives null here and then produces empty groups below, so nothing
        // is unsubscribed and no exception is thrown.
        var singleClient = SingleClient(handlesArray);
        if(singleClient != null)
        {
            singleClient.UnsubscribeMultipleItems(handlesArray);
            return;
        }

        // Check handles up front.
        Parallelism.Maximum.GroupForEach(
            handlesArray,
            SelectClient,
            CheckItemSubscriptionHandles,
            ReferenceEqualityComparer<IEasyDAClient>.Default);

        // Do all.
        Parallelism.Maximum.GroupForEach(
            handlesArray,
            SelectClient,
            (client, enumerable) => client.UnsubscribeMultipleItems(enumerable.ToArray()));
    }
}

/// <summary>
/// Unsubscribes all item subscriptions.
/// </summary>
public void UnsubscribeAllItems()
{
    // Under the subscription lock; it goes through the handle-mapping wrappers of the current
    // clients, so their handle mappings are cleared as well.
    lock(_synchronizeItemSubscriptions)
    {
        Parallelism.Maximum.ForEach(Interfaces.Select(c => _handleMappingClientDictionary[c]), (client) => client.UnsubscribeAllItems());
    }
}

/// <summary>
/// Pulls multiple OPC item changes.
/// </summary>
/// <param name="maximumCount">The maximum number of item changes to pull.</param>
/// <param name="millisecondsTimeout">A timeout for the entire pull operation.</param>
/// <returns>Array of <see cref="EasyDAItemChangedEventArgs" /> instances.</returns>
/// <exception cref="ArgumentOutOfRangeException"><paramref name="maximumCount" /> or <paramref name="millisecondsTimeout"/> is negative.</exception>
public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
{
    return _itemChangedPullMerger.PullMultiple(maximumCount, millisecondsTimeout);
}

#endregion

#region Event raising

/// <summary>
/// Occurs whenever an eventing failure occurs.
/// </summary>
[field: NonSerialized]
public event FailureEventHandler EventingFailure;

/// <summary>
/// Occurs whenever an OPC item subscription changes.
/// </summary>
[field: NonSerialized]
public event EasyDAItemChangedEventHandler ItemChanged;

#endregion

#endregion

#region Protected members

/// <summary>
/// Sets up handle mapping for a client that has been added to the composite.
/// </summary>
/// <param name="service">OPC client instance.</param>
protected override void AfterAdd(IEasyDAClient service)
{
    base.AfterAdd(service);
    // Each added client gets its own wrapper, whose events are forwarded with this composite as
    // the sender.
    AddHandleMappingClient(service);
}

/// <summary>
/// Tears down handle mapping and change pulling for a client that is about to be removed from the composite.
/// </summary>
/// <param name="service">OPC client instance.</param>
protected override void BeforeRemove(IEasyDAClient service)
{
    base.BeforeRemove(service);
    // The wrapper is removed and unsubscribed before the merger forgets the client, so no further
    // events from it are raised through the composite.
    RemoveHandleMappingClient(service);
    _itemChangedPullMerger.RemoveClient(service);
}

/// <summary>
/// Disposes of unmanaged resources and in appropriate cases also of managed resources.
/// </summary>
/// <param name="disposing">Indicates whether the method call comes from a <c>Dispose</c> method
/// (value is <c>true</c>) or from a finalizer (value is <c>false</c>).</param>
protected virtual void Dispose(bool disposing)
{
    if(!_disposed)
    {
        if(disposing)
        {
            // Only the merger is disposed; client instances and wrappers are not disposed here. A
            // second call does nothing.
            _itemChangedPullMerger.Dispose();
        }

        // Indicate that the instance has been disposed.
        _disposed = true;
    }
}

/// <summary>
/// Finds a client that supports a data access handle.
/// </summary>
/// <param name="handle">Data access handle to look for.</param>
/// <returns>The client where it is supported. If not supported, <see langword="null" />.</returns>
[CanBeNull]
protected virtual IEasyDAClient FindClient(int handle)
{
    // Linear scan over all wrappers, including the placeholder; the first wrapper that knows the
    // handle wins, which relies on handles being unique across wrappers.
    return _handleMappingClientDictionary.Values.FirstOrDefault(c => c.IsKnownItemSubscriptionHandle(handle));
}

/// <summary>
/// Finds or creates the instance of OPC client which supports the specified server, the operation of interest, and
/// optionally implements item subscription handle mapping.
/// </summary>
/// <param name="serverDescriptor">An instance of <see cref="ServerDescriptor" /> class
/// containing the specification of the server.</param>
/// <param name="operationName">The operation name.</param>
/// <param name="withHandleMapping">Indicates whether the returned client must implement item subscription handle mapping.</param>
/// <returns>A proper client instance</returns>
/// <exception cref="ArgumentNullException"><paramref name="serverDescriptor" /> is a <see langword="null" /> reference.</exception>
[NotNull]
protected virtual IEasyDAClient FindClient([NotNull] ServerDescriptor serverDescriptor, [NotNull] string operationName, bool withHandleMapping)
{
    var serverTechnology = serverDescriptor.Technology;

    object preferredTrait = null;

    // Browsing nodes on the DeltaV OPC server prefers the NetApi implementation.
    if(operationName == nameof(IEasyDAClient.BrowseNodes))
    {
        if(IsDeltaVOpcServer(serverDescriptor))
        {
            preferredTrait = typeof(NetApiEasyDAClient);
        }
    }

    var result = FindInterface(serverTechnology, preferredTrait);

    if(withHandleMapping)
        result = _handleMappingClientDictionary[result];

    return result;

    static bool IsDeltaVOpcServer(ServerDescriptor sd)
    {
        // A match on either the ProgID, compared case-insensitively, or the CLSID is enough.
        return sd.ProgId.Equals("OPC.DeltaV.1", StringComparison.OrdinalIgnoreCase)
            || sd.Clsid == DeltaVOpcServerClsid;
    }
}

/// <summary>
/// Returns an object that implements the specified service.
/// </summary>
/// <param name="serviceType">Type of the service.</param>
/// <returns>An object that implements the requested service.</returns>
[CanBeNull]
protected virtual object GetService([NotNull] Type serviceType)
{
    // The explicit IServiceProvider implementation answers IEasyDAClient itself and sends every
    // other type here, so without an override any other request returns null.
    return null;
}

/// <summary>
/// Gets the specified client that handles the specified data access handle.
/// </summary>
/// <param name="handle">Data access handle value.</param>
/// <returns>Client instance implementing <see cref="IEasyDAClient" />.</returns>
/// <exception cref="ArgumentException"><paramref name="handle" /> does not belong to any OPC client.</exception>
[NotNull]
protected IEasyDAClient SelectClient(int handle)
{
    var client = FindClient(handle);
    if(client == null)
        throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
            "The handle value {0} does not belong to any OPC Data Access client in the composite.", handle));

    return client;
}

/// <summary>
/// Finds or creates the instance of OPC client which supports the specified server and the operation of interest.
/// </summary>
/// <param name="serverDescriptor">An instance of <see cref="ServerDescriptor" /> class
/// containing the specification of the server.</param>
/// <param name="operationName">The operation name.</param>
/// <param name="withHandleMapping">Indicates whether the returned client must implement item subscription handle mapping.</param>
/// <returns>A proper client instance</returns>
/// <exception cref="ArgumentNullException"><paramref name="serverDescriptor" /> is a <see langword="null" /> reference.</exception>
[NotNull]
protected IEasyDAClient SelectClient([NotNull] ServerDescriptor serverDescriptor, [NotNull, CallerMemberName] string operationName = "", bool withHandleMapping = true)
{
    return FindClient(serverDescriptor, operationName, withHandleMapping);
}

/// <summary>
/// Returns a client corresponding to a single client instance which all the specified handles refer to,
/// or <see langword="null" /> if different clients are referred to.
/// </summary>
/// <param name="handles">Collection of handle values.</param>
/// <returns>Client, or <see langword="null" /> if different clients are referred to.</returns>
[CanBeNull]
protected IEasyDAClient SingleClient([NotNull] IEnumerable<int> handles)
{
    // Avoids a copy when the caller already passed an array.
    var handlesArray = (handles as int[]) ?? handles.ToArray();

    var length = handlesArray.Length;
    switch(length)
    {
        case 0:
            return null;
        case 1:
            // A single handle goes through SelectClient, so an unknown handle throws here instead
            // of returning null.
            return SelectClient(handlesArray[0]);
        default:
            // Reference comparison, so two clients that compare as equal in other ways still count
            // as distinct clients.
            var clientHashSet = new HashSet<IEasyDAClient>(ReferenceEqualityComparer<IEasyDAClient>.Default);
            foreach(var handle in handlesArray)
                clientHashSet.Add(SelectClient(handle));
            // Null for mixed clients tells the caller to split the handles into per-client groups.
            return clientHashSet.Count == 1 ? clientHashSet.First() : null;
    }
}

#endregion

#region Private methods

private void AddHandleMappingClient([NotNull] IEasyDAClient service)
{
    var client = new HandleMappingEasyDAClient(_cookieManager, service);
    client.EventingFailure += ServiceOnEventingFailure;        
    client.ItemChanged += ServiceOnItemChanged;

    // Throws if the service already has a wrapper, so a client cannot be added twice.
    _handleMappingClientDictionary.AddNew(service, client);
}

[NotNull]
private IEasyDAClient FindInterface(OpcTechnologies serverTechnology, [CanBeNull] object preferredTrait)
{
    var result = Interfaces.PreferredOrFirstOrDefault(
        c => (c.SupportedTechnologies& serverTechnology) != 0,
        preferredTrait == null ? null : (c => (((IServiceProvider)c).GetService<IQueryTraits>() is {} queryTraits) && queryTraits.HasTrait(preferredTrait))
        );

    if(result != null)
        return result;

    // No client matches the technology, so a placeholder client is returned instead of null, which
    // keeps the NotNull contract of FindClient and SelectClient.
    return _technologyUnsupportedClient;
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

private void RemoveHandleMappingClient([NotNull] IEasyDAClient service)
{
    // The indexer throws when the service was never added, before anything is removed.
    var client = _handleMappingClientDictionary[service];
    _handleMappingClientDictionary.RemoveExisting(service);

    client.EventingFailure -= ServiceOnEventingFailure;
    client.ItemChanged -= ServiceOnItemChanged;
}

private void ServiceOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
{
    // The composite replaces the wrapper as the event sender; the event arguments are passed on
    // unchanged.
    EventingFailure?.Invoke(this, failureEventArgs);
}

private void ServiceOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
{
    ItemChanged?.Invoke(this, itemChangedEventArgs);
}

#endregion

// ReSharper restore NotNullMemberIsNotInitialized

#region Private fields

[NotNull]
private readonly CookieManager _cookieManager;
private bool _disposed;
[NotNull]
private readonly PullMerger<IEasyDAClient, EasyDAItemChangedEventArgs> _itemChangedPullMerger;
private int _pullItemChangedQueueCapacity;

[NotNull, ElementsNotNull]
private readonly Dictionary<IEasyDAClient, HandleMappingEasyDAClient> _handleMappingClientDictionary = new(ReferenceEqualityComparer<IEasyDAClient>.Default);

[NotNull]
private readonly object _synchronizeItemSubscriptions = new();

[NotNull]
private readonly TechnologyUnsupportedEasyDAClient _technologyUnsupportedClient = new TechnologyUnsupportedEasyDAClient();

private static readonly Guid DeltaVOpcServerClsid = new("{c3b72ab1-6b33-11d0-9007-0020afb6cf9f}");

#endregion
}

#pragma warning restore CA1307 // Specify StringComparison
}
