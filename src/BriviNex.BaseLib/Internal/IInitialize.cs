namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Provides a value that is created on initialization (eagerly, in the background, or lazily).
/// </summary>
/// <typeparam name="T">The type of the value.</typeparam>
[ComVisible(false)]
public interface IInitialize<out T>
{
	/// <summary>
	/// Determines whether the value has already been created.
	/// </summary>
	bool IsValueCreated { get; }

	/// <summary>
	/// Gets the value, creating it (or waiting for its creation) if needed.
	/// </summary>
	T Value { get; }
}
