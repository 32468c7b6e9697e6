using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Enables use of the <i>Design by Contract&trade;</i> (DbC) methodology in <i>BriviNex base library</i> based applications.
/// </summary>
/// <completionlist cref="BriviNex.BaseLib.Diagnostics.Check"/>
[ComVisible(false)]
public static class Check
{
    // ===========================================================================
    // Assert
    // ===========================================================================

    /// <summary>
    /// Asserts the specified condition.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking the flow of control - the semantics is as if the check was an assert.
    /// </remarks>
    /// <param name="condition">Condition to be asserted. </param>
    /// <exception cref="ApplicationException">
    /// Thrown when condition is false in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void Assert([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
    {
    }

    /// <summary>
    /// Asserts the specified condition, while providing a user-readable message.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking the flow of control - the semantics is as if the check was an assert.
    /// </remarks>
    /// <param name="condition">Condition to be asserted. </param>
    /// <param name="userMessage">User-readable message that will be passed to the <see cref="ApplicationException"/> exception in case of failure.</param>
    /// <exception cref="ApplicationException">
    /// Thrown when condition is false in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void Assert([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [Localizable(false), LocalizationRequired(false), CanBeNull] string? userMessage)
    {
    }

    /// <summary>
    /// Asserts that the specified value is not <c>null</c>.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking the flow of control - the semantics is as if the check was an assert.
    /// </remarks>
    /// <param name="value">Value to be checked.</param>
    /// <exception cref="ApplicationException"> Thrown when <paramref name="value"/> is <c>null</c> in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void AssertNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
        [CanBeNull] object? value)
    {
    }

    /// <summary>
    /// Asserts that the specified value is <c>null</c>.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking the flow of control - the semantics is as if the check was an assert.
    /// </remarks>
    /// <param name="value">Value to be checked.</param>
    /// <exception cref="ApplicationException">Thrown when <paramref name="value"/> is not <c>null</c> in
    /// a <b>DEBUG</b> compilation.</exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void AssertNull([AssertionCondition(AssertionConditionType.IS_NULL)][CanBeNull] object? value)
    {
    }


    /// <summary>
    /// Asserts that all elements of the specified sequence satisfy one or more predicates.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking the flow of control - the semantics is as if the check was an assert.
    /// </remarks>
    /// <typeparam name="TElement">Type of the element(s) in the collection to be checked.</typeparam>
    /// <param name="sequence">The sequence whose elements will be checked.</param>
    /// <param name="predicate">Delegate to a predicate function that determines whether the condition is satisfied
    /// by an element of a sequence.</param>
    /// <exception cref="ApplicationException">Thrown when any of the elements of <paramref name="sequence" /> does not satisfy
    /// the specified <paramref name="predicate" /> in
    /// a <b>DEBUG</b> compilation.</exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void AssertAll<TElement>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull]
        IEnumerable<TElement> sequence, [NotNull] Predicate<TElement> predicate)
    {
    }

    /// <summary>
    /// Asserts that all elements of the specified sequence are not <c>null</c>.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking the flow of control - the semantics is as if the check was an assert.
    /// </remarks>
    /// <typeparam name="TElement">Type of the element(s) in the collection to be checked.</typeparam>
    /// <param name="sequence">The sequence whose elements will be checked.</param>
    /// <exception cref="ApplicationException">Thrown when any of the elements of <paramref name="sequence" /> is
    /// <c>null</c> in a <b>DEBUG</b> compilation.</exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void AssertAllNotNull<TElement>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [CanBeNull]
        IEnumerable<TElement> sequence)
    {
    }


    // ===========================================================================
    // Ensures
    // ===========================================================================

    /// <summary>
    /// Ensures that after method is exited normally, the specified condition is met.
    /// </summary>
    /// <remarks>
    /// In C# preprocessor stage, if the mandatory symbol <c>__NEVER</c> is defined, the method becomes C# conditional for that symbol.<br/>
    /// This method is disabled with the non-standard symbol, since this is a time-consuming check with little benefit.
    /// </remarks>
    /// <param name="condition">Condition that should have been reached after the method is exited normally.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_POSTCONDITIONS && DEBUG)
    [System.Diagnostics.Conditional("__NEVER")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void Ensures(bool condition)
    {
    }

    /// <summary>
    /// Ensures that after method is exited normally, the specified condition is met, while providing a
    /// human-readable message
    /// </summary>
    /// <param name="condition">Condition that should have been reached after the method is exited normally.</param>
    /// <param name="userMessage">Message that will be passed to the DbCViolatedException in case of failure</param>
    /// <remarks>
    /// In C# preprocessor stage, if the mandatory symbol <c>__NEVER</c> is defined, the method becomes C# conditional for that symbol.<br/>
    /// This method is disabled with the non-standard symbol, since this is a time-consuming check with little benefit.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_POSTCONDITIONS && DEBUG)
    [System.Diagnostics.Conditional("__NEVER")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void Ensures(bool condition, [Localizable(false), LocalizationRequired(false), CanBeNull] string? userMessage)
    {
    }

    /// <summary>
    /// Ensures that after method is exited by throwing a particular exception, the specified condition is met.
    /// </summary>
    /// <param name="condition">Condition that should have been reached after the method is exited by throwing a
    /// particular exception.</param>
    /// <typeparam name="TException">The exception type that should have been thrown.</typeparam>
    /// <remarks>
    /// In C# preprocessor stage, if the mandatory symbol <c>__NEVER</c> is defined, the method becomes C# conditional for that symbol.<br/>
    /// This method is disabled with the non-standard symbol, since this is a time-consuming check with little benefit.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_POSTCONDITIONS && DEBUG)
    [System.Diagnostics.Conditional("__NEVER")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void EnsuresOnThrow<TException>(bool condition)
        where TException : Exception
    {
    }

    /// <summary>
    /// Ensures that after method is exited normally, the returned value is not <c>null</c>.
    /// </summary>
    /// <typeparam name="T">The type of the value returned by the method.</typeparam>
    /// <remarks>
    /// In C# preprocessor stage, if the mandatory symbol <c>__NEVER</c> is defined, the method becomes C# conditional for that symbol.<br/>
    /// This method is disabled with the non-standard symbol, since this is a time-consuming check with little benefit.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_POSTCONDITIONS && DEBUG)
    [System.Diagnostics.Conditional("__NEVER")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void EnsuresResultNotNull<T>()
    {
    }

    /// <summary>
    /// Ensures that after method is exited normally, the returned sequence confirms to the specified predicate.
    /// </summary>
    /// <remarks>
    /// In C# preprocessor stage, if the mandatory symbol <c>__NEVER</c> is defined, the method becomes C# conditional for that symbol.<br/>
    /// This method is disabled with the non-standard symbol, since this is a time-consuming check with little benefit.
    /// </remarks>
    /// <typeparam name="TElement">The type of the elements of the collection returned by the method.</typeparam>
    /// <param name="predicate">Delegate to a predicate function that determines whether the condition is satisfied
    /// by an element of a collection returned by the method.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_POSTCONDITIONS && DEBUG)
    [System.Diagnostics.Conditional("__NEVER")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void EnsuresResultAll<TElement>([NotNull] Predicate<TElement> predicate)
    {
    }

    /// <summary>
    /// Ensures that after method is exited normally, the elements of returned sequence are not <c>null</c>.
    /// </summary>
    /// <remarks>
    /// In C# preprocessor stage, if the mandatory symbol <c>__NEVER</c> is defined, the method becomes C# conditional for that symbol.<br/>
    /// This method is disabled with the non-standard symbol, since this is a time-consuming check with little benefit.
    /// </remarks>
    /// <typeparam name="TElement">The type of the elements of the collection returned by the method.</typeparam>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_POSTCONDITIONS && DEBUG)
    [System.Diagnostics.Conditional("__NEVER")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void EnsuresResultAllNotNull<TElement>()
    {
    }

    /// <summary>
    /// Ensures that after method is exited by throwing a particular exception, the specified condition,
    /// while providing a human-readable message.
    /// </summary>
    /// <param name="condition">Condition that should have been reached after the method is exited by throwing a
    /// particular exception.</param>
    /// <typeparam name="TException">The exception type that should have been thrown.</typeparam>
    /// <param name="userMessage">Message that will be passed to the DbCViolatedException in case of failure</param>
    /// <remarks>
    /// In C# preprocessor stage, if the mandatory symbol <c>__NEVER</c> is defined, the method becomes C# conditional for that symbol.<br/>
    /// This method is disabled with the non-standard symbol, since this is a time-consuming check with little benefit.
    /// </remarks>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_POSTCONDITIONS && DEBUG)
    [System.Diagnostics.Conditional("__NEVER")]
#endif
    [System.Diagnostics.DebuggerStepThrough]
    public static void EnsuresOnThrow<TException>(bool condition,
        [Localizable(false), LocalizationRequired(false), CanBeNull] string? userMessage)
        where TException : Exception
    {
    }


    // ===========================================================================
    // Evaluation
    // ===========================================================================

    /// <summary>
    /// Evaluates whether at least one value in the sequence of numbers satisfies specified conditions.
    /// </summary>
    /// <param name="fromInclusive">The value where to start the sequence.</param>
    /// <param name="toExclusive">The value where to end the sequence.</param>
    /// <param name="predicate">Delegate to a predicate function that determines whether the condition is satisfied
    /// by an each element of a sequence.</param>
    /// <returns>
    /// <c>true</c> if any element in the sequence satisfies the condition;
    /// <c>false</c> otherwise.
    /// </returns>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool Exists(int fromInclusive, int toExclusive, [NotNull] Predicate<int> predicate)
    {
        for (int index = fromInclusive; index < toExclusive; index++)
        {
            if (predicate(index))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Evaluates whether at least one value in the specified sequence satisfies specified conditions.
    /// </summary>
    /// <typeparam name="T">The type of the elements of the collection.</typeparam>
    /// <param name="collection">The collection to be evaluated.</param>
    /// <param name="predicate">Delegate to a predicate function that determines whether the condition is satisfied
    /// by an element of a sequence.</param>
    /// <returns>
    /// <c>true</c> if any element in the collection satisfies the specified condition;
    /// <c>false</c> otherwise.
    /// </returns>
    /// <remarks>
    /// <para>Internally, a straightforward iteration is made and the condition is checked by the <paramref name="predicate"/>.</para>
    /// </remarks>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool Exists<T>([NotNull] IEnumerable<T> collection, [NotNull] Predicate<T> predicate)
    {
        return collection.Any(arg => predicate(arg));
    }

    /// <summary>
    /// Evaluates whether all values in the sequence of numbers satisfy specified conditions.
    /// </summary>
    /// <param name="fromInclusive">The value where to start the sequence.</param>
    /// <param name="toExclusive">The value where to end the sequence.</param>
    /// <param name="predicate">Delegate to a predicate function that determines whether the condition is satisfied
    /// by an each element of a sequence.</param>
    /// <returns>
    /// <c>true</c> if every element in the sequence satisfies the condition;
    /// <c>false</c> otherwise.
    /// </returns>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool ForAll(int fromInclusive, int toExclusive, [NotNull] Predicate<int> predicate)
    {
        for (int index = fromInclusive; index < toExclusive; index++)
        {
            if (!predicate(index))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Evaluates whether all elements of the specified sequence satisfy a condition.
    /// </summary>
    /// <param name="collection">The collection to be evaluated.</param>
    /// <param name="predicate">Delegate to a predicate function that determines whether the condition is satisfied
    /// by an each element of a sequence.</param>
    /// <returns>
    /// <c>true</c> if every element of the source sequence passes the test in
    /// the specified predicate, or if the sequence is empty; otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// <para>Internally, a straightforward iteration is made and the condition is checked by the <paramref name="predicate"/>.</para>
    /// </remarks>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool ForAll([NotNull] IEnumerable collection, [NotNull] Predicate<object?> predicate)
    {
        return collection.Cast<object>().All(arg => predicate(arg));
    }

    /// <summary>
    /// Evaluates whether all elements of the specified sequence satisfy a condition.
    /// </summary>
    /// <typeparam name="T">The type of the elements of the collection.</typeparam>
    /// <param name="collection">The collection to be evaluated.</param>
    /// <param name="predicate">Delegate to a predicate function that determines whether the condition is satisfied
    /// by an each element of a sequence.</param>
    /// <returns>
    /// <c>true</c> if every element of the source sequence passes the test in
    /// the specified predicate, or if the sequence is empty; otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// <para>Internally, a straightforward iteration is made and the condition is checked by the <paramref name="predicate"/>.</para>
    /// </remarks>
    [DebuggerStepThrough]
    [Pure]
    [MustUseReturnValue]
    public static bool ForAll<T>([NotNull] IEnumerable<T> collection, [NotNull] Predicate<T> predicate)
    {
        return collection.All(arg => predicate(arg));
    }

    // ===========================================================================
    // Invariant
    // ===========================================================================

    /// <summary>
    /// Asserts that an invariant described by the specified condition is met.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).
    /// </para>
    /// <para>The method is suitable for checking internal consistency of the data structure - the semantics is as
    /// if the check was an assert.</para>
    /// </remarks>
    /// <param name="condition">Condition to be asserted. </param>
    /// <exception cref="ApplicationException">
    /// Thrown when condition is false in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [AssertionMethod]
    [System.Diagnostics.DebuggerStepThrough]
    public static void Invariant([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
    {
    }

    /// <summary>
    /// Asserts that an invariant described by the specified condition is met, while providing a
    /// user-readable message.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).
    /// </para>
    /// <para>The method is suitable for checking internal consistency of the data structure - the semantics is as
    /// if the check was an assert.</para>
    /// </remarks>
    /// <param name="condition">Condition to be asserted. </param>
    /// <param name="userMessage">User-readable message that will be passed to the
    /// <see cref="ApplicationException"/> exception in case of failure.</param>
    /// <exception cref="ApplicationException">
    /// Thrown when condition is false in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [System.Diagnostics.DebuggerStepThrough]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [AssertionMethod]
    public static void Invariant([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [Localizable(false), LocalizationRequired(false), CanBeNull] string? userMessage)
    {
    }

    /// <summary>
    /// Asserts that all elements of the specified sequence are neither <c>null</c> nor otherwise violate an
    /// invariant condition, while providing a user-readable message describing the condition when the invariant is violated.
    /// </summary>
    /// <typeparam name="TElement">Type of the element(s) in the collection to be checked.</typeparam>
    /// <param name="sequence">The sequence whose elements will be checked.</param>
    /// <param name="predicate">Delegate to a predicate function that determines whether the condition is satisfied
    /// by an element of a sequence.</param>
    /// <param name="name">User-readable name of the sequence as a whole that will be used in composing the
    /// user-oriented message.</param>
    /// <exception cref="ApplicationException">
    /// Thrown when any element of the sequence does not satisfy the predicate in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_INVARIANTS && DEBUG)
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [AssertionMethod]
    [System.Diagnostics.DebuggerStepThrough]
    public static void InvariantAll<TElement>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
        [NotNull] IEnumerable<TElement> sequence, [NotNull] Predicate<TElement> predicate,
        [Localizable(false), LocalizationRequired(false), NotNull] string name)
    {
        int index = sequence.FindIndex(element => !predicate(element));
        if (index >= 0)
            throw new ApplicationException($"Invariant violated: element at index {index} of {name} does not satisfy the condition.");
    }

    /// <summary>
    /// Asserts that all elements of the specified sequence are not <c>null</c>, while providing a user-readable message.
    /// </summary>
    /// <param name="sequence">The sequence whose elements will be checked.</param>
    /// <param name="name">User-readable name to be used in the message in case the value is <c>null</c>. </param>
    /// <exception cref="ApplicationException">
    /// Thrown when any element of the sequence is <c>null</c> in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_INVARIANTS && DEBUG)
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [AssertionMethod]
    [System.Diagnostics.DebuggerStepThrough]
    public static void InvariantAllNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][NotNull]
        IEnumerable sequence, [Localizable(false)][LocalizationRequired(false)][NotNull] string name)
    {
        int index = sequence.FindIndex(element => element == null);
        if (index >= 0)
            throw new ApplicationException($"Invariant violated: element at index {index} of {name} is null.");
    }

    /// <summary>
    /// Asserts that the specified value is not <c>null</c>, while providing a user-readable message.
    /// </summary>
    /// <param name="value">Value to be checked.</param>
    /// <param name="name">User-readable name to be used in the message in case of failure. </param>
    /// <exception cref="ApplicationException">
    /// Thrown when <paramref name="value"/> is <c>null</c> in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
#if !(ENABLE_INVARIANTS && DEBUG)
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    [AssertionMethod]
    [System.Diagnostics.DebuggerStepThrough]
    public static void InvariantNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][NotNull]
        object? value, [Localizable(false)][LocalizationRequired(false)][NotNull] string name)
    {
    }


    // ===========================================================================
    // OldValue
    // ===========================================================================

    /// <summary>
    /// Used in a postcondition to indicate the value of the parameter at the time that method is entered.
    /// </summary>
    /// <typeparam name="T">The type of the parameter or property.</typeparam>
    /// <param name="value">The parameter or property whose value is indicated.</param>
    /// <returns>
    /// Value of the object reference.
    /// </returns>
    /// <remarks>
    /// This method should only be called as an argument to a method with <b>Ensures</b> in its name.
    /// </remarks>
    [DebuggerStepThrough]
    [CanBeNull]
    public static T? OldValue<T>([CanBeNull] T? value)
    {
        DebugUtilities.Fail("Check.OldValue<> used in an improper context.");
        throw null!;
    }

    // ===========================================================================
    // PassThrough
    // ===========================================================================

    /// <summary>
    /// Asserts and returns the value of the argument.
    /// </summary>
    /// <typeparam name="TValue">The type of the argument.</typeparam>
    /// <param name="value">The value of the argument.</param>
    /// <param name="condition">Condition to be asserted. </param>
    /// <param name="paramName">The name of the argument corresponding to this value.</param>
    /// <returns>
    /// Unmodified value of the argument.
    /// </returns>
    /// <remarks>
    /// <para>The method is suitable for checking both the data validity and the flow of control - the semantics is as
    /// if the check was an assert.</para>
    /// </remarks>
    /// <exception cref="ApplicationException">
    /// Thrown when condition is false in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [CanBeNull]
    public static TValue? PassThrough<TValue>([CanBeNull] TValue? value,
        [AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [Localizable(false), LocalizationRequired(false), CanBeNull] string? paramName)
    {
        return value;
    }

    /// <summary>
    /// Asserts that the sequence is neither <c>null</c> nor it contains any <c>null</c> elements and
    /// returns the sequence.
    /// </summary>
    /// <typeparam name="TSequence">The type of the sequence.</typeparam>
    /// <param name="sequence">The sequence.</param>
    /// <param name="paramName">The name of the parameter corresponding to this sequence.</param>
    /// <returns>
    /// Unmodified sequence.
    /// </returns>
    /// <exception cref="ApplicationException">
    /// Thrown when sequence is null or any matching condition failed in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [NotNull]
    public static TSequence PassThroughAllNonNull<TSequence>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] TSequence sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequired(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
        where TSequence : IEnumerable
    {
        return sequence;
    }

    /// <summary>
    /// Asserts that the value is neither <c>null</c> nor it contains that it meets the other specified conditions and
    /// returns the value.
    /// </summary>
    /// <typeparam name="T">The type of the parameter.</typeparam>
    /// <param name="value">The parameter value.</param>
    /// <param name="paramName">The name of the parameter corresponding to this value.</param>
    /// <returns>
    /// Unmodified value.
    /// </returns>
    /// <exception cref="ApplicationException">
    /// Thrown when the value does not meet the condition in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [NotNull]
    public static T PassThroughNonNull<T>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)][NotNull] T value,
        [InvokerParameterName, Localizable(false), LocalizationRequired(false), NotNull, CallerArgumentExpression("value")] string paramName = null)
    {
        return value;
    }

    /// <summary>
    /// Makes sure that the the method argument sequence is either <c>null</c> or its elements are not <c>null</c>.
    /// </summary>
    /// <typeparam name="TSequence">The type of the argument.</typeparam>
    /// <param name="sequence">The sequence representing the method argument.</param>
    /// <param name="paramName">The name of the method parameter.</param>
    /// <returns>
    /// The sequence, unchanged.
    /// </returns>
    /// <exception cref="ApplicationException">
    /// Thrown in case of a contract failure in a <b>DEBUG</b> compilation.
    /// </exception>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [CanBeNull]
    public static TSequence? PassThroughNullOrAllNonNull<TSequence>(
        [CanBeNull] TSequence? sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequired(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
        where TSequence : IEnumerable
    {
        return sequence;
    }

    // ===========================================================================
    // Requires
    // ===========================================================================

    /// <summary>
    /// Asserts that the specified condition is met.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking method arguments or other prerequisites.
    /// </remarks>
    /// <param name="condition">Condition to be asserted. </param>
    /// <exception cref="ApplicationException">
    /// Thrown when condition is false in a <b>DEBUG</b> compilation.
    /// </exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
    {
    }

    /// <summary>
    /// Asserts that the specified condition is met, while providing a user-readable message.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking method arguments or other prerequisites.
    /// </remarks>
    /// <param name="condition">Condition to be asserted.</param>
    /// <param name="userMessage">User-readable message that will be passed to the <see cref="ApplicationException"/> exception in case of failure. </param>
    /// <exception cref="ApplicationException">
    /// Thrown when condition is false in a <b>DEBUG</b> compilation.
    /// </exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [Localizable(false), LocalizationRequired(false), CanBeNull] string? userMessage)
    {
    }

    /// <summary>
    /// Asserts that all elements of the specified sequence satisfy one or more predicates, while providing a
    /// user-readable message.
    /// </summary>
    /// <remarks>
    /// The method is suitable for checking method arguments or other prerequisites.
    /// </remarks>
    /// <typeparam name="TElement">Type of the element(s) in the collection.</typeparam>
    /// <param name="sequence">The sequence whose elements will be checked.</param>
    /// <param name="predicate">Delegate to a predicate function that determines whether the condition is satisfied
    /// by an element of a sequence.</param>
    /// <param name="paramName">User-readable name to be used in the message in case of failure.</param>
    /// <exception cref="ApplicationException">
    /// Thrown when any of the elements of <paramref name="sequence" /> does not satisfy the
    /// specified <paramref name="predicate" /> in a <b>DEBUG</b> compilation.
    /// </exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
    public static void RequiresAll<TElement>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
        [NotNull] IEnumerable<TElement> sequence, [NotNull] Predicate<TElement> predicate,
        [Localizable(false), LocalizationRequired(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
    {
        int index = sequence.FindIndex(element => !predicate(element));
        if (index >= 0)
            throw new ApplicationException($"Element of {paramName} does not match the required condition.\nIndex in the sequence: {index}.");
    }

    /// <summary>
    /// Asserts that all elements of the specified dictionary are not <c>null</c>, while providing a user-readable message.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking method arguments or other prerequisites.
    /// </remarks>
    /// <param name="dictionary">The dictionary whose elements will be checked.</param>
    /// <param name="paramName">The name of the parameter corresponding to this dictionary.</param>
    /// <exception cref="ArgumentNullException" >
    /// Thrown when any element of the dictionary is <c>null</c> in a <b>DEBUG</b> compilation.
    /// </exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    public static void RequiresAllNotNull<TKey, TValue>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL), ElementsNotNull, NotNull]
        IDictionary<TKey, TValue> dictionary,
        [InvokerParameterName, Localizable(false), LocalizationRequired(false), NotNull, CallerArgumentExpression("dictionary")] string paramName = null)
    {
        foreach (KeyValuePair<TKey, TValue> keyValuePair in dictionary)
        {
            if (keyValuePair.Value == null)
            {
                string message = $"Element cannot be null.\nKey in the dictionary: {keyValuePair.Key}.";
                throw new ArgumentNullException(paramName, message).SetErrorId("BriviNex.{320DF320}");
            }
        }
    }

    /// <summary>
    /// Asserts that all elements of the specified sequence are not <c>null</c>, while providing a user-readable message.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking method arguments or other prerequisites.
    /// </remarks>
    /// <param name="sequence">The sequence whose elements will be checked.</param>
    /// <param name="paramName">The name of the parameter corresponding to this sequence.</param>
    /// <exception cref="ArgumentNullException" >
    /// Thrown when any element of the sequence is <c>null</c> in a <b>DEBUG</b> compilation.
    /// </exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    public static void RequiresAllNotNull(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull]
        IEnumerable sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequired(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
    {
        if (sequence is IDictionary dictionary)
        {
            foreach (DictionaryEntry dictionaryEntry in dictionary)
            {
                if (dictionaryEntry.Value == null)
                {
                    string message = $"Element cannot be null.\nKey in the dictionary: {dictionaryEntry.Key}.";
                    throw new ArgumentNullException(paramName, message).SetErrorId("BriviNex.{2C047D05}");
                }
            }
        }
        else
        {
            int index = sequence.FindIndex(element => element == null);
            if (index >= 0)
                throw new ArgumentNullException(paramName, $"Element cannot be null.\nIndex in the sequence: {index}.");
        }
    }

    /// <summary>
    /// Asserts that the method argument is not <c>null</c>, while providing a user-readable message.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).
    /// </remarks>
    /// <param name="value">The method argument value to be checked.</param>
    /// <param name="paramName">The name of the parameter corresponding to the checked value.</param>
    /// <exception cref="ApplicationException">
    /// Thrown when the value is <c>null</c> in a <b>DEBUG</b> compilation.
    /// </exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] object value,
        [InvokerParameterName, Localizable(false), LocalizationRequired(false), NotNull, CallerArgumentExpression("value")] string paramName = null)
    {
    }

    /// <summary>
    /// Asserts that the specified dictionary is either <c>null</c> or its elements are not <c>null</c>,
    /// while providing a user-readable message.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking method arguments or other prerequisites.
    /// </remarks>
    /// <param name="dictionary">The dictionary whose elements will be checked.</param>
    /// <param name="paramName">The name of the parameter corresponding to this dictionary.</param>
    /// <exception cref="ArgumentNullException"> Thrown when any element of the dictionary is
    /// <c>null</c> in a <b>DEBUG</b> compilation.</exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    public static void RequiresNullOrAllNotNull<TKey, TValue>([CanBeNull, ElementsNotNull]
        IDictionary<TKey, TValue>? dictionary,
        [InvokerParameterName, Localizable(false), LocalizationRequired(false), NotNull, CallerArgumentExpression("dictionary")] string paramName = null)
    {
        if (dictionary == null)
            return;

        foreach (KeyValuePair<TKey, TValue> keyValuePair in dictionary)
        {
            if (keyValuePair.Value == null)
            {
                string message = $"Element cannot be null.\nKey in the dictionary: {keyValuePair.Key}.";
                throw new ArgumentNullException(paramName, message).SetErrorId("BriviNex.{46FDA223}");
            }
        }
    }

    /// <summary>
    /// Asserts that the specified sequence is either <c>null</c> or its elements are not <c>null</c>.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking method arguments or other prerequisites.
    /// </remarks>
    /// <param name="sequence">The sequence whose elements will be checked.</param>
    /// <param name="paramName">The name of the parameter corresponding to this sequence.</param>
    /// <exception cref="ArgumentNullException"> Thrown when any element of the sequence is
    /// <c>null</c> in a <b>DEBUG</b> compilation.</exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    public static void RequiresNullOrAllNotNull([CanBeNull]
        IEnumerable? sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequired(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
    {
        if (sequence == null)
            return;

        if (sequence is IDictionary dictionary)
        {
            foreach (DictionaryEntry dictionaryEntry in dictionary)
            {
                if (dictionaryEntry.Value == null)
                {
                    string message = $"Element cannot be null.\nKey in the dictionary: {dictionaryEntry.Key}.";
                    throw new ArgumentNullException(paramName, message).SetErrorId("BriviNex.{958D1CBB}");
                }
            }
        }
        else
        {
            int index = sequence.FindIndex(element => element == null);
            if (index >= 0)
                throw new ArgumentNullException(paramName, $"Element cannot be null.\nIndex in the sequence: {index}.");
        }
    }

    /// <summary>
    /// Requires that a property or a field as used in a <code>GetObjectData()</code> method is not <c>null</c>.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking method arguments or other prerequisites.
    /// </remarks>
    /// <param name="value">The value of the property or a field.</param>
    /// <param name="dataMemberName">Name of the property or field. This name will be used when generating the error message.</param>
    /// <exception cref="ApplicationException">
    /// Thrown when the value is <c>null</c> in a <b>DEBUG</b> compilation.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// Thrown when the value can only be meaningfully obtained from the run-time state.
    /// </exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    public static void RequiresStateNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), CanBeNull]
        object value, [Localizable(false), LocalizationRequired(false), NotNull] string dataMemberName)
    {
    }

    /// <summary>
    /// Requires that a property or a field as used in a <code>GetObjectData()</code> method is not <c>null</c>.
    /// </summary>
    /// <remarks>
    /// Condition of the method is readily visible to the compilers. The condition is removed at run-time in non-DEBUG compilations.<br/>
    /// In C# preprocessor stage, if symbol <c>DISABLE_ASSERTIONS</c> is defined, the method becomes C# conditional for this symbol
    /// (alongside with the DEBUG conditional variant).<br/>
    /// The method is suitable for checking method arguments or other prerequisites.
    /// </remarks>
    /// <param name="value">The value of the property or a field.</param>
    /// <param name="dataMemberName">Name of the property or field. This name will be used when generating the error message.</param>
    /// <exception cref="ApplicationException">
    /// Thrown when the value is not <c>null</c> in a <b>DEBUG</b> compilation.
    /// </exception>
    /// <exception cref="NotSupportedException">
    /// Thrown when the value can only be meaningfully set to run-time state instead.
    /// </exception>
    [DebuggerStepThrough]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [AssertionMethod]
#if !DISABLE_ASSERTIONS
    [System.Diagnostics.Conditional("DEBUG")]
#endif
    public static void RequiresStateNull([AssertionCondition(AssertionConditionType.IS_NULL), CanBeNull]
        object? value, [Localizable(false), LocalizationRequired(false), NotNull] string dataMemberName)
    {
    }

    // ===========================================================================
    // Result
    // ===========================================================================

    /// <summary>
    /// Used in a postcondition to indicate the return value of a method.
    /// </summary>
    /// <typeparam name="T">The type of the return value.</typeparam>
    /// <returns>
    /// Return value of the routine.
    /// </returns>
    /// <remarks>
    /// <para>This method should only be called as an argument to a method with <b>Ensures</b> in its name. </para>
    /// </remarks>
    [DebuggerStepThrough]
    [CanBeNull]
    public static T? Result<T>()
    {
        DebugUtilities.Fail("Check.Result<> used in an improper context.");
        throw null!;
    }

    // ===========================================================================
    // ValueAtReturn
    // ===========================================================================

    /// <summary>
    /// Indicates a value of the in parameter at the exit of the method for a postcondition.
    /// </summary>
    /// <typeparam name="T">The type of the method parameter.</typeparam>
    /// <param name="value">The method parameter that the caller of the method has bound to the variable.</param>
    /// <returns>
    /// Value of the parameter <paramref name="value"/> at the end of the method.
    /// </returns>
    /// <remarks>
    /// <para>This method should only be called as an argument to a method with <b>Ensures</b> in its name.</para>
    /// </remarks>
    [CanBeNull]
    public static T? ValueAtReturn<T>([CanBeNull] out T? value)
    {
        DebugUtilities.Fail("Check.ValueAtReturn<> used in an improper context.");
        throw null!;
    }
}
