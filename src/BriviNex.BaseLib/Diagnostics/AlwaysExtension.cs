using System.Collections;
using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Argument checks of <see cref="Always"/> in the form of extension methods on the checked value.
/// </summary>
[ComVisible(false)]
public static class AlwaysExtension
{
	/// <summary>
	/// Requires that the condition is true; throws <see cref="ArgumentException"/> otherwise.
	/// </summary>
	[DebuggerStepThrough]
	[AssertionMethod]
	[Throws(typeof(ArgumentException))]
	public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] this bool condition,
		[CanBeNull, CallerArgumentExpression("condition")] string paramName = null)
		=> Always.Requires(condition, paramName);

	/// <summary>
	/// Requires that the value is not null; throws <see cref="ArgumentNullException"/> otherwise.
	/// </summary>
	[DebuggerStepThrough]
	[AssertionMethod]
	[Throws(typeof(ArgumentNullException))]
	public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] this object value,
		[InvokerParameterName, NotNull, CallerArgumentExpression("value")] string paramName = null)
		=> Always.RequiresNotNull(value, paramName);

	/// <summary>
	/// Requires that the sequence and all its elements are not null.
	/// </summary>
	[DebuggerStepThrough]
	[AssertionMethod]
	[Throws(typeof(ArgumentNullException))]
	public static void RequiresAllNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] this IEnumerable sequence,
		[InvokerParameterName, NotNull, CallerArgumentExpression("sequence")] string paramName = null)
		=> Always.RequiresAllNotNull(sequence, paramName);

	/// <summary>
	/// Requires that all elements of the sequence satisfy the predicate.
	/// </summary>
	[DebuggerStepThrough]
	[AssertionMethod]
	[Throws(typeof(ArgumentException))]
	public static void RequiresAll<TElement>([AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] this IEnumerable<TElement> sequence,
		[NotNull] Predicate<TElement> predicate,
		[InvokerParameterName, NotNull, CallerArgumentExpression("sequence")] string paramName = null)
		=> Always.RequiresAll(sequence, predicate, paramName);

	/// <summary>
	/// Requires that the sequence, if not null, contains no null elements.
	/// </summary>
	[DebuggerStepThrough]
	[AssertionMethod]
	[Throws(typeof(ArgumentNullException))]
	public static void RequiresNullOrAllNotNull([CanBeNull] this IEnumerable sequence,
		[InvokerParameterName, NotNull, CallerArgumentExpression("sequence")] string paramName = null)
		=> Always.RequiresNullOrAllNotNull(sequence, paramName);

	/// <summary>
	/// Requires that the condition about the value is true, and returns the value; throws <see cref="ArgumentException"/> otherwise.
	/// </summary>
	[DebuggerStepThrough]
	[Throws(typeof(ArgumentException))]
	public static TValue PassThrough<TValue>([CanBeNull] this TValue value,
		[AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
		[InvokerParameterName, CanBeNull, CallerArgumentExpression("value")] string paramName = null)
		=> Always.PassThrough(value, condition, paramName);

	/// <summary>
	/// Requires that the value is not null, and returns it.
	/// </summary>
	[DebuggerStepThrough]
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static TValue PassThroughNonNull<TValue>([AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] this TValue value,
		[InvokerParameterName, NotNull, CallerArgumentExpression("value")] string paramName = null)
		=> Always.PassThroughNonNull(value, paramName);

	/// <summary>
	/// Requires that the sequence and all its elements are not null, and returns the sequence.
	/// </summary>
	[DebuggerStepThrough]
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	public static TSequence PassThroughAllNonNull<TSequence>([AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] this TSequence sequence,
		[InvokerParameterName, NotNull, CallerArgumentExpression("sequence")] string paramName = null)
		where TSequence : IEnumerable
		=> Always.PassThroughAllNonNull(sequence, paramName);

	/// <summary>
	/// Requires that the sequence, if not null, contains no null elements, and returns the sequence.
	/// </summary>
	[DebuggerStepThrough]
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	public static TSequence PassThroughNullOrAllNonNull<TSequence>([CanBeNull] this TSequence sequence,
		[InvokerParameterName, NotNull, CallerArgumentExpression("sequence")] string paramName = null)
		where TSequence : IEnumerable
		=> Always.PassThroughNullOrAllNonNull(sequence, paramName);

	/// <summary>
	/// Requires that the value of a data member is not null; throws <see cref="InvalidOperationException"/> otherwise.
	/// </summary>
	[DebuggerStepThrough]
	[AssertionMethod]
	[Throws(typeof(InvalidOperationException))]
	public static void RequiresStateNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), CanBeNull] this object value,
		[NotNull, CallerArgumentExpression("value")] string dataMemberName = null)
		=> Always.RequiresStateNotNull(value, dataMemberName);
}
