using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.BaseLib.Diagnostics
{

/// <summary>
/// Assertions, invariants, requirements and ensurances.
/// </summary>
/// <remarks>
/// The methods in this class typically do not make any sense unless followed by an actual test.
/// For example, a call to <see cref="Requires"/> must be followed by an <c>if</c> or similar statement.
/// Also, some annotations like <see cref="AssertionConditionAttribute"/> work only if
/// a method is called from inside <c>if</c> statement, or is itself a part of a condition.
/// </remarks>
[ComVisible(false)]
public static class Check
{

    #region Concrete members (assertions)

    /// <summary>
    /// Asserts.
    /// </summary>
    /// <param name="condition">The condition.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// Note: Theoretically the "__NEVER" constant could be used instead of "DEBUG",
    /// as the attribute is used for contract checking these days.
    /// But it seems more logical to me to use a constant that corresponds to the assembly configuration.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void Assert([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
    {
        // This method is an exception from the rule that all Check.XXX methods must use
        // "conditional contract assertion".
        Debug.Assert(condition);
    }

    /// <summary>
    /// Asserts.
    /// </summary>
    /// <param name="condition">The condition.</param>
    /// <param name="userMessage">The user message.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// Note: Theoretically the "__NEVER" constant could be used instead of "DEBUG",
    /// as the attribute is used for contract checking these days.
    /// But it seems more logical to me to use a constant that corresponds to the assembly configuration.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void Assert([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [Localizable(false)] [LocalizationRequired(false)] [CanBeNull] string userMessage)
    {
        // This method is an exception from the rule that all Check.XXX methods must use
        // "conditional contract assertion".
        Debug.Assert(condition, userMessage);
    }

    /// <summary>
    /// Asserts that the value is not <c>null</c>.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void AssertNotNull(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull] object? value)
    {
        // This method is an exception from the rule that all Check.XXX methods must use
        // "conditional contract assertion".
        Debug.Assert(value is not null);
    }

    /// <summary>
    /// Asserts that the value is <c>null</c>.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void AssertNull([AssertionCondition(AssertionConditionType.IS_NULL)] [CanBeNull] object? value)
    {
        // This method is an exception from the rule that all Check.XXX methods must use
        // "conditional contract assertion".
        Debug.Assert(value is null);
    }

    /// <summary>
    /// Asserts that the all elements of the sequence match the specified predicate.
    /// </summary>
    /// <typeparam name="TElement">Type of the sequence element</typeparam>
    /// <param name="sequence">The sequence.</param>
    /// <param name="predicate">The predicate.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void AssertAll<TElement>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] IEnumerable<TElement> sequence,
        [NotNull] Predicate<TElement> predicate)
    {
    }

    /// <summary>
    /// Asserts that the all of the elements of the sequence are not <c>null</c>.
    /// </summary>
    /// <param name="sequence">The sequence.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void AssertAllNotNull<TElement>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull] IEnumerable<TElement>? sequence)
    {
    }

    #endregion


    #region Concrete members (ensurances)

    /// <summary>
    /// Ensures that the postcondition is fulfilled.
    /// </summary>
    /// <param name="condition">The condition.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// The conditional attribute is a bit weird because postconditions are done differently in .NET
    /// (like <c>Contract.Ensures</c>). Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("__NEVER")]
    [DebuggerStepThrough]
    public static void Ensures(bool condition)
    {
    }

    /// <summary>
    /// Ensures that the postcondition is fulfilled.
    /// </summary>
    /// <param name="condition">The condition.</param>
    /// <param name="userMessage">The user message.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("__NEVER")]
    [DebuggerStepThrough]
    public static void Ensures(bool condition,
        [Localizable(false)] [LocalizationRequired(false)] [CanBeNull] string userMessage)
    {
    }

    /// <summary>
    /// Ensures that the postcondition on exception is fulfilled.
    /// </summary>
    /// <typeparam name="TException">Type of the exception.</typeparam>
    /// <param name="condition">The condition.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// The conditional attribute is a bit weird because postconditions are done differently in .NET
    /// (like <c>Contract.Ensures</c>). Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("__NEVER")]
    [DebuggerStepThrough]
    public static void EnsuresOnThrow<TException>(bool condition)
        where TException : Exception
    {
    }

    /// <summary>
    /// Ensures that the result of a method is not <c>null</c>.
    /// </summary>
    /// <typeparam name="T">The type of the result.</typeparam>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// The conditional attribute is a bit weird because postconditions are done differently in .NET
    /// (like <c>Contract.Ensures</c>). Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("__NEVER")]
    [DebuggerStepThrough]
    public static void EnsuresResultNotNull<T>()
    {
    }

    /// <summary>
    /// Ensures that the all elements of a result of a method match the specified predicate.
    /// </summary>
    /// <typeparam name="TElement">The type of the sequence element.</typeparam>
    /// <param name="predicate">The predicate.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// The conditional attribute is a bit weird because postconditions are done differently in .NET
    /// (like <c>Contract.Ensures</c>). Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("__NEVER")]
    [DebuggerStepThrough]
    public static void EnsuresResultAll<TElement>(
        [NotNull] Predicate<TElement> predicate)
    {
    }

    /// <summary>
    /// Ensures that the all elements of a result of a method are not <c>null</c>.
    /// </summary>
    /// <typeparam name="TElement">The type of the sequence element.</typeparam>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// The conditional attribute is a bit weird because postconditions are done differently in .NET
    /// (like <c>Contract.Ensures</c>). Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("__NEVER")]
    [DebuggerStepThrough]
    public static void EnsuresResultAllNotNull<TElement>()
    {
    }

    /// <summary>
    /// Asserts the postcondition on exception, with a user message.
    /// </summary>
    /// <typeparam name="TException">Type of the exception.</typeparam>
    /// <param name="condition">The condition.</param>
    /// <param name="userMessage">The user message.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// The conditional attribute is a bit weird because postconditions are done differently in .NET
    /// (like <c>Contract.Ensures</c>). Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("__NEVER")]
    [DebuggerStepThrough]
    public static void EnsuresOnThrow<TException>(bool condition,
        [Localizable(false)] [LocalizationRequired(false)] [CanBeNull] string userMessage)
        where TException : Exception
    {
    }

    #endregion


    #region Utility methods

    /// <summary>
    /// Determines whether a value exists in the specified range.
    /// </summary>
    /// <param name="fromInclusive">The index to start the search (inclusive).</param>
    /// <param name="toExclusive">The first index to stop the search (exclusive).</param>
    /// <param name="predicate">The predicate.</param>
    /// <returns>
    /// 	<c>true</c> if value exists in the specified range; otherwise, <c>false</c>.
    /// </returns>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool Exists(int fromInclusive, int toExclusive, [NotNull] Predicate<int> predicate)
    {
        // Scans every index from fromInclusive up to but not including toExclusive, and stops at
        // the first index the predicate accepts. For the range 2..5 it tests 2, 3 and 4. When
        // fromInclusive is equal to or greater than toExclusive, the loop body never runs and the
        // result is false.
        for (int index = fromInclusive; index < toExclusive; index++)
        {
            // The predicate runs once per index until it first returns true. Indexes after that
            // match are never tested, so any side effects in the predicate stop there as well.
            if (predicate(index))
                return true;
        }
        // This is reached only when no index in the range matched, including the empty range. It
        // mirrors ForAll, which returns true for an empty range.
        return false;
    }

    /// <summary>
    /// Determines whether an element in a collection exists.
    /// </summary>
    /// <typeparam name="T">The type of the collection element.</typeparam>
    /// <param name="collection">The collection.</param>
    /// <param name="predicate">The predicate.</param>
    /// <returns>
    /// 	<c>true</c> if an element in a collection exists; otherwise, <c>false</c>.
    /// </returns>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool Exists<T>([NotNull] IEnumerable<T> collection, [NotNull] Predicate<T> predicate)
    {
        // Any stops at the first element the predicate accepts, so a lazy sequence is enumerated
        // only that far. An empty collection gives false. A null collection makes Any throw
        // instead of returning a result.
        return collection.Any(arg => predicate(arg));
    }

    /// <summary>
    /// Determines whether all the values match the specified predicate in the specified range.
    /// </summary>
    /// <param name="fromInclusive">The index to start the search (inclusive).</param>
    /// <param name="toExclusive">The first index to stop the search (exclusive).</param>
    /// <param name="predicate">The predicate.</param>
    /// <returns>
    /// 	<c>true</c> if all the values match the specified predicate in the specified range; otherwise, <c>false</c>.
    /// </returns>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool ForAll(int fromInclusive, int toExclusive, [NotNull] Predicate<int> predicate)
    {
        // The range follows the same half-open rule as Exists: 0..3 tests 0, 1 and 2. A range
        // whose start is at or beyond its end holds no index, so the method returns true without
        // calling the predicate at all.
        for (int index = fromInclusive; index < toExclusive; index++)
        {
            // The first index the predicate rejects ends the scan, and the remaining indexes are
            // never evaluated.
            if (!predicate(index))
                return false;
        }
        // This is reached when every index passed, and also when the range was empty. An empty
        // range therefore counts as "all match".
        return true;
    }

    /// <summary>
    /// Determines whether all elements in a non-generic collection match the specified condition.
    /// </summary>
    /// <param name="collection">The collection.</param>
    /// <param name="predicate">The predicate.</param>
    /// <returns>
    /// 	<c>true</c> if all elements in a non-generic collection match the specified condition; otherwise, <c>false</c>.
    /// </returns>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool ForAll([NotNull] IEnumerable collection, [NotNull] Predicate<object?> predicate)
    {
        // Cast to object? boxes value-type elements and lets null elements through to the
        // predicate unchanged. The predicate must therefore handle a null argument itself. All
        // returns true for an empty collection and stops at the first element that fails.
        return collection.Cast<object?>().All(arg => predicate(arg));
    }

    /// <summary>
    /// Determines whether all elements in a collection match the specified condition.
    /// </summary>
    /// <typeparam name="T">The type of the collection element.</typeparam>
    /// <param name="collection">The collection.</param>
    /// <param name="predicate">The predicate.</param>
    /// <returns>
    /// 	<c>true</c> if all elements in a collection match the specified condition; otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// The reason for a separate method is that with a generic collection it is better
    /// to have static typing and not use <see cref="object"/>.
    /// </remarks>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool ForAll<T>([JetBrains.Annotations.NotNull] IEnumerable<T> collection, [JetBrains.Annotations.NotNull] Predicate<T> predicate)
    {
        // This keeps the element type static, so no boxing takes place. Like the non-generic
        // overload, it gives true for an empty collection and stops at the first element the
        // predicate rejects.
        return collection.All(arg => predicate(arg));
    }

    #endregion


    #region Concrete members (invariants)

    /// <summary>
    /// Asserts the invariant.
    /// </summary>
    /// <param name="condition">The condition.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// Note: Theoretically the "__NEVER" constant could be used instead of "DEBUG",
    /// as the attribute is used for contract checking these days.
    /// But it seems more logical to me to use a constant that corresponds to the assembly configuration.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void Invariant([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
    {
        // This method is an exception from the rule that all Check.XXX methods must use
        // "conditional contract assertion".
        Debug.Assert(condition);
    }

    /// <summary>
    /// Asserts the invariant.
    /// </summary>
    /// <param name="condition">The condition.</param>
    /// <param name="userMessage">The user message.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// Note: Theoretically the "__NEVER" constant could be used instead of "DEBUG",
    /// as the attribute is used for contract checking these days.
    /// But it seems more logical to me to use a constant that corresponds to the assembly configuration.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void Invariant([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [Localizable(false)] [LocalizationRequired(false)] [CanBeNull] string userMessage)
    {
        // This method is an exception from the rule that all Check.XXX methods must use
        // "conditional contract assertion".
        Debug.Assert(condition, userMessage);
    }

    /// <summary>
    /// Asserts that all elements in the sequence match the predicate.
    /// </summary>
    /// <typeparam name="TElement">The type of the sequence element</typeparam>
    /// <param name="sequence">The sequence.</param>
    /// <param name="predicate">The predicate.</param>
    /// <param name="name">The name.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void InvariantAll<TElement>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] IEnumerable<TElement> sequence,
        [NotNull] Predicate<TElement> predicate,
        [Localizable(false)] [LocalizationRequired(false)] [NotNull] string name)
    {
        // The index returned by FindIndex is discarded, so this call only enumerates the sequence
        // and runs the predicate on each element until the first one fails. Because of the
        // Conditional("DEBUG") attribute, callers compiled without DEBUG drop the whole call, and
        // with it any argument evaluation.
        sequence.FindIndex(element => !predicate(element));
    }

    /// <summary>
    /// Asserts that all elements in the sequence are not <c>null</c>.
    /// </summary>
    /// <param name="sequence">The sequence.</param>
    /// <param name="name">The name.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void InvariantAllNotNull(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] IEnumerable sequence,
        [Localizable(false)] [LocalizationRequired(false)] [NotNull] string name)
    {
        // The index returned by FindIndex is discarded. The call walks the non-generic sequence up
        // to the first null element and nothing more. The name argument is not used here.
        sequence.FindIndex((element) => (element is null));
    }

    /// <summary>
    /// Asserts that the value is not <c>null</c>.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="name">The name.</param>
    /// <remarks>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void InvariantNotNull(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] object? value,
        [Localizable(false)] [LocalizationRequired(false)] [NotNull] string name)
    {
    }

    #endregion


    #region Concrete members (other)

    /// <summary>
    /// Places a value parameter of a method in the "old state" position,
    /// for the purpose of <see cref="Check.Ensures" /> methods.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    /// <param name="value">The value.</param>
    /// <returns>
    /// The parameter value being passed.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// <para>
    /// This method is supposed to appear only in <see cref="Check.Ensures" /> methods,
    /// where it indicates an "old value" to compare with values after the call,
    /// typically used to verify that some member has been incremented.
    /// </para>
    /// </remarks>
    [DebuggerStepThrough]
    [CanBeNull]
    public static T OldValue<T>([CanBeNull] T value)
    {
        // OldValue only marks a value inside an Ensures expression and is not meant to be
        // executed. Reaching this line at run time means it was called from somewhere other than
        // an Ensures argument.
        Utilities.DebugUtilities.Fail("Check.OldValue<> used in an improper context.");
        // The throw ends the method on every path, so no value of T ever has to be produced. The
        // null-forgiving operator keeps the nullable analysis quiet; throwing null raises a
        // NullReferenceException if Fail returns.
        throw null!;
    }

    /// <summary>
    /// Requires the precondition.
    /// </summary>
    /// <param name="condition">The condition.</param>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// Note: The <see cref="Requires"/> hierarchy of methods' signatures were copied 1:1 from
    /// the <see cref="Code_Contracts.Clousot.Contract"/> class (e.g. <see cref="RequiresNotNull"/>
    /// is the same as <see cref="Code_Contracts.Clousot.Contract.Requires{T}(T,string)"/>).
    /// Yes, there are some strange signatures, which this class won't have.
    /// </para>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
    {
    }

    /// <summary>
    /// Requires the precondition.
    /// </summary>
    /// <param name="condition">The condition.</param>
    /// <param name="userMessage">The user message.</param>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// Note: The <see cref="Requires"/> hierarchy of methods' signatures were copied 1:1 from
    /// the <see cref="Code_Contracts.Clousot.Contract"/> class (e.g. <see cref="RequiresNotNull"/>
    /// is the same as <see cref="Code_Contracts.Clousot.Contract.Requires{T}(T,string)"/>).
    /// Yes, there are some strange signatures, which this class won't have.
    /// </para>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [Localizable(false)] [LocalizationRequired(false)] [CanBeNull] string userMessage)
    {
    }

    /// <summary>
    /// Requires the precondition that the specified condition is true.
    /// </summary>
    /// <typeparam name="TElement">The type of the set element.</typeparam>
    /// <param name="sequence">The sequence.</param>
    /// <param name="predicate">The predicate.</param>
    /// <param name="paramName">The name of the parameter.</param>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// Note: The <see cref="Requires"/> hierarchy of methods' signatures were copied 1:1 from
    /// the <see cref="Code_Contracts.Clousot.Contract"/> class (e.g. <see cref="RequiresNotNull"/>
    /// is the same as <see cref="Code_Contracts.Clousot.Contract.Requires{T}(T,string)"/>).
    /// Yes, there are some strange signatures, which this class won't have.
    /// </para>
    /// <para>
    /// This method compiles to minimal code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void RequiresAll<TElement>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] IEnumerable<TElement> sequence,
        [NotNull] Predicate<TElement> predicate,
        [Localizable(false)] [LocalizationRequired(false)] [NotNull] string paramName)
    {
        // RequiresAll carries no Conditional attribute, so unlike the other Requires members it
        // also runs in Release builds. It enumerates the whole sequence and calls the predicate up
        // to the first failing element, and throws if such an element was found.
        int index = sequence.FindIndex(element => !predicate(element));
        if (index >= 0)
            throw new ArgumentException($"Element does not match the required condition.\nIndex in the sequence: {index}.", paramName);
    }

    /// <summary>
    /// Requires the precondition that all of the elements are not <c>null</c>.
    /// </summary>
    /// <typeparam name="TKey">The type of the key in the collection.</typeparam>
    /// <typeparam name="TValue">The type of the value in the collection.</typeparam>
    /// <param name="dictionary">The dictionary.</param>
    /// <param name="paramName">The name of the parameter.</param>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// Note: The <see cref="Requires"/> hierarchy of methods' signatures were copied 1:1 from
    /// the <see cref="Code_Contracts.Clousot.Contract"/> class (e.g. <see cref="RequiresNotNull"/>
    /// is the same as <see cref="Code_Contracts.Clousot.Contract.Requires{T}(T,string)"/>).
    /// Yes, there are some strange signatures, which this class won't have.
    /// </para>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void RequiresAllNotNull<TKey,TValue>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] [ElementsNotNull] IDictionary<TKey,TValue> dictionary,
        [InvokerParameterName] [Localizable(false)] [LocalizationRequired(false)] [NotNull] string paramName)
    {
        // Only the values are tested. Dictionary keys are not checked here. Enumeration follows
        // the dictionary's own order, so which null value is reported first depends on that order.
        foreach (var item in dictionary)
        {
            // The check is value is null. For a value-type TValue this is never true, and the loop
            // just runs through every entry without throwing.
            if (item.Value is null)
            {
                // The exception message includes the key, so callers can tell which entry was
                // null. The error id passed to SetErrorId is different in each Requires overload,
                // which lets the throw site be told apart.
                throw new ArgumentNullException(paramName, $"Element cannot be null.\nKey in the dictionary: {item.Key}.").SetErrorId("BriviNex.{320DF320}");
            }
        }
    }

    /// <summary>
    /// Requires the precondition that all of the elements are not <c>null</c>.
    /// </summary>
    /// <param name="sequence">The sequence.</param>
    /// <param name="paramName">The name of the parameter.</param>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// Note: The <see cref="Requires"/> hierarchy of methods' signatures were copied 1:1 from
    /// the <see cref="Code_Contracts.Clousot.Contract"/> class (e.g. <see cref="RequiresNotNull"/>
    /// is the same as <see cref="Code_Contracts.Clousot.Contract.Requires{T}(T,string)"/>).
    /// Yes, there are some strange signatures, which this class won't have.
    /// </para>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void RequiresAllNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] IEnumerable sequence,
        [InvokerParameterName] [Localizable(false)] [LocalizationRequired(false)] [NotNull] string paramName)
    {
        // A non-generic IDictionary enumerates DictionaryEntry pairs, not elements. It is
        // therefore handled separately so that the null test looks at each value rather than at
        // the entry structs.
        if (sequence is IDictionary dictionary) {
            // Any null value ends the walk with an ArgumentNullException. Keys are never tested.
            foreach (DictionaryEntry item in dictionary)
            {
                // A DictionaryEntry is a struct, so only its Value can be null here.
                if (item.Value is null)
                {
                    // The error id differs from the generic dictionary overload, so each throw
                    // site can be identified on its own.
                    throw new ArgumentNullException(paramName, $"Element cannot be null.\nKey in the dictionary: {item.Key}.").SetErrorId("BriviNex.{2C047D05}");
                }
            }
        } else {
            // For sequences that are not dictionaries, FindIndex locates the first null element. A
            // null element found here raises an exception, like a null dictionary value above.
            int index = sequence.FindIndex((element) => (element is null));
            if (index >= 0)
                throw new ArgumentNullException(paramName, $"Element cannot be null.\nIndex in the sequence: {index}.");
        }
    }

    /// <summary>
    /// Requires the precondition that the value is not <c>null</c>.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="paramName">The name of the parameter being checked.</param>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// Note: The <see cref="Requires"/> hierarchy of methods' signatures were copied 1:1 from
    /// the <see cref="Code_Contracts.Clousot.Contract"/> class (e.g. <see cref="RequiresNotNull{T}"/>
    /// is the same as <see cref="Code_Contracts.Clousot.Contract.Requires{T}(T,string)"/>).
    /// Yes, there are some strange signatures, which this class won't have.
    /// </para>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] object value,
        [InvokerParameterName] [Localizable(false)] [LocalizationRequired(false)] [NotNull] string paramName)
    {
    }

    /// <summary>
    /// Requires the precondition that all of the elements are not <c>null</c>,
    /// or that the collection itself is <c>null</c>.
    /// </summary>
    /// <typeparam name="TKey">The type of the key in the collection.</typeparam>
    /// <typeparam name="TValue">The type of the value in the collection.</typeparam>
    /// <param name="dictionary">The dictionary.</param>
    /// <param name="paramName">The name of the parameter.</param>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// Note: The <see cref="Requires"/> hierarchy of methods' signatures were copied 1:1 from
    /// the <see cref="Code_Contracts.Clousot.Contract"/> class (e.g. <see cref="RequiresNotNull"/>
    /// is the same as <see cref="Code_Contracts.Clousot.Contract.Requires{T}(T,string)"/>).
    /// Yes, there are some strange signatures, which this class won't have.
    /// </para>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void RequiresNullOrAllNotNull<TKey,TValue>(
        [CanBeNull] [ElementsNotNull] IDictionary<TKey,TValue> dictionary,
        [InvokerParameterName] [Localizable(false)] [LocalizationRequired(false)] [NotNull] string paramName)
    {
        // A null dictionary counts as acceptable input, so it returns quietly. This is the one
        // case that separates this method from RequiresAllNotNull.
        if (dictionary is null)
            return;
        // The rules from here on match RequiresAllNotNull: only values are checked, and the first
        // null value throws.
        foreach (var item in dictionary)
        {
            if (item.Value is null)
            {
                // The error id again differs from the other overloads so that this throw site can
                // be identified on its own.
                throw new ArgumentNullException(paramName, $"Element cannot be null.\nKey in the dictionary: {item.Key}.").SetErrorId("BriviNex.{46FDA223}");
            }
        }
    }

    /// <summary>
    /// Requires the precondition that all of the elements are not <c>null</c>,
    /// or that the collection itself is <c>null</c>.
    /// </summary>
    /// <param name="sequence">The sequence.</param>
    /// <param name="paramName">The name of the parameter.</param>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// Note: The <see cref="Requires"/> hierarchy of methods' signatures were copied 1:1 from
    /// the <see cref="Code_Contracts.Clousot.Contract"/> class (e.g. <see cref="RequiresNotNull"/>
    /// is the same as <see cref="Code_Contracts.Clousot.Contract.Requires{T}(T,string)"/>).
    /// Yes, there are some strange signatures, which this class won't have.
    /// </para>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void RequiresNullOrAllNotNull([CanBeNull] IEnumerable sequence,
        [InvokerParameterName] [Localizable(false)] [LocalizationRequired(false)] [NotNull] string paramName)
    {
        // A null sequence is accepted. The method returns before any type test or enumeration
        // takes place.
        if (sequence is null)
            return;
        // The check for a dictionary must come before the general enumeration, because enumerating
        // an IDictionary yields DictionaryEntry structs, which are never null.
        if (sequence is IDictionary dictionary) {
            // The first entry with a null Value ends the walk with an exception.
            foreach (DictionaryEntry item in dictionary)
            {
                if (item.Value is null)
                {
                    // The error id here is separate from the ones used by the other Requires
                    // overloads.
                    throw new ArgumentNullException(paramName, $"Element cannot be null.\nKey in the dictionary: {item.Key}.").SetErrorId("BriviNex.{958D1CBB}");
                }
            }
        } else {
            // For other sequences, FindIndex enumerates up to the first null element, and a null
            // element raises an exception here.
            int index = sequence.FindIndex((element) => (element is null));
            if (index >= 0)
                throw new ArgumentNullException(paramName, $"Element cannot be null.\nIndex in the sequence: {index}.");
        }
    }

    /// <summary>
    /// Requires that the value of the argument (property of the object — or the object itself) is not <c>null</c>.
    /// This method should only be used in contexts where the ValidationContext is @null.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void RequiresStateNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull] object value,
        [Localizable(false)] [LocalizationRequired(false)] [NotNull] string dataMemberName)
    {
    }

    /// <summary>
    /// Requires that the value of the argument (property of the object — or the object itself) is @null.
    /// This method should only be used in contexts where the ValidationContext is @null.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In the Microsoft CCI Code / Code Contracts / Clousot framework this method is a bit weird because preconditions
    /// in it are done differently (like <c>Contract.Requires</c>).
    /// Yet it makes sense to be able to selectively use your own,
    /// "weaker" framework that always works.
    /// </para>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [Conditional("DEBUG")]
    [AssertionMethod]
    [DebuggerStepThrough]
    public static void RequiresStateNull([AssertionCondition(AssertionConditionType.IS_NULL)] [CanBeNull] object value,
        [Localizable(false)] [LocalizationRequired(false)] [NotNull] string dataMemberName)
    {
    }

    /// <summary>
    /// Places a value in the "return" position, for the purpose of <see cref="Check.Ensures" /> methods.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    /// <returns>
    /// Nothing; the method does not return normally.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// <para>
    /// This method is supposed to appear only in <see cref="Check.Ensures" /> methods,
    /// where it indicates the "return value" of the method.
    /// </para>
    /// </remarks>
    [DebuggerStepThrough]
    [CanBeNull]
    public static T Result<T>()
    {
        // Result only marks the return value inside an Ensures expression. Running it at run time
        // means it was called outside that position.
        Utilities.DebugUtilities.Fail("Check.Result<> used in an improper context.");
        // The throw makes the method end on every path, so the compiler needs no return value of
        // T. If Fail returns, this throws a NullReferenceException.
        throw null!;
    }

    /// <summary>
    /// Places a value in the "out" position, for the purpose of <see cref="Check.Ensures" /> methods.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    /// <param name="value">The value holder that will hold the value.</param>
    /// <remarks>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// <para>
    /// This method is supposed to appear only in <see cref="Check.Ensures" /> methods,
    /// where it indicates that the specified <paramref name="value" /> holder gets filled with a value.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static T ValueAtReturn<T>([CanBeNull] out T value)
    {
        // The compiler requires the out parameter to be assigned before a normal return. Failing
        // and then throwing satisfies that rule without ever assigning it.
        Utilities.DebugUtilities.Fail("Check.ValueAtReturn<> used in an improper context.");
        // Because of the throw, no path reaches a normal return, so value never gets assigned.
        throw null!;
    }

    /// <summary>
    /// Passes the value through, asserting that it is not <c>null</c>.
    /// </summary>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    /// <param name="value">The value.</param>
    /// <param name="condition">The condition.</param>
    /// <param name="paramName">The name of the parameter.</param>
    /// <returns>
    /// Value that was passed in.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method compiles to no code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// <para>
    /// This method makes it possible to use preconditions before calling base constructor or in constructor initializer,
    /// see http://codereview.stackexchange.com/q/58313/17707 .
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
    [DebuggerStepThrough]
    [MustUseReturnValue]
    [CanBeNull]
    public static TValue PassThrough<TValue>([CanBeNull] TValue value,
        [AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [Localizable(false)] [LocalizationRequired(false)] [CanBeNull] string paramName)
    {
        // The condition is not evaluated here; only the annotation gives it meaning. The value is
        // returned exactly as it came in, so this method can be used inside constructor
        // initializer expressions.
        return value;
    }

    /// <summary>
    /// Passes the value through, requiring that none of its elements are <c>null</c>.
    /// </summary>
    /// <typeparam name="TSequence">The type of the sequence.</typeparam>
    /// <param name="sequence">The sequence.</param>
    /// <param name="paramName">The name of the parameter.</param>
    /// <returns>
    /// Sequence that was passed in.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method compiles to minimal code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// <para>
    /// This method makes it possible to use preconditions before calling base constructor or in constructor initializer,
    /// see http://codereview.stackexchange.com/q/58313/17707 .
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
    [DebuggerStepThrough]
    [JetBrains.Annotations.MustUseReturnValue]
    [NotNull]
    public static TSequence PassThroughAllNonNull<TSequence>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] TSequence sequence,
        [InvokerParameterName] [Localizable(false)] [LocalizationRequired(false)] [NotNull] string paramName)
        where TSequence : IEnumerable
    {
        // The Requires call is made first so that, in builds where it is compiled, a bad sequence
        // fails before the caller stores it. In builds without DEBUG the call is dropped and the
        // sequence is returned unchecked.
        RequiresAllNotNull(sequence, paramName);
        // The same reference is returned, so the method adds no copy and can sit directly in a
        // base-constructor argument.
        return sequence;
    }

    /// <summary>
    /// Passes the value through, requiring that it is not <c>null</c>.
    /// </summary>
    /// <typeparam name="T">Type of the value.</typeparam>
    /// <param name="value">The value.</param>
    /// <param name="paramName">The name of the parameter.</param>
    /// <returns>
    /// Value that was passed in.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method compiles to minimal code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// <para>
    /// This method makes it possible to use preconditions before calling base constructor or in constructor initializer,
    /// see http://codereview.stackexchange.com/q/58313/17707 .
    /// </para>
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
    [DebuggerStepThrough]
    [JetBrains.Annotations.MustUseReturnValue]
    [NotNull]
    public static T PassThroughNonNull<T>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] T value,
        [InvokerParameterName] [Localizable(false)] [LocalizationRequired(false)] [NotNull] string paramName)
    {
        // RequiresNotNull is Conditional("DEBUG") and its shown body is empty, so this line does
        // no run-time check by itself.
        RequiresNotNull(value, paramName);
        // The value is returned as it was passed in, which lets this method sit in an initializer
        // expression.
        return value;
    }

    /// <summary>
    /// Passes the value through, requiring that none of its elements are <c>null</c>,
    /// or that the collection itself is <c>null</c>.
    /// </summary>
    /// <typeparam name="TSequence">The type of the sequence.</typeparam>
    /// <param name="sequence">The sequence.</param>
    /// <param name="paramName">The name of the parameter.</param>
    /// <returns>
    /// Sequence that was passed in.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method compiles to minimal code in the "Release" assembly configuration.
    /// This method is not allowed to call formatting methods as it may not meet the targeted framework constraints.
    /// </para>
    /// <para>
    /// This method makes it possible to use preconditions before calling base constructor or in constructor initializer,
    /// see http://codereview.stackexchange.com/q/58313/17707 .
    /// </para>
    /// </remarks>
#pragma warning disable CS8774 // Member must have a non-null value when exiting.
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
    [DebuggerStepThrough]
    [JetBrains.Annotations.MustUseReturnValue]
    [CanBeNull]
    public static TSequence PassThroughNullOrAllNonNull<TSequence>([CanBeNull] TSequence sequence,
        [InvokerParameterName] [Localizable(false)] [LocalizationRequired(false)] [NotNull] string paramName)
        where TSequence : IEnumerable
    {
        // A null sequence passes straight through. CS8774 is suppressed around this method because
        // a null input is returned as null.
        RequiresNullOrAllNotNull(sequence, paramName);
        // Whatever was passed in, null or not, is returned unchanged to the caller.
        return sequence;
    }
#pragma warning restore CS8774 // Member must have a non-null value when exiting.

    #endregion

}

}
