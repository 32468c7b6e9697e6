namespace BriviNex.BaseLib;

/// <summary>
/// Checks object invariants (conditions on the state of an object that its members maintain).
/// </summary>
[ComVisible(false)]
public static class Invariant
{
	/// <summary>
	/// Requires that an object invariant holds.
	/// </summary>
	/// <param name="condition">The invariant condition.</param>
	/// <exception cref="InvalidOperationException">The condition is <c>false</c>: the object is in a broken state.</exception>
	[ContractAnnotation("condition:false => halt")]
	public static void Require(bool condition)
	{
		if (!condition)
			throw new InvalidOperationException("An object invariant has been violated; the object is in an inconsistent state.");
	}

	/// <summary>
	/// Requires that an object invariant holds.
	/// </summary>
	/// <param name="condition">The invariant condition.</param>
	/// <param name="conditionText">The text of the condition, for the message.</param>
	/// <exception cref="InvalidOperationException">The condition is <c>false</c>: the object is in a broken state.</exception>
	[ContractAnnotation("condition:false => halt")]
	public static void Require(bool condition, [NotNull] string conditionText)
	{
		if (!condition)
			throw new InvalidOperationException($"An object invariant has been violated ({conditionText}); the object is in an inconsistent state.");
	}

	/// <summary>
	/// Requires that an object invariant holds, in all compilations (the same as <see cref="Require(bool)"/>).
	/// </summary>
	/// <param name="condition">The invariant condition.</param>
	[ContractAnnotation("condition:false => halt")]
	public static void Always(bool condition) => Require(condition);

	/// <summary>
	/// States that the invariants of an object hold; the object checks them in its own invariant method, so there is
	/// nothing more to check here.
	/// </summary>
	/// <param name="obj">The object.</param>
	public static void For([CanBeNull] object? obj)
	{
	}

	/// <summary>
	/// Requires that an object is an instance of the specified type (or of a type derived from it).
	/// </summary>
	/// <typeparam name="T">The type that the object must inherit from.</typeparam>
	/// <param name="obj">The object.</param>
	public static void AlwaysIsInheritedFrom<T>([CanBeNull] object? obj)
	{
		Require(obj is T, $"the object is a {typeof(T)}");
	}
}
