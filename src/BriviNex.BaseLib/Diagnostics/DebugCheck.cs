using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Checks of the state of objects (such as in object invariant methods), made in <b>DEBUG</b> compilations only.
/// </summary>
/// <remarks>
/// For checks that remain in force in all compilations, use <see cref="Always"/>.
/// </remarks>
[ComVisible(false)]
public static class DebugCheck
{
	/// <summary>
	/// Checks that the value is not <see langword="null"/>.
	/// </summary>
	/// <exception cref="InvalidOperationException">The value is <see langword="null"/> (in a <b>DEBUG</b> compilation).</exception>
	[AssertionMethod]
	[Conditional("DEBUG")]
	[DebuggerStepThrough]
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void NotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull] object? value)
	{
		if (value == null)
			throw new InvalidOperationException("A value that the state of the object requires is null.");
	}
}
