using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic.Utilities
{

/// <summary>
/// Provides utility helper methods for implementing operations that support <see cref="System.Collections.Generic.IEnumerable{T}">IEnumerable&lt;T&gt;</see>.
/// </summary>
[ComVisible(false)]
public static class EnumerableUtilities
{
    /// <summary>
    /// Creates a sequence from the given params array.
    /// </summary>
    [NotNull]
    public static IEnumerable<T> FromParams<T>([NotNull, ItemCanBeNull] params T[] items)
    {
        // The array itself is returned, not a copy, so later changes to it show up in the
        // sequence.
        Always.RequiresNotNull(items, nameof(items));

        return items;
    }

    /// <summary>
    /// Generates a sequence of <b>Int64</b> integral numbers within a specified range.
    /// </summary>
    [NotNull]
    // This is a simplified version of LongRange, it does not protect against overflow and does not deferr the argument checks until MoveNext.
    public static IEnumerable<long> LongRange(long start, long count)
    {
        // This must be checked immediately, hence not using iterator block.
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

        // The count is checked eagerly in this method; the iterator below then yields values
        // lazily.
        return LongRangeIterator(start, count);
    }

    [NotNull]
    private static IEnumerable<long> LongRangeIterator(long start, long count)
    {
        // start + i is not checked for overflow, so a range that reaches past long.MaxValue wraps
        // around.
        for (long i=0; i < count; i++)
            yield return start + i;
    }

    /// <summary>
    /// Generates a sequence that contains one repeated value.
    /// </summary>
    [NotNull]
    public static IEnumerable<TResult> LongRepeat<TResult>([CanBeNull] TResult element, long count)
    {
        // This method is an iterator block, so the count check runs only on the first MoveNext,
        // not when the method is called.
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

        for (long i=0; i < count; i++)
            yield return element;
    }

    /// <summary>
    /// Generates a sequence with the given element.
    /// </summary>
    [NotNull]
    public static IEnumerable<T> One<T>([CanBeNull] T element)
    {
        yield return element;
    }

    /// <summary>
    /// Generates an endless sequence of repeated values.
    /// </summary>
    [NotNull]
    public static IEnumerable<T> RepeatForever<T>([CanBeNull] T element)
    {
        // The sequence never ends, so callers must limit it with Take or something similar.
        while (true)
            yield return element;
    }

    /// <summary>
    /// Determines whether two sequences are equal, taking <b>null</b> sequence into account.
    /// </summary>
    /// <remarks>
    /// This method treats computes equality of two <b>null</b> sequences differently than <see cref="Enumerable.SequenceEqual{TSource}(IEnumerable{TSource}, IEnumerable{TSource})"/>,
    /// which throws <see cref="ArgumentException">ArgumentException</see>.
    /// </remarks>
    public static bool SequenceEqual<TSource>([CanBeNull] IEnumerable<TSource> first, [CanBeNull] IEnumerable<TSource> second)
    {
        // Two null sequences count as equal; one null sequence is never equal to a non-null one.
        if (first == null || second == null)
            return (first == null && second == null);
        return first.SequenceEqual(second);
    }

    /// <summary>
    /// Determines whether two sequences are equal by comparing their elements by using a specified <see cref="IEqualityComparer{T}"/>, taking <b>null</b> sequence into account.
    /// </summary>
    /// <remarks>
    /// This method treats computes equality of two <b>null</b> sequences differently than <see cref="Enumerable.SequenceEqual{TSource}(IEnumerable{TSource}, IEnumerable{TSource}, IEqualityComparer{TSource})"/>,
    /// which throws <see cref="ArgumentException">ArgumentException</see>.
    /// </remarks>
    public static bool SequenceEqual<TSource>([CanBeNull] IEnumerable<TSource> first, [CanBeNull] IEnumerable<TSource> second, [NotNull] IEqualityComparer<TSource> comparer)
    {
        // The comparer is required even when both sequences are null.
        Always.RequiresNotNull(comparer, nameof(comparer));

        if (first == null || second == null)
            return (first == null && second == null);
        return first.SequenceEqual(second, comparer);
    }

    /// <summary>
    /// Computes and returns a sequence of value tuples, in which the index of each tuple corresponds to the original elements, that is
    /// {first[0], second[0]}, {first[1], second[1]}, {first[2], second[2]}, etc.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The arguments are validated immediately, and the return value is computed as needed.
    /// </para>
    /// </remarks>
    [NotNull]
    public static IEnumerable<(TFirst First, TSecond Second)> Zip<TFirst, TSecond>([NotNull] IEnumerable<TFirst> first, [NotNull] IEnumerable<TSecond> second)
    {
        Always.RequiresNotNull(first, nameof(first));
        Always.RequiresNotNull(second, nameof(second));

        // The result stops at the end of the shorter sequence.
        return first.Zip(second, (f, s) => (f, s));
    }

    /// <summary>
    /// Processes the pairs of values, extracted from the two independent sequences, using a <b>resultProcessor</b>, which
    /// reads one element from each sequence as its arguments.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The arguments are validated immediately, and the provided value is not enumerated until needed.
    /// </para>
    /// </remarks>
    public static void Zip<TFirst, TSecond>([NotNull] IEnumerable<TFirst> first, [NotNull] IEnumerable<TSecond> second, [NotNull] Action<TFirst, TSecond> resultProcessor)
    {
        Always.RequiresNotNull(first, nameof(first));
        Always.RequiresNotNull(second, nameof(second));
        Always.RequiresNotNull(resultProcessor, nameof(resultProcessor));

        // Consume forces the lazy Zip to run, so the processor is called once for each pair, up to
        // the length of the shorter sequence.
        first.Zip(second, (firstElement, secondElement) =>
        {
            resultProcessor.Invoke(firstElement, secondElement);
            // The projected value is discarded; it exists only because Zip needs a result
            // selector.
            return ((object) null);
        } ).Consume();
    }
}

}
