using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

/// <summary>
/// Provides maximum sizes that can be used in OPC UA operation, utilizing the notion of an initial and maximum sizes,
/// which can be overridden.
/// Implements <see cref="IUAReadWriteSizeProvider"/> and <see cref="IUANotifyReadWriteSizeOutcome"/>.
/// In the absence of any intervention from the user, it is similar to <see cref="UAInitialReadWriteSizeProvider"/>.
/// When some outcome indications come from the user, it will start testing the boundaries of what the
/// underlying server can handle, limited to the known in advance maximum sizes.
/// </summary>
/// <remarks>
/// For the most purposes, this object may be simply reused by multiple consumers
/// ("thin object", see Roadmap.txt);
/// however, below are exceptions of this rule, or things deserving recommendation:
/// (a) <see cref="Parameters"/> must not be modified by any code after this object has been given to a consumer.
/// (b) Using this provider in combination with so-called lifetime NodeIds - see OPC UA specification, 
///     Part 3, Section 7.7 "Lifetime of NodeIds" - is dangerous.
///     For such NodeIds, this provider will still assume the same maximum size.
///     It is more secure to hold to the initial sizes (as provided by <see cref="UAInitialReadWriteSizeProvider"/>)
///     in such scenarios.
/// </remarks>
internal class UAAdaptiveReadWriteSizeProvider : IUANotifyReadWriteSizeOutcome, IUAReadWriteSizeProvider
{
    public UAAdaptiveReadWriteSizeProvider([NotNull] IUAReadWriteSizeProvider innerReadWriteSizeProvider)
	{
        _innerReadWriteSizeProvider = innerReadWriteSizeProvider;
        // A weak-event mimic is used so that subscribing to a longer-lived inner provider does not
        // keep this provider alive; the lambda lets the mimic detach itself from the inner event.
        innerReadWriteSizeProvider.Invalidated += new WeakEventHandlerMimic<ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor NodeDescriptor)>>(
            InnerReadWriteSizeProviderOnInvalidated,
            handler => innerReadWriteSizeProvider.Invalidated -= handler);

        // Both caches are created lazily, on first use, and all of them share one options
        // instance.
        _initializeMemoryCacheOptions = new(() => new MemoryCacheOptions());

        _initializeTypedMemoryCache = new(() =>
            new MemoryCache(MemoryCacheOptions).
                AsTyped<
                    UAEndpointDescriptor,
                    (
                        ITypedMemoryCache<UANodeDescriptor, BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean> ForRead,
                        ITypedMemoryCache<UANodeDescriptor, BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean> ForWrite
                    )>());
    }

    /// <summary>
    /// A set of <see cref="UAAdaptiveReadWriteSizeProvider"/> parameters.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// Object is initialized to null.
    /// </exception>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAAdaptiveReadWriteSizeProviderParameters Parameters
    {
        get => _parameters;
        // Null is rejected with ArgumentNullException; per the class remarks, parameters must not
        // be replaced once the provider is in use, because algorithms already cached keep the
        // values they were built with.
        set => _parameters = BaseLib.Diagnostics.Check.PassThroughNonNull(value);
    }

    /// <inheritdoc/>
    public void ReadSizeOutcome(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, long size, bool limitExceeded)
    {
        // The outcome is pushed as "succeeded" exactly when the limit was not exceeded;
        // Invalidated is raised only when the push reports that the interval changed, so consumers
        // are not notified for outcomes that taught nothing.
        if (this.GetSizeAlgorithm(endpointDescriptor, nodeDescriptor, forWrite: false).Push(size, !limitExceeded))
        {
            // Copying the delegate first means a handler unsubscribing on another thread between
            // the null check and the call cannot cause a null invocation.
            var temp = Invalidated;
            temp?.Invoke(this, new((endpointDescriptor, nodeDescriptor)));
        }
    }

    /// <inheritdoc/>
    public void WriteSizeOutcome(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, long size, bool limitExceeded)
    {
        if (this.GetSizeAlgorithm(endpointDescriptor, nodeDescriptor, forWrite: true).Push(size, !limitExceeded))
        {
            var temp = Invalidated;
            temp?.Invoke(this, new((endpointDescriptor, nodeDescriptor)));
        }
    }

    /// <inheritdoc/>
    public bool ReliablyDetectsInvalidation => _innerReadWriteSizeProvider.ReliablyDetectsInvalidation;

    /// <inheritdoc/>
    public long? GetReadSize(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
    {
        // A null node asks for an endpoint-wide size, which is not learned here and is passed
        // straight to the inner provider.
        return nodeDescriptor is null ? _innerReadWriteSizeProvider.GetReadSize(endpointDescriptor, null) :
            (long)GetSizeAlgorithm(endpointDescriptor, nodeDescriptor, false).NewArgument;
    }

    /// <inheritdoc/>
    public long? GetWriteSize(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
    {
        return nodeDescriptor is null ? _innerReadWriteSizeProvider.GetWriteSize(endpointDescriptor, null) :
            (long)GetSizeAlgorithm(endpointDescriptor, nodeDescriptor, true).NewArgument;
    }

    /// <inheritdoc/>
    [field: NonSerialized]
    public event EventHandler<ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor? NodeDescriptor)>>?
        Invalidated;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITypedMemoryCache<UAEndpointDescriptor,
        (
            ITypedMemoryCache<UANodeDescriptor, BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean> ForRead,
            ITypedMemoryCache<UANodeDescriptor, BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean> ForWrite
        )> TypedMemoryCache => _initializeTypedMemoryCache.Value;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private MemoryCacheOptions MemoryCacheOptions => _initializeMemoryCacheOptions.Value;

    [NotNull]
    public BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean GetSizeAlgorithm(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, bool forWrite)
    {
        // Two levels of cache: per endpoint, then per node, with read and write kept apart so that
        // a limit learned for reads never constrains writes.
        var instanceCache = TypedMemoryCache.GetOrCreate(endpointDescriptor, _ =>
        (
            new MemoryCache(MemoryCacheOptions).AsTyped<UANodeDescriptor, BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean>(),
            new MemoryCache(MemoryCacheOptions).AsTyped<UANodeDescriptor, BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean>()
        ));
        var sizeAlgorithmMemoryCache = forWrite ? instanceCache.ForWrite : instanceCache.ForRead;
        return sizeAlgorithmMemoryCache.GetOrCreate(nodeDescriptor, _ =>
        {
            // The inner provider's figure takes precedence; the parameter's InitialHighSize is
            // used only when the inner provider returns null for this node.
            var initialHighSize = (forWrite ? _innerReadWriteSizeProvider.GetWriteSize(endpointDescriptor, nodeDescriptor) :
                _innerReadWriteSizeProvider.GetReadSize(endpointDescriptor, nodeDescriptor)) ?? this._parameters.InitialHighSize;

            // When enabled, a new node's starting upper bound is capped by what sibling nodes on
            // the same endpoint and direction have already narrowed down to, so a fresh node does
            // not re-probe sizes a sibling has already seen rejected.
            if (_parameters.BorrowFromOtherNodes)
            {
                foreach (var otherPair in sizeAlgorithmMemoryCache.EntriesEnumerable)
                {
                    if (otherPair.Key != nodeDescriptor)
                    {
                        var otherAlgorithm = otherPair.Value.Value;

                        // Only siblings that started at least as high are consulted; a sibling
                        // with a lower starting bound says nothing about sizes above it. Example:
                        // initial 65536, sibling started at 65536 and narrowed to 32768, so this
                        // node starts at 32768.
                        if (otherAlgorithm.InitialHigh >= initialHighSize)
                        {
                            initialHighSize = Math.Min((long)otherAlgorithm.IntervalHigh, initialHighSize);
                        }
                    }
                }
            }

            // The lower bound always comes from the parameters, while the upper bound may be
            // lowered by borrowing; equality is allowed, so a size equal to a bound is itself a
            // valid candidate.
            return new BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean(
                _parameters.InitialLowSize,
                initialHighSize,
                equalityAllowed: true,
                maximumDelta: _parameters.MaximumDelta,
                maximumQuotient: _parameters.MaximumQuotient);
        });
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UAAdaptiveReadWriteSizeProviderParameters _parameters = new();

    [NotNull]
    private readonly IUAReadWriteSizeProvider _innerReadWriteSizeProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<MemoryCacheOptions> _initializeMemoryCacheOptions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Initialize<ITypedMemoryCache<UAEndpointDescriptor,
        (
            ITypedMemoryCache<UANodeDescriptor, BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean> ForRead,
            ITypedMemoryCache<UANodeDescriptor, BaseLib.Algorithms.Internal.PushDrivenBisectionOfDoubleToBoolean> ForWrite
        )>> _initializeTypedMemoryCache;

    private void InnerReadWriteSizeProviderOnInvalidated(
        [NotNull] object sender, [NotNull] ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor NodeDescriptor)> eventArgs)
    {
        var endpointDescriptor = eventArgs.Value.EndpointDescriptor;
        var nodeDescriptor = eventArgs.Value.NodeDescriptor;
        // A null node from the inner provider means the whole endpoint changed, so all learned
        // sizes for it, read and write, are dropped and will be rebuilt from the inner provider's
        // new figures.
        if (nodeDescriptor is null)
        {
            // Invalidated all - we really need to zap everything for this endpoint.
            this.TypedMemoryCache.Remove(endpointDescriptor);
        }
        else
        {
            // Remove just one object.
            if (TypedMemoryCache.TryGetValue(endpointDescriptor, out var pair))
            {
                // Both directions are dropped, since the event does not say whether the read or
                // the write size changed.
                pair.ForRead.Remove(nodeDescriptor);
                pair.ForWrite.Remove(nodeDescriptor);
            }
        }
        // The inner event is forwarded unchanged, so consumers of this provider also re-query
        // after the inner provider changes.
        var temp = Invalidated;
        temp?.Invoke(this, eventArgs);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
