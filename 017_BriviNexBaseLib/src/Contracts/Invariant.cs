using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Contracts;

/// <summary>
/// Checks of object and class invariants, used in the invariant methods of classes. A violated invariant throws
/// <see cref="InvalidOperationException"/>.
/// </summary>
[ComVisible(false)]
public static class Invariant
{
	/// <summary>
	/// Requires that an invariant condition holds.
	/// </summary>
	/// <param name="condition">The invariant condition.</param>
	/// <exception cref="InvalidOperationException">The condition does not hold.</exception>
	[AssertionMethod]
	public static void Require([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
	{
		Require(condition, null);
	}

	/// <summary>
	/// Requires that an invariant condition holds.
	/// </summary>
	/// <param name="condition">The invariant condition.</param>
	/// <param name="conditionText">The text of the condition, included in the exception message.</param>
	/// <exception cref="InvalidOperationException">The condition does not hold.</exception>
	[AssertionMethod]
	public static void Require([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
		[CanBeNull] string conditionText)
	{
		if (!condition)
			throw new InvalidOperationException(string.IsNullOrEmpty(conditionText)
				? "An invariant does not hold."
				: $"The invariant \"{conditionText}\" does not hold.");
	}

	/// <summary>
	/// Requires that an invariant condition holds. The same as <see cref="Require(bool)"/>.
	/// </summary>
	[AssertionMethod]
	public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition) => Require(condition);

	/// <summary>
	/// Requires that an invariant condition holds. The same as <see cref="Require(bool)"/>.
	/// </summary>
	[AssertionMethod]
	public static void Always([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition) => Require(condition);

	/// <summary>
	/// Requires that an invariant condition holds. The same as <see cref="Require(bool)"/>.
	/// </summary>
	[AssertionMethod]
	public static void InvariantThat([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition) => Require(condition);

	/// <summary>
	/// Requires that a collection and all its elements are not null.
	/// </summary>
	[AssertionMethod]
	public static void RequiresAllNotNull([CanBeNull] IEnumerable collection)
	{
		Require(collection is not null, "collection is not null");
		foreach (object element in collection!)
			Require(element is not null, "all elements are not null");
	}

	/// <summary>
	/// Requires that an object is an instance of a given type.
	/// </summary>
	[AssertionMethod]
	public static void AlwaysIsInheritedFrom<T>([CanBeNull] object obj) => Require(obj is T, "object is " + typeof(T).Name);

	/// <summary>
	/// Requires that the object the invariants are checked for is present.
	/// </summary>
	[AssertionMethod]
	public static void For([CanBeNull] object obj) => Require(obj is not null, "object is not null");
}
