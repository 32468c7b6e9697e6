using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
// ReSharper disable UnusedTypeParameter // Keep type parameters on methods to have generic inference from the command line.

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Provides static methods for use in program assertions (contracts).
/// </summary>
/// <remarks>
/// Unlike the <see cref="Debug"/> class where the assertions are not compiled in the release code,
/// the methods of this class will be evaluated in all builds, including the release build.
/// </remarks>
[ComVisible(false)]
public static class Always
{
    /// <summary>
    /// Initializes the static class.
    /// </summary>
    /// <remarks>
    /// This method does nothing but forces called to initialize the static class. You need to (should?) call
    /// this method early in any potentially critical application.
    /// </remarks>
    public static void Initialize()
    {
    }

    /// <summary>
    /// Passes the specified reference value as output for inline use in constructor call to base. If the
    /// condition is not met, the method throws <see cref="ArgumentException"/>.
    /// </summary>
    /// <typeparam name="TValue">Type of the value passed.</typeparam>
    /// <param name="value">Value.</param>
    /// <param name="condition">Condition requirement for the parameter.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <returns>The same value that was passed in.</returns>
    /// <exception cref="T:System.ArgumentException"> Thrown if the <paramref name="condition"/> is not met. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>PassThrough</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static TValue PassThrough<TValue>([CanBeNull] TValue value,
        [AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false), CallerArgumentExpression("value")] string paramName = null)
    {
        // A null message is forwarded, so the thrown exception uses the default message of
        // ArgumentException.
        return PassThrough(value, condition, paramName, null);
    }

    /// <summary>
    /// Passes the specified reference value as output for inline use in constructor call to base. If the
    /// condition is not met, the method throws <see cref="ArgumentException"/>.
    /// </summary>
    /// <typeparam name="TValue">Type of the value passed.</typeparam>
    /// <param name="value">Value.</param>
    /// <param name="condition">Condition requirement for the parameter.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <param name="userMessage">User-readable message that will be included in the possible exception.</param>
    /// <returns>The same value that was passed in.</returns>
    /// <exception cref="T:System.ArgumentException"> Thrown if the <paramref name="condition"/> is not met. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>PassThrough</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    // ReSharper disable once UnusedParameter.Global
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static TValue PassThrough<TValue>([CanBeNull] TValue value,
        [AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string paramName, [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage)
    {
        // This one builds ArgumentException directly with the message first and the parameter name
        // second, as its constructor expects, and attaches its own error id.
        if (!condition)
        {
            // A null userMessage leaves the exception's default message in place.
            throw new ArgumentException(userMessage, paramName).SetErrorId("BriviNex.{5D6AFA6A}");
        }
        return value;
    }

    /// <summary>
    /// Passes the specified reference value as output for inline use in constructor call to base. If the
    /// condition is not met, the method throws an exception of type <typeparamref name="TArgumentException"/>.
    /// </summary>
    /// <typeparam name="TValue">Type of the value passed.</typeparam>
    /// <typeparam name="TArgumentException">Type of the exception to be thrown.</typeparam>
    /// <param name="value">Value.</param>
    /// <param name="condition">Condition requirement for the parameter.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <param name="userMessage">User-readable message that will be included in the possible exception.</param>
    /// <returns>The same value that was passed in.</returns>
    /// <exception cref="T:System.ArgumentException"> Thrown if the <paramref name="condition"/> is not met. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>PassThrough</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [CanBeNull]
    [Throws("{TArgumentException}")]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static TValue PassThrough<TValue, TArgumentException>([CanBeNull] TValue value,
        [AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition, [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string paramName, [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage) where TArgumentException : ArgumentException
    {
        if (!condition)
        {
            // Creation goes through Activator unless the type is ArgumentException itself. The
            // value is returned only if the condition holds.
            throw CreateArgumentException<TArgumentException>(paramName, userMessage);
        }
        return value;
    }

    /// <summary>
    /// Passes the specified sequence as output for inline use in constructor call to base. If the sequence
    /// contains any <see langword="null"/>, the method throws <see cref="ArgumentNullException"/>.
    /// </summary>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>PassThrough</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static TSequence PassThroughAllNonNull<TSequence>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] TSequence sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
        where TSequence : IEnumerable
    {
        // The sequence reference is checked before its elements. A null sequence throws
        // ArgumentNullException for paramName, not for an element.
        RequiresAllNotNull(sequence, paramName);
        return sequence;
    }

    /// <summary>
    /// Passes the specified non-null sequence as output for inline use in constructor call to base. If the sequence
    /// is <see langword="null"/>, the method throws <see cref="ArgumentNullException"/>.
    /// </summary>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>PassThrough</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static TSequence PassThroughAllNonNull<TSequence, TElement>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] TSequence sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
        where TSequence : INonNullEnumerable<TElement>
    {
        // For INonNullEnumerable this resolves to the overload that checks only the reference.
        RequiresAllNotNull(sequence, paramName);
        return sequence;
    }

    /// <summary>
    /// Passes the specified non-<see langword="null"/> reference value as output for inline use in constructor call to base. If the
    /// value is <see langword="null"/>, the method throws <see cref="ArgumentNullException"/>.
    /// </summary>
    /// <typeparam name="TValue">Type of the value passed.</typeparam>
    /// <param name="value">Value.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <returns>The same value that was passed in.</returns>
    /// <exception cref="T:System.ArgumentNullException"> Thrown if the <paramref name="value"/> is <see langword="null"/>. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>PassThrough</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    // ReSharper disable once UnusedTypeParameter
    public static TValue PassThroughNonNull<TValue>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] [NotNull] TValue value,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("value")] string paramName = null)
    {
        // The value is returned unchanged after the check, so the call can stand inside a
        // base-constructor argument list.
        RequiresNotNull(value, paramName);
        return value;
    }

    /// <summary>
    /// Passes the specified sequence as output for inline use in constructor call to base. If the
    /// reference is <see langword="null"/>, the method returns without any action. If the sequence contains any
    /// <see langword="null"/>, the method throws <see cref="ArgumentNullException"/>.
    /// </summary>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>PassThrough</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static TSequence PassThroughNullOrAllNonNull<TSequence>(
        [CanBeNull] TSequence sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null) where TSequence : IEnumerable
    {
        // A null sequence is returned as null without an exception.
        RequiresNullOrAllNotNull(sequence, paramName);
        return sequence;
    }

    /// <summary>
    /// Passes the specified sequence as output for inline use in constructor call to base. If the
    /// reference is <see langword="null"/>, the method returns without any action. If the sequence contains any
    /// <see langword="null"/>, the method throws <see cref="ArgumentNullException"/>.
    /// </summary>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>PassThrough</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [MustUseReturnValue]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static TSequence PassThroughNullOrAllNonNull<TSequence, TElement>(
        [CanBeNull] TSequence sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null) where TSequence : INonNullEnumerable<TElement>
    {
        // A null sequence is returned as null.
        RequiresNullOrAllNotNull(sequence, paramName);
        return sequence;
    }

    /// <summary>
    /// Requires that the specified condition takes place.
    /// </summary>
    /// <param name="condition">Condition.</param>
    /// <param name="paramName">Name of the parameter to be included in the exception.</param>
    /// <exception cref="ArgumentException">Thrown if the parameter is not met.</exception>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false), CallerArgumentExpression("condition")] string paramName = null)
    {
        // Because this goes through the generic path, ArgumentException is built there with its
        // own error id.
        Requires<ArgumentException>(condition, paramName);
    }

    /// <summary>
    /// Requires that the specified condition takes place.
    /// </summary>
    /// <param name="condition">Condition.</param>
    /// <param name="paramName">Name of the parameter to be included in the exception.</param>
    /// <param name="userMessage">User-readable message that will be included in the exception.</param>l>
    /// <exception cref="ArgumentException">Thrown if the parameter is not met.</exception>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Requires([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string paramName, [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage)
    {
        Requires<ArgumentException>(condition, paramName, userMessage);
    }

    /// <summary>
    /// Requires that the specified condition takes place.
    /// </summary>
    /// <typeparam name="TArgumentException">Type of the exception to be thrown.</typeparam>
    /// <param name="condition">Condition.</param>
    /// <param name="paramName">Name of the parameter to be included in the exception.</param>
    /// <exception cref="ArgumentException">Thrown if the parameter is not met.</exception>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws("{TArgumentException}")]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Requires<TArgumentException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false), CallerArgumentExpression("condition")] string paramName = null) where TArgumentException : ArgumentException
    {
        if (!condition)
        {
            // Without a message, only paramName reaches the exception constructor.
            throw CreateArgumentException<TArgumentException>(paramName, null);
        }
    }

    /// <summary>
    /// Requires that the specified condition takes place.
    /// </summary>
    /// <typeparam name="TArgumentException">Type of the exception to be thrown.</typeparam>
    /// <param name="condition">Condition.</param>
    /// <param name="paramName">Name of the parameter to be included in the exception.</param>
    /// <param name="userMessage">User-readable message that will be included in the exception.</param>l>
    /// <exception cref="ArgumentException">Thrown if the parameter is not met.</exception>
    [DebuggerStepThrough]
    [Throws("{TArgumentException}")]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    // ReSharper disable once UnusedParameter.Global
    public static void Requires<TArgumentException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string paramName, [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage) where TArgumentException : ArgumentException
    {
        if (!condition)
        {
            throw CreateArgumentException<TArgumentException>(paramName, userMessage);
        }
    }

    /// <summary>
    /// Requires that the specified condition takes place.
    /// </summary>
    /// <param name="condition">Condition.</param>
    /// <exception cref="Exception">Thrown if the parameter is not met.</exception>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws("{TException}")]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresCore<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition) where TException : Exception
    {
        if (!condition)
        {
            // TException may also derive from ArgumentException, and then it is built with no
            // parameter name.
            throw CreateException<TException>(null);
        }
    }

    /// <summary>
    /// Requires that the specified condition takes place.
    /// </summary>
    /// <param name="condition">Condition.</param>
    /// <param name="userMessage">User-readable message that will be included in the exception.</param>l>
    /// <exception cref="Exception">Thrown if the parameter is not met.</exception>
    [DebuggerStepThrough]
    [Throws("{TException}")]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresCore<TException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage) where TException : Exception
    {
        if (!condition)
        {
            // The message is passed as the only constructor argument unless TException derives
            // from ArgumentException.
            throw CreateException<TException>(userMessage);
        }
    }

    /// <summary>
    /// Requires that the specified predicate evaluates to <see langword="true"/> for all elements in the sequence.
    /// </summary>
    /// <typeparam name="TElement">Type of element in the sequence.</typeparam>
    /// <param name="sequence">Sequence of elements.</param>
    /// <param name="predicate">Function that decides whether an element is acceptable.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <exception cref="T:System.ArgumentNullException"> Thrown if the <paramref name="sequence"/> is <see langword="null"/>. </exception>
    /// <exception cref="T:System.ArgumentException"> Thrown if the predicate evaluates to <see langword="false"/> for any element. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>RequiresAll</b> call(s), you can use these fake tags in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentNullException"/&gt;
    /// &lt;exception cref="T:System.ArgumentException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresAll<TElement>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] IEnumerable<TElement> sequence,
        [NotNull] Predicate<TElement> predicate, [NotNull, Localizable(false), LocalizationRequiredAttribute(false), CallerArgumentExpression("sequence")] string paramName = null)
    {
        RequiresNotNull(sequence, paramName);

        // Only the first rejected element is reported. The predicate is not called for elements
        // after it, so any side effects it has stop there.
        var index = sequence.FindIndex(element => !predicate(element));
        if (index >= 0)
        {
            // This throws a plain ArgumentException, not ArgumentNullException, because the
            // element exists but was rejected by the predicate.
            throw new ArgumentException(
                "Element is invalid." +
                "\nIndex in the sequence: " + index + ".",
                paramName).SetErrorId("BriviNex.{52A7D1DC}");
        }
    }

    /// <summary>
    /// Requires that the specified dictionary is null-safe.
    /// </summary>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>RequiresAllNotNull</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentNullException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresAllNotNull<TKey, TValue>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL), ElementsNotNull, NotNull] IDictionary<TKey, TValue> dictionary,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("dictionary")] string paramName = null)
    {
        RequiresNotNull(dictionary, paramName);

        // Only values are checked against null. A value-type TValue is never null, so for it the
        // loop only enumerates.
        foreach (KeyValuePair<TKey, TValue> keyValue in dictionary)
        {
            if (keyValue.Value == null)
            {
                throw new ArgumentNullException(paramName,
                    "Element cannot be null." +
                    "\nKey in the dictionary: " + keyValue.Key + ".").SetErrorId("BriviNex.{EE39BB2D}");
            }
        }
    }

    /// <summary>
    /// Requires that the specified sequence does not contain any <see langword="null"/> elements.
    /// </summary>
    /// <param name="sequence">Sequence of elements.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <exception cref="T:System.ArgumentNullException"> Thrown if the <paramref name="sequence"/> is <see langword="null"/> or if any element of the sequence is <see langword="null"/>. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>RequiresAllNotNull</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentNullException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresAllNotNull(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] IEnumerable sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
    {
        RequiresNotNull(sequence, paramName);

        // Enumerating an IDictionary yields DictionaryEntry structs, which are never null, so the
        // index scan below would always pass. Dictionaries therefore check each Value and report
        // the key. Keys themselves are not checked.
        if (sequence is IDictionary dictionary)
        {
            foreach (DictionaryEntry dictionaryEntry in dictionary)
            {
                if (dictionaryEntry.Value == null)
                {
                    throw new ArgumentNullException(paramName,
                        "Element cannot be null." +
                        "\nKey in the dictionary: " + dictionaryEntry.Key + ".").SetErrorId("BriviNex.{1E2F0794}");
                }
            }
            // Returning here skips the index scan, which cannot find a null among DictionaryEntry
            // items.
            return;
        }

        // FindIndex gives the zero-based position of the first null, or a negative value when
        // there is none. An empty sequence passes. For example, [a, null, null] reports index 1.
        var index = sequence.FindIndex(element => element == null);
        if (index >= 0)
        {
            throw new ArgumentNullException(paramName,
                "Element cannot be null." +
                "\nIndex in the sequence: " + index + ".").SetErrorId("BriviNex.{C4201449}");
        }
    }

    /// <summary>
    /// Requires that the specified sequence does not contain any <see langword="null"/> elements.
    /// </summary>
    /// <param name="sequence">Sequence of elements.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <exception cref="T:System.ArgumentNullException"> Thrown if the <paramref name="sequence"/> is <see langword="null"/> or if any element of the sequence is <see langword="null"/>. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>RequiresAllNotNull</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentNullException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresAllNotNull<TElement>(
        [AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] INonNullEnumerable<TElement> sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
    {
        // Only the reference is checked. The INonNullEnumerable type itself stands for elements
        // that are not null, so no scan is made. Overload resolution prefers this overload to the
        // IEnumerable one for such sequences.
        RequiresNotNull(sequence, paramName);
    }

    /// <summary>
    /// Requires that the specified reference is not <see langword="null"/>.
    /// </summary>
    /// <param name="value">Reference.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <exception cref="T:System.ArgumentNullException"> Thrown if the parameter is <see langword="null"/>. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>RequiresNotNull</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentNullException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    // ReSharper disable once UnusedParameter.Global
    public static void RequiresNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), NotNull] object value,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("value")] string paramName = null)
    {
        // ArgumentNullException is created with paramName as its parameter name. Because there is
        // no message, the exception type's default text applies.
        Requires<ArgumentNullException>(value != null, paramName);
    }

    /// <summary>
    /// Requires that the specified dictionary, if not <see langword="null"/>, is null-safe.
    /// </summary>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>RequiresNullOrAllNotNull</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentNullException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresNullOrAllNotNull<TKey, TValue>(
        [CanBeNull, ElementsNotNull] IDictionary<TKey, TValue> dictionary,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("dictionary")] string paramName = null)
    {
        // A null dictionary is allowed here. Only a present dictionary must have no null values.
        if (dictionary == null)
        {
            return;
        }

        foreach (KeyValuePair<TKey, TValue> keyValue in dictionary)
        {
            if (keyValue.Value == null)
            {
                throw new ArgumentNullException(paramName,
                    "Element cannot be null." +
                    "\nKey in the dictionary: " + keyValue.Key + ".").SetErrorId("BriviNex.{C2694C36}");
            }
        }
    }

    /// <summary>
    /// Requires that the specified sequence either is <see langword="null"/>, or it does not contain
    /// any <see langword="null"/> elements.
    /// </summary>
    /// <param name="sequence">Sequence of elements.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <exception cref="T:System.ArgumentNullException"> Thrown if any element of the sequence is <see langword="null"/>. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>RequiresNullOrAllNotNull</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentNullException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresNullOrAllNotNull(
        [CanBeNull] IEnumerable sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
    {
        // A null sequence is accepted here, unlike in RequiresAllNotNull.
        if (sequence == null)
        {
            return;
        }

        // The same dictionary handling as in RequiresAllNotNull: values are checked, keys are
        // reported, and the index scan is skipped.
        if (sequence is IDictionary dictionary)
        {
            foreach (DictionaryEntry dictionaryEntry in dictionary)
            {
                if (dictionaryEntry.Value == null)
                {
                    throw new ArgumentNullException(paramName,
                        "Element cannot be null." +
                        "\nKey in the dictionary: " + dictionaryEntry.Key + ".").SetErrorId("BriviNex.{A24BB599}");
                }
            }
            return;
        }

        // The first null element's zero-based index is reported. An empty sequence passes.
        var index = sequence.FindIndex(element => element == null);
        if (index >= 0)
        {
            throw new ArgumentNullException(paramName,
                "Element cannot be null." +
                "\nIndex in the sequence: " + index + ".").SetErrorId("BriviNex.{6B09ECA5}");
        }
    }

    /// <summary>
    /// Requires that the specified sequence either is <see langword="null"/>, or it does not contain
    /// any <see langword="null"/> elements.
    /// </summary>
    /// <param name="sequence">Sequence of elements.</param>
    /// <param name="paramName">Name of the parameter to be included in the possible exception.</param>
    /// <exception cref="T:System.ArgumentNullException"> Thrown if any element of the sequence is <see langword="null"/>. </exception>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>RequiresNullOrAllNotNull</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.ArgumentNullException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(ArgumentNullException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresNullOrAllNotNull<TElement>(
        [CanBeNull] INonNullEnumerable<TElement> sequence,
        [InvokerParameterName, Localizable(false), LocalizationRequiredAttribute(false), NotNull, CallerArgumentExpression("sequence")] string paramName = null)
    {
    }

    /// <summary>
    /// Requires that the specified state takes place.
    /// </summary>
    /// <exception cref="T:System.InvalidOperationException"> <paramref name="condition"/> is not <see langword="true"/>. </exception>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(InvalidOperationException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresState([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
    {
        // Both non-generic RequiresState overloads fix the exception type to
        // InvalidOperationException.
        RequiresState<InvalidOperationException>(condition, null);
    }

    /// <summary>
    /// Requires that the specified condition takes place.
    /// </summary>
    /// <param name="condition">Condition.</param>
    /// <param name="userMessage">User-readable message that will be included in the exception.</param>
    /// <exception cref="InvalidOperationException">Thrown if the operation is not valid.</exception>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(InvalidOperationException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresState([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage)
    {
        RequiresState<InvalidOperationException>(condition, userMessage);
    }

    /// <summary>
    /// Requires that the specified state takes place.
    /// </summary>
    /// <remarks>
    /// When "Exceptions" section of your documentation (.xml) file does not specify any exceptions, and your
    /// method ends up using the <b>RequiresState</b> call(s), you can use this fake tag in the "exception" section:
    /// <code>
    /// &lt;exception cref="T:System.InvalidOperationException"/&gt;
    /// </code>
    /// </remarks>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws("{TInvalidOperationException}")]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresState<TInvalidOperationException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
        where TInvalidOperationException : InvalidOperationException
    {
        // A null message is forwarded, so the exception keeps its default text.
        RequiresState<TInvalidOperationException>(condition, null);
    }

    /// <summary>
    /// Requires that the specified state takes place.
    /// </summary>
    /// <param name="condition">Condition.</param>
    /// <param name="userMessage">User-readable message that will be included in the exception.</param>
    /// <exception cref="InvalidOperationException">Thrown if the operation is not valid.</exception>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws("{TInvalidOperationException}")]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresState<TInvalidOperationException>([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage)
        where TInvalidOperationException : InvalidOperationException
    {
        // userMessage may be null, and then the exception's own default message is used.
        if (!condition)
        {
            throw CreateException<TInvalidOperationException>(userMessage);
        }
    }

    /// <summary>
    /// Requires that the specified value is not <see langword="null"/>.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="dataMemberName">
    /// Name of a data member (name of a property or a field). This name will be included in the error message
    /// of the exception when the requirement is not met.
    /// </param>
    /// <exception cref="T:System.InvalidOperationException"> <paramref name="value"/> is <see langword="null"/>. </exception>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(InvalidOperationException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresStateNotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL), CanBeNull] object value,
        [Localizable(false), LocalizationRequiredAttribute(false), NotNull] string dataMemberName)
    {
        // The message is built only when the check fails, so a passing call pays no string
        // concatenation.
        if (value == null)
        {
            // This goes through RequiresState, so the thrown type is always
            // InvalidOperationException.
            RequiresState(false, "Operation is not valid, because the state cannot be null." + "\nData member name: " + dataMemberName);
        }
    }

    /// <summary>
    /// Requires that the specified value is <see langword="null"/>.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="dataMemberName">
    /// Name of a data member (name of a property or a field). This name will be included in the error message
    /// of the exception when the requirement is not met.
    /// </param>
    /// <exception cref="T:System.InvalidOperationException"> <paramref name="value"/> is not <see langword="null"/>. </exception>
    [DebuggerStepThrough]
    [AssertionMethod]
    [Throws(typeof(InvalidOperationException))]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void RequiresStateNull([AssertionCondition(AssertionConditionType.IS_NULL), CanBeNull] object value,
        [Localizable(false), LocalizationRequiredAttribute(false), NotNull] string dataMemberName)
    {
        if (value != null)
        {
            // This is the reverse of RequiresStateNotNull: any non-null value makes the state
            // invalid.
            RequiresState(false, "Operation is not valid, because the state must be null." + "\nData member name: " + dataMemberName);
        }
    }

    [DebuggerStepThrough]
    [NotNull]
    [ThrowsNothing]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static ArgumentException CreateArgumentException(
        [NotNull] Type argumentExceptionType,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string paramName,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage)
    {
        // For types other than ArgumentException, the arguments are given as (paramName,
        // userMessage) and passed to Activator. That order matches ArgumentNullException and
        // ArgumentOutOfRangeException, whose constructors take the parameter name first. With no
        // message, only paramName is passed, which those types read as the parameter name. Only
        // the two ArgumentException branches attach an error id here.
        var result = userMessage == null ? (argumentExceptionType == typeof(ArgumentException) ?
            new ArgumentException(null, paramName).SetErrorId("BriviNex.{BD25ACFE}") : (ArgumentException)Activator.CreateInstance(argumentExceptionType, paramName)) :
            (argumentExceptionType == typeof(ArgumentException) ?
            new ArgumentException(userMessage, paramName).SetErrorId("BriviNex.{F29D5AFC}") : (ArgumentException)Activator.CreateInstance(argumentExceptionType, paramName, userMessage));
        // Activator returns null only for Nullable types, which cannot derive from
        // ArgumentException, so this assert documents the NotNull contract.
        Trace.Assert(result != null);
        return result;
    }

    [DebuggerStepThrough]
    [NotNull]
    [ThrowsNothing]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static TArgumentException CreateArgumentException<TArgumentException>(
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string paramName,
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage) where TArgumentException : ArgumentException
    {
        // The cast cannot fail for a type that Activator builds from typeof(TArgumentException).
        // ArgumentException itself is built directly, which also satisfies the cast.
        return (TArgumentException)CreateArgumentException(typeof(TArgumentException), paramName, userMessage);
    }

    [DebuggerStepThrough]
    [NotNull]
    [ThrowsNothing]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static Exception CreateException([NotNull] Type exceptionType, 
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage)
    {
        // Types derived from ArgumentException are sent to the argument path because their
        // constructors take a parameter name as well as a message. A null parameter name is
        // passed, since only a message is known here.
        if (exceptionType.IsSameOrSubclassOf(typeof(ArgumentException)))
        {
            return CreateArgumentException(exceptionType, null, userMessage);
        }

        // Activator needs a public parameterless constructor when there is no message, and a
        // constructor taking one string when there is. A type without the matching constructor
        // makes this line throw instead of returning the exception.
        var result = userMessage == null ? (Exception)Activator.CreateInstance(exceptionType) : (Exception)Activator.CreateInstance(exceptionType, userMessage);
        // The same reasoning applies: Exception types are reference types, so Activator never
        // yields null for them.
        Trace.Assert(result != null);
        return result;
    }

    [DebuggerStepThrough]
    [NotNull]
    [ThrowsNothing]
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static TException CreateException<TException>(
        [CanBeNull, Localizable(false), LocalizationRequiredAttribute(false)] string userMessage) where TException : Exception
    {
        // The cast holds for the same reason: the instance is always created from
        // typeof(TException).
        return (TException)CreateException(typeof(TException), userMessage);
    }

}
