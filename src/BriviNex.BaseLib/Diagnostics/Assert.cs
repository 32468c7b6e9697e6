using System.Collections;
using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Precondition assertions without parameter names, for code whose preconditions are also guaranteed by other means
/// (e.g. attribute constructors). The checks are made in <b>DEBUG</b> compilations only; the pass-through methods
/// always return their argument.
/// </summary>
/// <remarks>
/// For checks that remain in force in all compilations, use <see cref="Always"/>.
/// </remarks>
[ComVisible(false)]
public static class Assert
{
	/// <summary>
	/// Asserts that the argument is not <see langword="null"/>, and returns it.
	/// </summary>
	/// <exception cref="ArgumentNullException">The argument is <see langword="null"/> (in a <b>DEBUG</b> compilation).</exception>
	[AssertionMethod]
	[DebuggerStepThrough]
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	[NotNull]
	public static TValue PassThroughNonNull<TValue>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] TValue value)
	{
		RequiresNotNull(value);
		return value;
	}

	/// <summary>
	/// Asserts that the sequence and all its elements are not <see langword="null"/>, and returns the sequence.
	/// </summary>
	/// <exception cref="ArgumentNullException">The sequence or an element is <see langword="null"/> (in a <b>DEBUG</b> compilation).</exception>
	[AssertionMethod]
	[DebuggerStepThrough]
	[NotNull]
	public static TSequence PassThroughAllNonNull<TSequence>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] TSequence value)
		where TSequence : IEnumerable
	{
		RequiresAllNotNull(value);
		return value;
	}

	/// <summary>
	/// Asserts that the condition on the arguments holds.
	/// </summary>
	/// <exception cref="ArgumentException">The condition is <see langword="false"/> (in a <b>DEBUG</b> compilation).</exception>
	[AssertionMethod]
	[Conditional("DEBUG")]
	[DebuggerStepThrough]
	public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
	{
		if (!condition)
			throw new ArgumentException("An argument does not satisfy the precondition of the method.");
	}

	/// <summary>
	/// Asserts that the argument is not <see langword="null"/>.
	/// </summary>
	/// <exception cref="ArgumentNullException">The argument is <see langword="null"/> (in a <b>DEBUG</b> compilation).</exception>
	[AssertionMethod]
	[Conditional("DEBUG")]
	[DebuggerStepThrough]
	public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull] object? value)
	{
		if (value == null)
			throw new ArgumentNullException();
	}

	/// <summary>
	/// Asserts that an object that the state of the current object requires is specified (not <see langword="null"/>).
	/// </summary>
	/// <param name="value">The object.</param>
	/// <param name="name">The name of the object, for the message.</param>
	/// <exception cref="InvalidOperationException">The object is <see langword="null"/> (in a <b>DEBUG</b> compilation).</exception>
	[AssertionMethod]
	[Conditional("DEBUG")]
	[DebuggerStepThrough]
	public static void SpecifiedObject([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull] object? value, [NotNull] string name)
	{
		if (value == null)
			throw new InvalidOperationException($"The object \"{name}\" is not specified.");
	}

	/// <summary>
	/// Asserts that a condition on the state of the program holds.
	/// </summary>
	/// <exception cref="InvalidOperationException">The condition is <see langword="false"/> (in a <b>DEBUG</b> compilation).</exception>
	[AssertionMethod]
	[Conditional("DEBUG")]
	[DebuggerStepThrough]
	public static void True([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
	{
		if (!condition)
			throw new InvalidOperationException("An asserted condition does not hold.");
	}

	[Conditional("DEBUG")]
	private static void RequiresAllNotNull([CanBeNull] IEnumerable? sequence)
	{
		RequiresNotNull(sequence);
		foreach (object? element in sequence!)
			RequiresNotNull(element);
	}
}
