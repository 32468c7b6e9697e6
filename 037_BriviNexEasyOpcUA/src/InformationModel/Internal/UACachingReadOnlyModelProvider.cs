using System.Diagnostics;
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
/// Implements caching for <see cref="IUAReadOnlyModelProvider"/>.
/// </summary>
[SurfacesPublicly(typeof(IUAReadOnlyModelProvider))]
internal class UACachingReadOnlyModelProvider : IUAReadOnlyModelProvider
{
    #region Constructors and Destructors

    public UACachingReadOnlyModelProvider([NotNull] IUAReadOnlyModelProvider innerReadOnlyModelProvider)
    {
        // The outer cache is created lazily on first use. Its per-endpoint and per-node child
        // caches share the same options instance.
        _initializeTypedMemoryCache = new(() =>
            new MemoryCache(MemoryCacheOptions).AsTyped<UAEndpointDescriptor, ITypedMemoryCache<UANodeDescriptor, ITypedMemoryCache<UABrowseParameters, UANodeElementCollectionResult>>>());
        _innerReadOnlyModelProvider = innerReadOnlyModelProvider;
        // The weak handler keeps the inner provider's event from holding this instance alive. The
        // lambda lets the handler detach itself from the event.
        innerReadOnlyModelProvider.ModelUpdate += (EventHandler<UAModelUpdateEventArgs>)new WeakEventHandlerMimic<UAModelUpdateEventArgs>(InnerReadOnlyModelProviderOnModelChange, handler => innerReadOnlyModelProvider.ModelUpdate -= handler);
    }
    #endregion

    #region Implementation of IUAReadOnlyModelProvider

    // note that some of the methods delegate directly (/unmodfied) to the inner object

    /// <summary>
    /// Browses for all the possible sub-nodes (hierarchical references) of a model node.
    /// </summary>
    /// <param name="modelNodeDescriptor">
    /// Model node where to browse from.
    /// </param>
    /// <param name="browseParameters">
    /// Other browse parameters.
    /// </param>
    /// <returns>
    /// Result of the operation.
    /// </returns>
    /// <seealso cref="IUAReadOnlyModelProvider.Browse(UAModelNodeDescriptor, UABrowseParameters)"/>
    public UANodeElementCollectionResult Browse(UAModelNodeDescriptor modelNodeDescriptor, UABrowseParameters browseParameters)
    {
        // Argument checks
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        Always.RequiresNotNull(browseParameters, "browseParameters");
        // Only nodes the inner provider claims may be browsed through this cache. Others fail the
        // state check before any lookup.
        Always.RequiresState(IsModelNode(modelNodeDescriptor));

        var endpointDescriptor = modelNodeDescriptor.EndpointDescriptor;
        var nodeDescriptor = modelNodeDescriptor.NodeDescriptor;
        // This lock guards both endpoint sets. An endpoint is in at most one of them, because
        // every transition removes it from the other set.
        lock (_serializeEndpointDescriptorSets)
        {
            // Unfeasible endpoints bypass the cache completely, so nothing is stored for them
            // until a ModelChange clears the flag.
            if (_unfeasibleEndpointDescriptorSet.Contains(endpointDescriptor))
                return _innerReadOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters); // not cached
            // An offline endpoint still serves whatever is already cached. The first miss drops
            // the endpoint's whole cache and treats it as online again, because a fresh inner
            // browse is needed anyway.
            if (_offlineEndpointDescriptorSet.Contains(endpointDescriptor) && (! IsInBrowseCache(endpointDescriptor, nodeDescriptor, browseParameters)))
            {
                // Remove from offline, since we are going to get a new result anyway, and it is worth it.
                _offlineEndpointDescriptorSet.Remove(endpointDescriptor);
                TypedMemoryCache.Remove(endpointDescriptor);
            }
        }

        // The cache has three levels: endpoint, then node, then browse parameters. Only the
        // innermost miss calls the inner provider. The lookups run outside the lock, so a model
        // change can evict an endpoint between the set checks above and this chain. The cached
        // result is not handed out as is; TypedClone is applied to it first.
        return TypedMemoryCache
           .GetOrCreateNotNull(endpointDescriptor, entry =>
           {
               // Creating an endpoint entry is the only place that subscribes to the inner
               // provider. The eviction callback registered next is the only place that
               // unsubscribes. Every eviction path, including Remove, therefore ends that
               // endpoint's subscription.
               SubscribeInnerEndpoint(entry.Key);
               entry.RegisterPostEvictionCallback((key, value, reason, state) => UnsubscribeInnerEndpoint(key));
               return new MemoryCache(MemoryCacheOptions).AsTyped<UANodeDescriptor, ITypedMemoryCache<UABrowseParameters, UANodeElementCollectionResult>>();
           })
           .GetOrCreateNotNull(nodeDescriptor, _ =>new MemoryCache(MemoryCacheOptions).AsTyped<UABrowseParameters, UANodeElementCollectionResult>())
           .GetOrCreateNotNull(browseParameters, _ => _innerReadOnlyModelProvider.Browse(modelNodeDescriptor, browseParameters))
           .TypedClone();
    }

    /// <summary>
    /// Gets the data type Id value of a model node.
    /// </summary>
    /// <param name="modelNodeDescriptor">
    /// Model node to get the value for.
    /// </param>
    /// <returns>
    /// Result of the operation.
    /// </returns>
    /// <seealso cref="IUAReadOnlyModelProvider.GetDataTypeId(UAModelNodeDescriptor)"/>
    public ValueResult<UANodeId> GetDataTypeId(UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Argument checks
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        Always.RequiresState(IsModelNode(modelNodeDescriptor));

        // no caching for simplicity
        return _innerReadOnlyModelProvider.GetDataTypeId(modelNodeDescriptor);
    }

    /// <summary>
    /// Gets the value rank value of a model node.
    /// </summary>
    /// <param name="modelNodeDescriptor">
    /// Model node to get the value for.
    /// </param>
    /// <returns>
    /// Result of the operation.
    /// </returns>
    /// <seealso cref="IUAReadOnlyModelProvider.GetValueRank(UAModelNodeDescriptor)"/>
    public ValueResult<int> GetValueRank(UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Argument checks
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        Always.RequiresState(IsModelNode(modelNodeDescriptor));

        // no caching for simplicity
        return _innerReadOnlyModelProvider.GetValueRank(modelNodeDescriptor);
    }

    /// <summary>
    /// Checks if a model node descriptor represents a model node by this model provider.
    /// </summary>
    /// <param name="modelNodeDescriptor">
    /// Model node descriptor.
    /// </param>
    /// <returns>
    /// True if the model provider handles the model node descriptor; false otherwise (if it represents e.,g. an item in a different server).
    /// </returns>
    /// <seealso cref="IUAReadOnlyModelProvider.IsModelNode(UAModelNodeDescriptor)"/>
    public bool IsModelNode(UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Argument checks
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");

        // no caching for this
        return _innerReadOnlyModelProvider.IsModelNode(modelNodeDescriptor);
    }

    /// <summary>
    /// This passes straight through and does not touch the subscriptions that the cache itself
    /// makes with weak set to true.
    /// </summary>
    public void SubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        // Argument checks
        Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");

        // no caching for this
        _innerReadOnlyModelProvider.SubscribeEndpoint(endpointDescriptor, weak);
    }

    public void UnsubscribeEndpoint(UAEndpointDescriptor endpointDescriptor, bool weak)
    {
        // Argument checks
        Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");

        // no caching for this
        _innerReadOnlyModelProvider.UnsubscribeEndpoint(endpointDescriptor, weak);
    }

    /// <summary>
    /// Occurs when a change occurs that might render the results of the read-only operations obtained from
    /// this read-only model provider stale.
    /// After receiving a notification, the callers should obtain read-only results from this read-only model
    /// provider again.
    /// </summary>
    /// <seealso cref="IUAReadOnlyModelProvider.ModelUpdate"/>
    [field: NonSerialized]
    public event EventHandler<UAModelUpdateEventArgs>? ModelUpdate;

    #endregion

    #region Private Methods

    /// <summary>
    /// Relates to all endpoints, as they all share the same memory cache.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<UAEndpointDescriptor, ITypedMemoryCache<UANodeDescriptor, ITypedMemoryCache<UABrowseParameters, UANodeElementCollectionResult>>> TypedMemoryCache => _initializeTypedMemoryCache.Value;

    /// <summary>
    /// One lazily created options instance is reused by every cache level.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private MemoryCacheOptions MemoryCacheOptions => _lazyMemoryCacheOptions.Value;

    private void InnerReadOnlyModelProviderOnModelChange([NotNull] object sender, [NotNull] UAModelUpdateEventArgs eventArgs)
    {
        var endpointDescriptor = eventArgs.EndpointDescriptor;
        var kind = eventArgs.Kind;

        // Handle specific kinds
        switch (kind)
        {
            // Marking an endpoint unfeasible leaves its existing cache in place. Browse simply
            // stops consulting it.
            case UAModelUpdateKind.Unfeasible:
                lock (_serializeEndpointDescriptorSets)
                {
                    _offlineEndpointDescriptorSet.Remove(endpointDescriptor);
                    _unfeasibleEndpointDescriptorSet.Add(endpointDescriptor);
                }
                break;

            case UAModelUpdateKind.ModelChange:
                lock (_serializeEndpointDescriptorSets)
                {
                    _offlineEndpointDescriptorSet.Remove(endpointDescriptor);
                    _unfeasibleEndpointDescriptorSet.Remove(endpointDescriptor);
                    // Removing the endpoint entry fires its eviction callback, which schedules the
                    // inner unsubscribe. Cached results from the old model are never served after
                    // this point.
                    TypedMemoryCache.Remove(endpointDescriptor);
                }
                break;

            // Offline keeps the cache so results stay available while the server is unreachable.
            case UAModelUpdateKind.ModelOffline:
                lock (_serializeEndpointDescriptorSets)
                {
                    _unfeasibleEndpointDescriptorSet.Remove(endpointDescriptor);
                    _offlineEndpointDescriptorSet.Add(endpointDescriptor);
                }
                break;
        }

        // The event is forwarded only after the sets and cache are updated, so a handler that
        // browses again sees the new state. Kinds not handled by the switch are only forwarded.
        ModelUpdate?.Invoke(this, eventArgs);
    }

    /// <summary>
    /// Determines whether a browse result for the given endpoint, node and browse parameters is present in the cache.
    /// </summary>
    private bool IsInBrowseCache([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UABrowseParameters browseParameters)
    {
        // The check short-circuits at the first missing level and creates nothing. Only Browse's
        // GetOrCreate calls populate the cache.
        return TypedMemoryCache.TryGetValue(endpointDescriptor, out var nodeTypedMemoryCache)
               && nodeTypedMemoryCache.TryGetValue(nodeDescriptor, out var parametersTypedMemoryCache)
               && parametersTypedMemoryCache.TryGetValue(browseParameters, out _)
            ;
    }

    private void SubscribeInnerEndpoint([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        _innerReadOnlyModelProvider.SubscribeEndpoint(endpointDescriptor, weak: true);
    }
    
    /// <summary>
    /// The unsubscribe runs about 1000 ms after eviction, on a continuation outside any lock. A
    /// browse within that second subscribes again before this unsubscribe runs.
    /// </summary>
    private void UnsubscribeInnerEndpoint([NotNull] UAEndpointDescriptor endpointDescriptor)
    {
        // Unsubscribe from the inner provider after a short delay.
        Task.Delay(1000).ContinueWith(_ =>
        {
            _innerReadOnlyModelProvider.UnsubscribeEndpoint(endpointDescriptor, weak: true);
        });
    }
    #endregion

    #region Private Fields
        
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IUAReadOnlyModelProvider _innerReadOnlyModelProvider;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Lazy<ITypedMemoryCache<UAEndpointDescriptor, ITypedMemoryCache<UANodeDescriptor, ITypedMemoryCache<UABrowseParameters, UANodeElementCollectionResult>>>> _initializeTypedMemoryCache;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Lazy<MemoryCacheOptions> _lazyMemoryCacheOptions = new(() => new MemoryCacheOptions());

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    private readonly HashSet<UAEndpointDescriptor> _offlineEndpointDescriptorSet = new();

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object _serializeEndpointDescriptorSets = new();

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    private readonly HashSet<UAEndpointDescriptor> _unfeasibleEndpointDescriptorSet = new();

    #endregion
}
