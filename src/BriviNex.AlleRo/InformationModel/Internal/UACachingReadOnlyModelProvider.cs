using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.InformationModel.Internal;

/// <summary>
/// Implements OPC UA address space structure provider providing caching.
/// </summary>
[SurfacesPublicly(typeof(IUAReadOnlyModelProvider))]
internal class UACachingReadOnlyModelProvider :
    // This interface is not directly used here, but it is publicly visible (via composition methods); IT MUST BE READ-ONLY.
    IUAReadOnlyModelProvider
{
    #region Construction and Destruction

    /// <summary>
    /// Initializes a new instance of the <see cref="UACachingReadOnlyModelProvider"/> class.
    /// </summary>
    public UACachingReadOnlyModelProvider([NotNull] IUAReadOnlyModelProvider innerReadOnlyModelProvider)
    {
        // The three-level cache (endpoint, then node, then browse parameters) is created lazily,
        // so a provider that never browses never allocates a MemoryCache. Every level reuses the
        // same MemoryCacheOptions instance.
        _initializeTypedMemoryCache = new Lazy<ITypedMemoryCache<UAEndpointDescriptor,
            ITypedMemoryCache<UANodeDescriptor,
            ITypedMemoryCache<UABrowseParameters,
            UANodeElementCollectionResult>>>>(() => new MemoryCache(MemoryCacheOptions).AsTyped<UAEndpointDescriptor,
            ITypedMemoryCache<UANodeDescriptor,
            ITypedMemoryCache<UABrowseParameters,
                UANodeElementCollectionResult>>>());

        // Assigned before the event subscription below, because a ModelUpdate raised during
        // subscription reaches the handler, which relies on this field through the cache and sets.
        _innerReadOnlyModelProvider = innerReadOnlyModelProvider;

        // Subscribe to the inner provider events
        innerReadOnlyModelProvider.ModelUpdate += (EventHandler<UAModelUpdateEventArgs>)new WeakEventHandlerMimic<UAModelUpdateEventArgs>(
            InnerReadOnlyModelProviderOnModelChange,
            handler => innerReadOnlyModelProvider.ModelUpdate -= handler);
    }

    #endregion

    #region Public Events

    /// <summary>
    /// Occurs when structure or content of the model changes.
    /// </summary>
    /// <remarks>
    /// Do not use as direct method call in derived classes. Use a protected method instead (CA2214).
    /// </remarks>
    [field: NonSerialized]
    public event EventHandler<UAModelUpdateEventArgs>? ModelUpdate;

    #endregion

    #region Private Methods

    private void SubscribeInnerEndpoint([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // Called only from the cache factory for a new endpoint entry, so the inner subscription
        // is paired one-to-one with a live endpoint cache entry and released by its eviction
        // callback.
        _innerReadOnlyModelProvider.SubscribeEndpoint(endpointDescriptor, true);
    }

    private void UnsubscribeInnerEndpoint([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // Asynchronous endpoint unsubscription is needed since actual unsubscription
        // is going to take place at some later point in time (a second, max).
        Task.Delay(1000).ContinueWith(_ =>
        {
            // Runs on a thread-pool thread about one second after eviction; by then a new Browse
            // may already have re-created the entry and subscribed again, so subscribe and
            // unsubscribe calls for one endpoint can interleave.
            _innerReadOnlyModelProvider.UnsubscribeEndpoint(endpointDescriptor, true);
        });
    }

    private bool IsInBrowseCache(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UABrowseParameters browseParameters)
    {
        // A hit is reported only when all three levels exist; any missing level, including an
        // evicted inner cache, counts as not cached.
        if (!TypedMemoryCache.TryGetValue(endpointDescriptor, out var endpointTypedMemoryCache) ||
            !endpointTypedMemoryCache.TryGetValue(nodeDescriptor, out var nodeTypedMemoryCache) ||
            !nodeTypedMemoryCache.TryGetValue(browseParameters, out _))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Called when browsing OPC UA address space.
    /// </summary>
    /// <param name="modelNodeDescriptor">A model node descriptor.</param>
    /// <param name="browseParameters">OPC UA browse parameters.</param>
    /// <returns>The result of the operation, containing a collection of elements corresponding to the target nodes.</returns>
    public UANodeElementCollectionResult Browse(
        UAModelNodeDescriptor modelNodeDescriptor, UABrowseParameters browseParameters)
    {
        // Validate arguments
        modelNodeDescriptor.RequiresNotNull("modelNodeDescriptor");
        // Both arguments are checked before IsModelNode, so a null descriptor fails on argument
        // validation rather than on the state check.
        browseParameters.RequiresNotNull("browseParameters");

        // Validate this object
        Always.RequiresState(IsModelNode(modelNodeDescriptor));

        // Assign to locals in order to avoid accessing properties many times
        var endpointDescriptor = modelNodeDescriptor.EndpointDescriptor;
        // The endpoint and node parts together with the browse parameters form the three cache
        // keys; two descriptors that compare equal share one cached result.
        var nodeDescriptor = modelNodeDescriptor.NodeDescriptor;

        // Validate and potentially restore the state of "unfeasible" and "offline" endpoint flag for endpoint
        lock (_serializeEndpointDescriptorSets)
        {
            // Check whether this is known to be an unfeasible endpoint
            if (_unfeasibleEndpointDescriptorSet.Contains(endpointDescriptor))
            {
                // Don't bother with caching at this point
                return _innerReadOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters);
            }

            // Is this a known offline endpoint
            if (_offlineEndpointDescriptorSet.Contains(endpointDescriptor))
            {
                // Was the data ever cached?  If not...
                if (!IsInBrowseCache(endpointDescriptor, nodeDescriptor, browseParameters))
                {
                    // An offline endpoint keeps serving whatever was cached before it went
                    // offline. On a miss it is dropped from the offline set and its whole cache is
                    // discarded, so the fresh browse below goes to the inner provider and the next
                    // offline notice starts from a clean state.
                    _offlineEndpointDescriptorSet.Remove(endpointDescriptor);
                    // Removing the endpoint entry evicts it, which fires the delayed inner
                    // unsubscription registered at creation.
                    TypedMemoryCache.Remove(endpointDescriptor);
                }
            }
        }

        // Get or create data in the hierarchy of localStore collections (endpoint, node, browse parameters)
        var operationResult =
            TypedMemoryCache
                .GetOrCreateNotNull(endpointDescriptor, entry =>
                {
                    // Subscribe for the inner endpoint change events
                    SubscribeInnerEndpoint(entry.Key);

                    // Unsubscribe from the inner endpoint when the entry gets evicted
                    entry.RegisterPostEvictionCallback(
                        (key, _, _, _) => UnsubscribeInnerEndpoint(key)
                        );

                    // The inner provider is browsed only on a miss at the last level; a failed
                    // result is stored too, so an error is returned from cache until the endpoint
                    // entry is removed.
                    return new MemoryCache(MemoryCacheOptions).AsTyped<UANodeDescriptor, ITypedMemoryCache<UABrowseParameters, UANodeElementCollectionResult>>();
                })
                .GetOrCreateNotNull(nodeDescriptor, _ =>
                    new MemoryCache(MemoryCacheOptions).AsTyped<UABrowseParameters, UANodeElementCollectionResult>())
                .GetOrCreateNotNull(browseParameters, _ =>
                    // This is what actually fetches the value if there was a miss in cache
                    _innerReadOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters));

        // Return a clone of the stored object
        return operationResult.TypedClone();
    }

    #endregion

    #region IUAReadOnlyModelProvider Members

    /// <summary>
    /// Called by <see cref="IUAModelProvider.DataTypeId"/> property getter.
    /// </summary>
    /// <param name="modelNodeDescriptor">A model node descriptor.</param>
    /// <returns>The result of the operation, containing a data type Node Id.</returns>
    public ValueResult<UANodeId> GetDataTypeId(UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Data type and value rank are never cached; only Browse results are.
        modelNodeDescriptor.RequiresNotNull("modelNodeDescriptor");
        Always.RequiresState(IsModelNode(modelNodeDescriptor));
        return _innerReadOnlyModelProvider.GetDataTypeId(modelNodeDescriptor);
    }

    /// <summary>
    /// Called by <see cref="IUAModelProvider.ValueRank"/> property getter.
    /// </summary>
    /// <param name="modelNodeDescriptor">A model node descriptor.</param>
    /// <returns>The result of the operation, containing a value rank.</returns>
    public ValueResult<int> GetValueRank(UAModelNodeDescriptor modelNodeDescriptor)
    {
        modelNodeDescriptor.RequiresNotNull("modelNodeDescriptor");
        Always.RequiresState(IsModelNode(modelNodeDescriptor));
        return _innerReadOnlyModelProvider.GetValueRank(modelNodeDescriptor);
    }

    /// <summary>
    /// Called by <see cref="IUAModelProvider.IsModelNode"/> method.
    /// </summary>
    /// <param name="modelNodeDescriptor">A model node descriptor.</param>
    /// <returns><b>True</b> if the Model Node Descriptor is applicable, <b>false</b> otherwise.</returns>
    public bool IsModelNode(UAModelNodeDescriptor modelNodeDescriptor)
    {
        modelNodeDescriptor.RequiresNotNull("modelNodeDescriptor");
        return _innerReadOnlyModelProvider.IsModelNode(modelNodeDescriptor);
    }

    /// <summary>
    /// Called by <see cref="IUAModelProviderComponent.SubscribeEndpoint"/> method.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">Indicates whether the event handler should be weak.</param>
    public void SubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        endpointDescriptor.RequiresNotNull("endpointDescriptor");
        _innerReadOnlyModelProvider.SubscribeEndpoint(endpointDescriptor, weak);
    }

    /// <summary>
    /// Called by <see cref="IUAModelProviderComponent.UnsubscribeEndpoint"/> method.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="weak">Indicates whether the event handler should be weak.</param>
    public void UnsubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        endpointDescriptor.RequiresNotNull("endpointDescriptor");
        _innerReadOnlyModelProvider.UnsubscribeEndpoint(endpointDescriptor, weak);
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// Cache of browse results, keyed by endpoint descriptor, node descriptor and browse parameters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<UAEndpointDescriptor, ITypedMemoryCache<UANodeDescriptor, ITypedMemoryCache<UABrowseParameters, UANodeElementCollectionResult>>> TypedMemoryCache =>
        _initializeTypedMemoryCache.Value;

    /// <summary>
    /// Object that allows to setup the memory cache.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private MemoryCacheOptions MemoryCacheOptions => _lazyMemoryCacheOptions.Value;

    #endregion

    #region Event Handlers

    /// <summary>
    /// Keeps the unfeasible and offline sets mutually exclusive: each kind puts the endpoint in at
    /// most one set. Any other kind only forwards the event.
    /// </summary>
    private void InnerReadOnlyModelProviderOnModelChange(
        [NotNull] object sender, [NotNull] UAModelUpdateEventArgs eventArgs)
    {
        // Assign to locals in order to avoid accessing properties many times
        var endpointDescriptor = eventArgs.EndpointDescriptor;
        var kind = eventArgs.Kind;

        switch (kind)
        {
            case UAModelUpdateKind.Unfeasible:

                // Remove the Endpoint Descriptor from the offline endpoint set and move it to the unfeasible endpoint set
                lock (_serializeEndpointDescriptorSets)
                {
                    // Unfeasible endpoints bypass the cache entirely in Browse, but entries
                    // already cached for them stay until a model change or eviction.
                    _offlineEndpointDescriptorSet.Remove(endpointDescriptor);
                    _unfeasibleEndpointDescriptorSet.Add(endpointDescriptor);
                }
                break;

            case UAModelUpdateKind.ModelChange:

                // Remove the endpoint from the locally stored address space
                lock (_serializeEndpointDescriptorSets)
                {
                    _offlineEndpointDescriptorSet.Remove(endpointDescriptor);
                    _unfeasibleEndpointDescriptorSet.Remove(endpointDescriptor);

                    // Done under the same lock as the set updates so that Browse cannot see the
                    // sets cleared but the old cache still present.
                    TypedMemoryCache.Remove(endpointDescriptor);
                }
                break;

            case UAModelUpdateKind.ModelOffline:

                // Move this Endpoint Descriptor to the offline endpoint set
                lock (_serializeEndpointDescriptorSets)
                {
                    _unfeasibleEndpointDescriptorSet.Remove(endpointDescriptor);
                    // Marking offline keeps the cache so that previously browsed nodes stay
                    // available while the server is unreachable.
                    _offlineEndpointDescriptorSet.Add(endpointDescriptor);
                }
                break;
        }

        // Forward the model change event to the outside world
        ModelUpdate?.Invoke(this, eventArgs);
    }

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IUAReadOnlyModelProvider _innerReadOnlyModelProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<ITypedMemoryCache<UAEndpointDescriptor,
            ITypedMemoryCache<UANodeDescriptor,
            ITypedMemoryCache<UABrowseParameters,
            UANodeElementCollectionResult>>>> _initializeTypedMemoryCache;

    /// <summary>
    /// Endpoints reported offline; read and written only under _serializeEndpointDescriptorSets.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private readonly HashSet<UAEndpointDescriptor> _offlineEndpointDescriptorSet = [];

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<MemoryCacheOptions> _lazyMemoryCacheOptions = new Lazy<MemoryCacheOptions>(() => new MemoryCacheOptions());

    /// <summary>
    /// Guards both endpoint sets and the removals of endpoint cache entries that go with them; the
    /// cache lookups in Browse run outside it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serializeEndpointDescriptorSets = new object();

    /// <summary>
    /// Endpoints reported unfeasible; Browse sends their requests straight to the inner provider
    /// without caching.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private readonly HashSet<UAEndpointDescriptor> _unfeasibleEndpointDescriptorSet = [];

    #endregion
}
