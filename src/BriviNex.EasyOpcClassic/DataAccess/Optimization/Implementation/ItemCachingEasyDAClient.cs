using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation;

// ----------------------------------------------------------------------------

internal class ItemCachingEasyDAClient: Internal.ForwardingEasyDAClient
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly ITiming _timing;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Dictionary<DAItemGroupArguments, (long Timestamp, DAVtqResult Result)> _itemCache = new();

	public ItemCachingEasyDAClient([NotNull] IEasyDAClient innerClient, [NotNull] ITiming timing)
		: base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
	{
		this._timing = timing;
	}

	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public object Parameters
	{
		get => this._parameters;
		set => this._parameters = value;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private object _parameters = new object();

	/// <summary>
	/// All or nothing: a single cache miss sends every item to the inner client, so results always
	/// come either entirely from the cache or entirely from one read.
	/// </summary>
	public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
	{
		if (argumentsArray.Length == 0)
			return Array.Empty<DAVtqResult>();

		long clientBeginReadTick = this._timing.GetTickCount64();

		// First look up all from the cache
		List<(DAReadItemArguments Arguments, DAVtqResult? Result)> list;
		lock (this._itemCache)
		{
			// Lookups run under the cache lock so that a concurrent store cannot change entries
			// during the pass; the lock is released before any read goes to the inner client.
			list = argumentsArray.Select(arguments => (arguments, Result: this.FindCachedItemVtqResult(arguments,
				clientBeginReadTick))).ToList();
		}

		// If any of them is not found, read all from the inner client.
		return list.IfThenElse(tuple => (tuple.Result == null),
			_ => this.InternalReadMultipleItems(list.Select(tuple => tuple.Arguments).ToArray()),
			list => list.Select(tuple => GetResultWithState(tuple.Result!, tuple.Arguments.State)));
	}

	[NotNull]
	private static DAItemGroupArguments GetItemCacheKey([NotNull] DAReadItemArguments readItemArguments)
	{
		return new DAItemGroupArguments(Check.PassThroughNonNull(readItemArguments, nameof(readItemArguments)))
		{
			GroupParameters = new()
			{
				Locale = 0,
				RequestedUpdateRate = 0,
			},
			State = null,
		};
	}

	[NotNull]
	private static DAItemGroupArguments GetItemCacheKey(
		[NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments)
	{
		return new DAItemGroupArguments(Check.PassThroughNonNull(itemSubscriptionArguments,
			nameof(itemSubscriptionArguments)))
		{
			// Only the rate is zeroed here, so the locale from the subscription stays part of the
			// key.
			GroupParameters = { RequestedUpdateRate = 0 },
			State = null,
		};
	}

	[NotNull]
	private static DAVtqResult GetResultWithState([NotNull] DAVtqResult vtqResult, [CanBeNull] object? state)
	{
		// NOTE: we do not check ClientHandle and ServerHandle, because 1. these should not be cached,
		// 2. these are useless for memory items, so if someone adds them, application for sure does not care about them.
		if (vtqResult.State != state)
			return new DAVtqResult(vtqResult) { State = state };
		return vtqResult;
	}

	protected override void InnerClientOnItemChanged(object sender,
		EasyDAItemChangedEventArgs itemChangedEventArgs)
	{
		EasyDAItemSubscriptionArguments arguments = itemChangedEventArgs.Arguments;

		int requestedUpdateRate = arguments.GroupParameters.RequestedUpdateRate;

		// A rate of -1 marks a subscription-only item, so its values are forwarded but never
		// cached.
		if (requestedUpdateRate == -1)
		{
			// Subscription-only, not memory item. Do not care.
			base.InnerClientOnItemChanged(sender, itemChangedEventArgs);
			return;
		}

		// Get the time of receiving, before calling base class InnerClientOnItemChanged()
		long clientTimestamp = this._timing.GetTickCount64();

		// Forward to the chain
		base.InnerClientOnItemChanged(sender, itemChangedEventArgs);

		// Save the received item
		DAItemGroupArguments key = GetItemCacheKey(arguments);
		DAVtqResult vtqResult = (DAVtqResult)itemChangedEventArgs;
		// Treats an update as if the server sampled it one update period before receipt, so its
		// age is never understated; for example, receipt at tick 10000 with rate 1000 gives 9000.
		long serverTick = clientTimestamp - requestedUpdateRate;
		lock (this._itemCache)
			this.StoreItemVtqResultToCache(key, serverTick, vtqResult);
	}

	[CanBeNull]
	private DAVtqResult? FindCachedItemVtqResult([NotNull] DAReadItemArguments readItemArguments,
		long clientBeginReadTick)
	{
		DAReadParameters readParameters = readItemArguments.ReadParameters;
		DADataSource dataSource = readParameters.DataSource;
		// NOTE: But do not treat Device (or Source) here, even with ValueAge explicitly given.
		// The user wants from device in that case.
		if (dataSource == DADataSource.Device || (dataSource == DADataSource.Default && readParameters.ValueAge == 0))
		{
			return null;
		}
		DAItemGroupArguments key = GetItemCacheKey(readItemArguments);
		if (!this._itemCache.TryGetValue(key, out var findCachedItemVtqResult))
			return null;
		(long groupServerTick, DAVtqResult vtqResult) = findCachedItemVtqResult;
		if (dataSource == DADataSource.Cache || (dataSource == DADataSource.Default && readParameters.ValueAge == -1))
		{
			// This is for Cache (no matter what ValueAge says) and for forever ValueAge (no matter what DataSource is)
			return vtqResult;
		}
		// Fresh when the stored tick is within ValueAge of the read start; for example, start 5000
		// with age 1000 accepts ticks of 4000 or later.
		if (dataSource == DADataSource.Default && groupServerTick >= clientBeginReadTick - readParameters.ValueAge)
			return vtqResult;
		// No result (yet)
		return null;
	}

	[NotNull]
	[ItemNotNull]
	private DAVtqResult[] InternalReadMultipleItems([NotNull] [ItemNotNull] DAReadItemArguments[] argumentsArray)
	{
		int numberOfItems = argumentsArray.Length;
		if (numberOfItems == 0)
			return Array.Empty<DAVtqResult>();

		long clientBeginReadTick = this._timing.GetTickCount64();
		DAVtqResult[] vtqResultArray = base.ReadMultipleItems(argumentsArray);
		long clientEndReadTick = this._timing.GetTickCount64();
		// Client does not know exactly when the server read the item.
		// Take the middle of the time interval when the measurement took place.
		const float serverLateInterval = 0.5f;
		// Midpoint of the read interval; for example, begin 1000 and end 1200 give 1100.
		long serverTick = clientBeginReadTick +
			(long)((clientEndReadTick - clientBeginReadTick) * serverLateInterval);

		// Save all the received items
		lock (this._itemCache)
		{
			for (int index = 0; index < numberOfItems; index++)
			{
				DAReadItemArguments itemArguments = argumentsArray[index];
				DAVtqResult vtqResult = vtqResultArray[index];
				DAItemGroupArguments key = GetItemCacheKey(itemArguments);
				int valueAge = itemArguments.ReadParameters.EffectiveValueAge;
				// A value age of -1 stores long.MinValue, so any later timestamped value replaces
				// this entry.
				long serverTickSinceValueAge = valueAge == -1 ? long.MinValue : serverTick - valueAge;
				this.StoreItemVtqResultToCache(key, serverTickSinceValueAge, vtqResult);
			}
		}

		return vtqResultArray;
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	private void StoreItemVtqResultToCache([NotNull] DAItemGroupArguments key, long serverTick,
		[NotNull] DAVtqResult vtqResult)
	{
		// Entries only move forward in time; an equal tick replaces the entry, an older one is
		// dropped.
		if (this._itemCache.TryGetValue(key, out var cachedItemVtqResult) && serverTick < cachedItemVtqResult.Timestamp)
		{
			// We already have a newer value, do not overwrite it, even with a good quality.
		}
		else
		{
			this._itemCache[key] = (serverTick, vtqResult);
		}
	}
}
