namespace BriviNex.BaseLib.Execution;

/// <summary>
/// Holds the "static" data of components (one object per data type) in a stack of levels, so that a part of a program
/// can work with its own static data by entering a new level and leaving it afterwards.
/// </summary>
/// <remarks>
/// There is always at least one level. Components keep a reference to their static data object and re-read it when
/// <see cref="Changed"/> is raised (after a level has been entered or left).
/// </remarks>
[ComVisible(false)]
public static class StaticStorage
{
	/// <summary>
	/// Makes the given dictionary (data objects keyed by their types) the current level.
	/// </summary>
	/// <param name="valueDictionary">The data objects of the new level.</param>
	public static void Enter([NotNull] Dictionary<Type, object> valueDictionary)
	{
		Always.RequiresNotNull(valueDictionary, nameof(valueDictionary));
		lock (Serialize)
			ValueDictionaryStack.Push(valueDictionary);
		OnChanged();
	}

	/// <summary>
	/// Enters a new, empty level.
	/// </summary>
	public static void EnterNew() => Enter(new Dictionary<Type, object>());

	/// <summary>
	/// Leaves the current level, and returns its data objects.
	/// </summary>
	/// <exception cref="InvalidOperationException">Only the initial level remains; it cannot be left.</exception>
	[NotNull]
	public static Dictionary<Type, object> Leave()
	{
		Dictionary<Type, object> valueDictionary;
		lock (Serialize)
		{
			if (ValueDictionaryStack.Count <= 1)
				throw new InvalidOperationException("The initial static storage level cannot be left.");
			valueDictionary = ValueDictionaryStack.Pop();
		}
		OnChanged();
		return valueDictionary;
	}

	/// <summary>
	/// The number of levels entered above the initial one.
	/// </summary>
	public static int Level
	{
		get
		{
			lock (Serialize)
				return ValueDictionaryStack.Count - 1;
		}
	}

	/// <summary>
	/// Gets the data object of the given type in the current level, creating it when the level has none yet.
	/// </summary>
	/// <typeparam name="T">The type of the data object.</typeparam>
	[NotNull]
	public static T Value<T>()
		where T : new()
	{
		lock (Serialize)
		{
			Dictionary<Type, object> valueDictionary = ValueDictionaryStack.Peek();
			if (!valueDictionary.TryGetValue(typeof(T), out object value))
				valueDictionary.Add(typeof(T), value = new T());
			return (T)value;
		}
	}

	/// <summary>
	/// Occurs when the current level has changed (a level has been entered or left).
	/// </summary>
	public static event EventHandler Changed;

	private static void OnChanged() => Changed?.Invoke(null, EventArgs.Empty);

	[NotNull]
	private static readonly object Serialize = new object();

	[NotNull]
	private static readonly Stack<Dictionary<Type, object>> ValueDictionaryStack =
		new Stack<Dictionary<Type, object>>(new[] { new Dictionary<Type, object>() });
}
