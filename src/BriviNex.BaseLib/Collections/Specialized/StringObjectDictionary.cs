using System.Collections;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;

namespace BriviNex.BaseLib.Collections.Specialized;

/// <summary>
/// A dictionary of arbitrary objects, keyed by a string.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("5D2E8A17-9C4B-4F3E-B6A0-1E7C3D9F2A48")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_StringObjectDictionary))]
[Description("A dictionary of arbitrary objects, keyed by a string.")]
[ElementsCanBeNull]
public class StringObjectDictionary : Dictionary<string, object>, _StringObjectDictionary
{
	/// <summary>
	/// Initializes a new, empty instance.
	/// </summary>
	public StringObjectDictionary()
	{
	}

	/// <summary>
	/// Initializes a new instance that contains the elements copied from the specified dictionary.
	/// </summary>
	/// <param name="dictionary">The dictionary whose elements are copied.</param>
	public StringObjectDictionary([NotNull, ElementsCanBeNull] IDictionary<string, object> dictionary)
		: base(dictionary ?? throw new ArgumentNullException(nameof(dictionary)))
	{
	}

	/// <summary>
	/// Initializes a new instance with serialized data.
	/// </summary>
	protected StringObjectDictionary([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}

	/// <summary>
	/// A new empty dictionary (a new instance on each read, as the dictionary can be changed).
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static StringObjectDictionary Empty => new StringObjectDictionary();

	IEnumerator _StringObjectDictionary.GetEnumerator() => GetEnumerator();

	/// <summary>
	/// Two dictionaries are equal when they hold the same keys with equal values (keys compared by this dictionary's
	/// comparer), as the keys and parameter objects that contain one compare it.
	/// </summary>
	public override bool Equals(object? obj)
	{
		if (ReferenceEquals(this, obj))
			return true;
		if (obj is not StringObjectDictionary other || other.Count != Count)
			return false;
		foreach (var pair in this)
		{
			if (!other.TryGetValue(pair.Key, out var value) || !Equals(pair.Value, value))
				return false;
		}
		return true;
	}

	/// <inheritdoc />
	public override int GetHashCode() => Count;
}
