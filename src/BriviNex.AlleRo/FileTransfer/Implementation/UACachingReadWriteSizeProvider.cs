using System.Diagnostics;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

#region class UACachingReadWriteSizeProvider

/// <summary>
/// A read / write size provider that provides sizes using another read / write size provider while caching
/// the previously provided sizes.
/// </summary>

internal class UACachingReadWriteSizeProvider : IUAReadWriteSizeProvider
{
    #region Public methods

    public UACachingReadWriteSizeProvider([NotNull] IUAReadWriteSizeProvider innerReadWriteSizeProvider)
    {
        _innerReadWriteSizeProvider = innerReadWriteSizeProvider;

        // Subscribe
        innerReadWriteSizeProvider.Invalidated += new WeakEventHandlerMimic<ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor? NodeDescriptor)>>(this.InnerReadWriteSizeProviderOnInvalidated,
            handler =>
            {
                innerReadWriteSizeProvider.Invalidated -= handler;
            });

        _initializeMemoryCacheOptions = new Initialize<MemoryCacheOptions>(() => new MemoryCacheOptions());
        // The cache maps each endpoint to a pair of per-node caches. Dropping the endpoint entry
        // discards all node sizes for it at once.
        _initializeTypedMemoryCache = new Initialize<ITypedMemoryCache<UAEndpointDescriptor, (ITypedMemoryCache<UANodeDescriptor, long?> AsymmetricSizes, ITypedMemoryCache<UANodeDescriptor, long?> SymmetricSizes)>>(() => new MemoryCache(MemoryCacheOptions).AsTyped<UAEndpointDescriptor, (ITypedMemoryCache<UANodeDescriptor, long?> AsymmetricSizes, ITypedMemoryCache<UANodeDescriptor, long?> SymmetricSizes)>());
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets a value indicating that this read/write size provider reliably detects all cases of invalidation,
    /// meaning that the method <c>GetReadSize</c> will always provide a valid value and the method <c>GetWriteSize</c> will always provide a valid value.
    /// </summary>
    public bool ReliablyDetectsInvalidation => _innerReadWriteSizeProvider.ReliablyDetectsInvalidation;

    #endregion

    #region Private constants

    /// <summary>
    /// This is a fixed sentinel key that stands for "whole endpoint" in the per-endpoint caches. It
    /// is needed because a null node descriptor cannot be a cache key.
    /// </summary>
    [NotNull]
    private static readonly UANodeDescriptor EndpointRepresentingNodeDescriptor = new UANodeId(0, new Guid("{CCF398D1-433B-4816-9536-582AF9896AA1}"));
    #endregion

    #region Private fields

    [NotNull]
    private readonly IUAReadWriteSizeProvider _innerReadWriteSizeProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<UAEndpointDescriptor, (ITypedMemoryCache<UANodeDescriptor, long?> AsymmetricSizes, ITypedMemoryCache<UANodeDescriptor, long?> SymmetricSizes)>> _initializeTypedMemoryCache;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<MemoryCacheOptions> _initializeMemoryCacheOptions;

    #endregion

    #region Private properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<UAEndpointDescriptor, (ITypedMemoryCache<UANodeDescriptor, long?> AsymmetricSizes, ITypedMemoryCache<UANodeDescriptor, long?> SymmetricSizes)> TypedMemoryCache => _initializeTypedMemoryCache.Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private MemoryCacheOptions MemoryCacheOptions => _initializeMemoryCacheOptions.Value;

    #endregion

    #region Private methods

    /// <summary>
    /// Handles the <c>Invalidated</c> event of <c>_innerReadWriteSizeProvider</c>.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>

    private void InnerReadWriteSizeProviderOnInvalidated([NotNull] object sender, [NotNull] ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor? NodeDescriptor)> eventArgs)
    {
        var endpointDescriptor = eventArgs.Value.EndpointDescriptor;
        var nodeDescriptor = eventArgs.Value.NodeDescriptor;
        // A null node means the whole endpoint is stale, so its entry and both inner caches go
        // away. Otherwise only that node's entries are removed, and only if the endpoint was
        // cached.
        if (nodeDescriptor == null)
        {
            TypedMemoryCache.Remove(endpointDescriptor);
        }
        else
        {
            if (TypedMemoryCache.TryGetValue(endpointDescriptor, out var cachesTuple))
            {
                cachesTuple.AsymmetricSizes.Remove(nodeDescriptor);
                cachesTuple.SymmetricSizes.Remove(nodeDescriptor);
            }
        }

        // Pass through
        this.Invalidated?.Invoke(this, eventArgs);
    }

    #endregion

    #region Public events

    /// <summary>
    /// Occurs when the read/write sizes have been invalidated.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor? NodeDescriptor)>>? Invalidated;

    #endregion

    #region IUAReadWriteSizeProvider Members

    /// <summary>
    /// Returns the read size (maximum size of data for reading) for the given endpoint or node.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor; null reference means the entire endpoint.</param>
    /// <returns>
    /// The size, in bytes; null if this instance cannot determine the size available.
    /// </returns>
    public long? GetReadSize(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor? nodeDescriptor) =>
        TypedMemoryCache.GetOrCreate(endpointDescriptor,
                _ => (AsymmetricSizes: new MemoryCache(MemoryCacheOptions).AsTyped<UANodeDescriptor, long?>(),
                    SymmetricSizes: new MemoryCache(MemoryCacheOptions).AsTyped<UANodeDescriptor, long?>())
            ).AsymmetricSizes.GetOrCreate(nodeDescriptor ?? EndpointRepresentingNodeDescriptor,
                    _ => _innerReadWriteSizeProvider.GetReadSize(endpointDescriptor, nodeDescriptor));

    /// <summary>
    /// Returns the write size (maximum size of data for writing) for the given endpoint or node.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor; null reference means the entire endpoint.</param>
    /// <returns>
    /// The size, in bytes; null if this instance cannot determine the size available.
    /// </returns>
    public long? GetWriteSize(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor? nodeDescriptor) =>
        TypedMemoryCache.GetOrCreate(endpointDescriptor,
                _ => (AsymmetricSizes: new MemoryCache(MemoryCacheOptions).AsTyped<UANodeDescriptor, long?>(),
                    SymmetricSizes: new MemoryCache(MemoryCacheOptions).AsTyped<UANodeDescriptor, long?>())
            ).SymmetricSizes.GetOrCreate(nodeDescriptor ?? EndpointRepresentingNodeDescriptor,
                    _ => _innerReadWriteSizeProvider.GetWriteSize(endpointDescriptor, nodeDescriptor));

    #endregion
}
#endregion
