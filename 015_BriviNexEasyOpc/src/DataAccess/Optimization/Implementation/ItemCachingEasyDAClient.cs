using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation
{
#pragma warning disable 1591
#pragma warning disable 8632
    /// <summary>
    /// EasyDAClient that caches item values and uses them to satisfy reads where the requested data source and value age allow it.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords")] // preserving compatibility
    [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration")] // preserving compatibility
    internal class ItemCachingEasyDAClient : ForwardingEasyDAClient
    {
        // ReSharper disable NotNullMemberIsNotInitialized

        // This autoprop is here to preserve API compatibility.
        /// <summary>
        /// Provides access to parameters of this client.
        /// </summary>
        [NotNull]
        [InvalidValue(typeof(ArgumentNullException))]
        public object Parameters { get; set; } = new();

        /// <summary>
        /// Constructor, used internally.
        /// </summary>
        public ItemCachingEasyDAClient([NotNull] IEasyDAClient innerClient, [NotNull] ITiming timing)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            _timing = timing;
        }

        /// <summary>
        /// Cache key for a read: locale and requested update rate are zeroed and state dropped, so
        /// reads that differ only in those fields share one entry.
        /// </summary>
        [NotNull]
        private static DAItemGroupArguments GetItemCacheKey([NotNull] DAReadItemArguments readItemArguments)
        {
            return new DAItemGroupArguments(Check.PassThroughNonNull(readItemArguments, nameof(readItemArguments)))
            {
                GroupParameters = new DAGroupParameters {Locale = 0, RequestedUpdateRate = 0}, State = null
            };
        }

        /// <summary>
        /// Cache key for a subscription: only the update rate is zeroed and state dropped; the
        /// locale is kept as subscribed.
        /// </summary>
        [NotNull]
        private static DAItemGroupArguments GetItemCacheKey([NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments)
        {
            return new DAItemGroupArguments(Check.PassThroughNonNull(itemSubscriptionArguments, nameof(itemSubscriptionArguments)))
            {
                GroupParameters = {RequestedUpdateRate = 0}, State = null
            };
        }

        /// <summary>
        /// Reads item values specified by the caller.
        /// </summary>
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            if (argumentsArray.Length == 0)
                return Array.Empty<DAVtqResult>();

            // Taken once before the lock so every argument in the batch is judged for age against
            // the same instant.
            long clientBeginReadTick = _timing.GetTickCount64();

            lock (_itemCache)
            {
                // Arguments with no usable cached value go to the inner client in one batch; the
                // others are answered from the cache. The lock is held across that inner read.
                return
                    argumentsArray
                        .Select(arguments => (arguments, FindCachedItemVtqResult(arguments, clientBeginReadTick)))
                        .ToList()
                        .IfThenElse(tuple => tuple.Item2 == null,
                            list => InternalReadMultipleItems(list.Select(tuple => tuple.arguments).ToArray()),
                            list => list.Select(tuple => tuple.Item2));
            }
        }

        /// <summary>
        /// Handles the event of changed item values.
        /// </summary>
        /// <param name="sender">Standard event signature argument.</param>
        /// <param name="itemChangedEventArgs">Standard event signature argument.</param>
        protected override void InnerClientOnItemChanged(object sender, EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            var arguments = itemChangedEventArgs.Arguments;
            int requestedUpdateRate = arguments.GroupParameters.RequestedUpdateRate;
            // Items subscribed with no async updates pass through without touching the cache.
            if (requestedUpdateRate == DAGroupParameters.NoAsyncUpdates)
            {
                base.InnerClientOnItemChanged(sender, itemChangedEventArgs);
                return;
            }

            // Sampled before the base handler runs so the time that handler takes does not count
            // toward the value's age.
            long clientTick = _timing.GetTickCount64();

            // Base
            base.InnerClientOnItemChanged(sender, itemChangedEventArgs);

            // Get cache key from the arguments
            DAItemGroupArguments key = GetItemCacheKey(arguments);

            // Get the VTQ result
            // ReSharper disable once PossibleInvalidCastException
            var vtqResult = (DAVtqResult) itemChangedEventArgs;

            // Determine server tick
            long serverTick = clientTick - requestedUpdateRate;

            // Store the value in the cache
            lock (_itemCache)
                StoreItemVtqResultToCache(key, serverTick, vtqResult);
        }

        /// <summary>
        /// Returns null when the caller must go to the server. Device always misses, and Default
        /// with a value age of 0 misses. Cache, or Default with an age of -1, takes any entry.
        /// Otherwise the entry must be no older than the value age.
        /// </summary>
        [CanBeNull]
        private DAVtqResult? FindCachedItemVtqResult([NotNull] DAReadItemArguments readItemArguments, long clientBeginReadTick)
        {
            var readParameters = readItemArguments.ReadParameters;
            DADataSource dataSource = readParameters.DataSource;

            // First condition: no point at all
            if (dataSource == DADataSource.Device || dataSource == DADataSource.Default && readParameters.ValueAge == 0)
                return null;

            // Get cache key from the arguments
            DAItemGroupArguments key = GetItemCacheKey(readItemArguments);

            // Try to get the cached value from the dictionary
            if (!_itemCache.TryGetValue(key, out var itemCacheEntry))
                return null;

            // If cache should be used unconditionally, we are done
            if (dataSource == DADataSource.Cache || dataSource == DADataSource.Default && readParameters.ValueAge == -1)
                return itemCacheEntry.vtqResult;

            // Determine if the cached value is acceptable
            if (dataSource == DADataSource.Default && itemCacheEntry.serverTick >= clientBeginReadTick - readParameters.ValueAge)
                return itemCacheEntry.vtqResult;
            else
                return null;
        }

        /// <summary>
        /// Reads through the inner client and records every result in the cache, even when some
        /// results in the array are from a different source.
        /// </summary>
        [NotNull, ElementsNotNull]
        private DAVtqResult[] InternalReadMultipleItems([NotNull, ElementsNotNull] DAReadItemArguments[] argumentsArray)
        {
            int count = argumentsArray.Length;
            if (count == 0)
                return Array.Empty<DAVtqResult>();

            // Client Begin Read
            long clientBeginReadTick = _timing.GetTickCount64();

            // Read
            DAVtqResult[] returnValue = base.ReadMultipleItems(argumentsArray);

            // Client End Read
            long clientEndReadTick = _timing.GetTickCount64();

            // Estimated server time is exactly in the middle of the two.
            long clientReadTick = clientBeginReadTick + (long) ((clientEndReadTick - clientBeginReadTick) * 0.5f);

            // Store the results
            for (int itemIndex = 0; itemIndex < count; itemIndex++)
            {
                // Get the arguments and the result
                var arguments = argumentsArray[itemIndex];
                // Results are matched to arguments by index, so the inner read must return one
                // result per argument, in the same order.
                DAVtqResult vtqResult = returnValue[itemIndex];

                // Get cache key from the arguments
                DAItemGroupArguments key = GetItemCacheKey(arguments);

                // Determine server tick
                int valueAge = arguments.ReadParameters.EffectiveValueAge;
                // An unlimited age is stored as long.MinValue, so any later entry for the key
                // replaces it. Otherwise, with a read midpoint of 1000 and an age of 200, the
                // value is dated 800.
                long serverTick = valueAge == DAReadParameters.ValueUnlimitedAge ? long.MinValue : clientReadTick - valueAge;

                // Store the value in the cache
                StoreItemVtqResultToCache(key, serverTick, vtqResult);
            }

            return returnValue;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Keeps the entry with the newer server tick. An equal tick overwrites, so the latest
        /// arrival wins a tie. The caller must hold the lock on the cache.
        /// </summary>
        private void StoreItemVtqResultToCache([NotNull] DAItemGroupArguments key, long serverTick, [NotNull] DAVtqResult vtqResult)
        {
            if (_itemCache.TryGetValue(key, out var itemCacheEntry))
            {
                // Check whether the old record in the item value cache is not newer than what we attempt to add
                if (serverTick < itemCacheEntry.serverTick)
                {
                    // An older result never overwrites a newer one, so a slow read finishing after
                    // a subscription update leaves the update in place.
                    return;
                }
            }

            // Store the value in the cache
            _itemCache[key] = (serverTick, vtqResult);
        }

        [NotNull]
        private readonly ITiming _timing;

        [NotNull]
        private readonly Dictionary<DAItemGroupArguments, (long serverTick, DAVtqResult vtqResult)> _itemCache = new();
    }
}
