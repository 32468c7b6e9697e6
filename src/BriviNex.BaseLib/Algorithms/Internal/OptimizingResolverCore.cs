using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Algorithms.Internal;

/// <summary>
/// The common logic of <see cref="OptimizingResolver{TValue}"/> and <see cref="OptimizingRepetitiveResolver{TValue}"/>:
/// requests to resolve equal values share one resolving by the inner resolver.
/// </summary>
/// <typeparam name="TValue">The type of the values resolved.</typeparam>
/// <remarks>
/// The inner resolving of a value begins with the first request for it, and ends when the last request for it ends.
/// A request that joins a resolving that has already produced a result receives that result at once.
/// </remarks>
[ComVisible(false)]
public abstract class OptimizingResolverCore<TValue>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="OptimizingResolverCore{TValue}"/> class.
	/// </summary>
	/// <param name="valueEqualityComparer">Determines which values are the same for the purpose of sharing.</param>
	protected OptimizingResolverCore([NotNull] IEqualityComparer<TValue> valueEqualityComparer)
	{
		Always.RequiresNotNull(valueEqualityComparer, nameof(valueEqualityComparer));
		_entryDictionary = new Dictionary<TValue, Entry>(valueEqualityComparer);
	}

	/// <summary>
	/// Begins resolving a value.
	/// </summary>
	/// <param name="value">The value to resolve.</param>
	/// <param name="resolvedAction">The action called with each result.</param>
	/// <returns>A handle to pass to <see cref="EndResolving"/>.</returns>
	[NotNull]
	public object BeginResolving([NotNull] TValue value, [NotNull] Action<ValueResult<TValue>> resolvedAction)
	{
		Always.RequiresNotNull(value, nameof(value));
		Always.RequiresNotNull(resolvedAction, nameof(resolvedAction));

		var subscription = new Subscription(resolvedAction);
		bool isNew;
		Entry entry;
		ValueResult<TValue> lastResult;
		lock (_entryDictionary)
		{
			isNew = !_entryDictionary.TryGetValue(value, out entry);
			if (isNew)
			{
				entry = new Entry(value);
				_entryDictionary.Add(value, entry);
			}
			subscription.Entry = entry;
			entry.Subscriptions.Add(subscription);
			lastResult = entry.LastResult;
		}

		if (isNew)
		{
			Entry newEntry = entry;
			object innerHandle = InnerBeginResolving(value, result => OnResolved(newEntry, result));
			bool allEnded;
			lock (_entryDictionary)
			{
				newEntry.InnerHandle = innerHandle;
				// All requests may have ended while the inner resolving was being started.
				allEnded = newEntry.Subscriptions.Count == 0;
			}
			if (allEnded)
				InnerEndResolving(innerHandle);
		}
		else if (lastResult is not null)
			resolvedAction(lastResult);
		return subscription;
	}

	/// <summary>
	/// Ends resolving that has been begun by <see cref="BeginResolving"/>.
	/// </summary>
	/// <param name="handle">The handle returned by <see cref="BeginResolving"/>.</param>
	/// <exception cref="ArgumentException">The handle is not one given by this resolver.</exception>
	public void EndResolving([NotNull] object handle)
	{
		Always.RequiresNotNull(handle, nameof(handle));
		if (handle is not Subscription subscription)
			throw new ArgumentException("The handle has not been given by this resolver.", nameof(handle));

		object innerHandle = null;
		lock (_entryDictionary)
		{
			Entry entry = subscription.Entry;
			if (!entry.Subscriptions.Remove(subscription) || (entry.Subscriptions.Count != 0))
				return;
			_entryDictionary.Remove(entry.Value);
			innerHandle = entry.InnerHandle;
		}
		// A null inner handle means BeginResolving is still starting the inner resolving; it ends it then.
		if (innerHandle is not null)
			InnerEndResolving(innerHandle);
	}

	/// <summary>
	/// Begins resolving the value by the inner resolver.
	/// </summary>
	[NotNull]
	protected abstract object InnerBeginResolving([NotNull] TValue value, [NotNull] Action<ValueResult<TValue>> resolvedAction);

	/// <summary>
	/// Ends resolving the value by the inner resolver.
	/// </summary>
	protected abstract void InnerEndResolving([NotNull] object handle);

	private void OnResolved([NotNull] Entry entry, [NotNull] ValueResult<TValue> result)
	{
		Action<ValueResult<TValue>>[] actions;
		lock (_entryDictionary)
		{
			entry.LastResult = result;
			actions = entry.Subscriptions.Select(subscription => subscription.ResolvedAction).ToArray();
		}
		// The actions are called outside the lock, so they may begin or end resolving themselves.
		foreach (Action<ValueResult<TValue>> action in actions)
			action(result);
	}

	private sealed class Entry
	{
		public Entry(TValue value)
		{
			Value = value;
		}

		public TValue Value { get; }

		[CanBeNull]
		public object InnerHandle { get; set; }

		[CanBeNull]
		public ValueResult<TValue> LastResult { get; set; }

		[NotNull]
		public List<Subscription> Subscriptions { get; } = new();
	}

	private sealed class Subscription
	{
		public Subscription([NotNull] Action<ValueResult<TValue>> resolvedAction)
		{
			ResolvedAction = resolvedAction;
		}

		[NotNull]
		public Action<ValueResult<TValue>> ResolvedAction { get; }

		public Entry Entry { get; set; }
	}

	[NotNull]
	private readonly Dictionary<TValue, Entry> _entryDictionary;
}
