using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Reactive;

/// <summary>
/// Splits the values it observes by a key, and sends the values of each key to an observer of its own. The observer
/// for a key is created when a value with that key is first observed.
/// </summary>
/// <typeparam name="TValue">The type of the observed values.</typeparam>
/// <typeparam name="TKey">The type of the keys.</typeparam>
/// <remarks>
/// An error or the completion is sent to all observers created so far. Notifications are serialized, so the
/// observer may be notified from several threads.
/// </remarks>
[ComVisible(false)]
public class DynamicSplittingObserver<TValue, TKey> : IObserver<TValue>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DynamicSplittingObserver{TValue,TKey}"/> class.
	/// </summary>
	/// <param name="keySelector">Gives the key of an observed value.</param>
	/// <param name="createObserverFunction">Creates the observer for the values of a key.</param>
	public DynamicSplittingObserver([NotNull] Func<TValue, TKey> keySelector,
		[NotNull] Func<TKey, IObserver<TValue>> createObserverFunction)
	{
		Always.RequiresNotNull(keySelector, nameof(keySelector));
		Always.RequiresNotNull(createObserverFunction, nameof(createObserverFunction));
		_keySelector = keySelector;
		_createObserverFunction = createObserverFunction;
	}

	/// <inheritdoc />
	public void OnNext(TValue value)
	{
		lock (_observerDictionary)
		{
			TKey key = _keySelector(value);
			if (!_observerDictionary.TryGetValue(key, out IObserver<TValue> observer))
			{
				observer = _createObserverFunction(key);
				_observerDictionary.Add(key, observer);
			}
			observer.OnNext(value);
		}
	}

	/// <inheritdoc />
	public void OnError(Exception error)
	{
		lock (_observerDictionary)
		{
			foreach (IObserver<TValue> observer in _observerDictionary.Values)
				observer.OnError(error);
		}
	}

	/// <inheritdoc />
	public void OnCompleted()
	{
		lock (_observerDictionary)
		{
			foreach (IObserver<TValue> observer in _observerDictionary.Values)
				observer.OnCompleted();
		}
	}

	[NotNull]
	private readonly Func<TValue, TKey> _keySelector;

	[NotNull]
	private readonly Func<TKey, IObserver<TValue>> _createObserverFunction;

	[NotNull]
	private readonly Dictionary<TKey, IObserver<TValue>> _observerDictionary = new();
}
