/*
 * Static helpers for ranges: the Create factories check their arguments and build RangeArray<T>,
 * Range<T> or Range<TKey, TValue> objects, and the extension methods answer membership, sorting,
 * merging and filtering queries over sequences of them. Each query comes in three overloads. The
 * Range<T> one does the work, and the keyed and RangeArray<T> ones pass their sequence through the
 * private MakeCovariant iterators, which hand each element on typed as its base range, before
 * calling it. Range containment builds on Overlapped and Coalesce, and Coalesce builds on Sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{

[ComVisible(false)]
public static class Range
{
    [NotNull]
    public static RangeArray<T> Create<T>(int startIndex, [ItemNotNull, NotNull] T[] values)
    {
        // startIndex must not be negative, and values must be non-empty with no null item; only
        // startIndex and the array are passed to the RangeArray<T> constructor.
        Always.Requires(startIndex >= 0, "startIndex");
        Always.RequiresAllNotNull(values, "values");
        Always.Requires(values.Length != 0, "values");
        return new RangeArray<T>(startIndex, values);
    }

    [NotNull]
    public static RangeArray<T> Create<T>([NotNull] Range<int> range, [ItemNotNull, NotNull] T[] values)
    {
        Always.RequiresNotNull(range, "range");
        Always.RequiresAllNotNull(values, "values");
        Always.Requires(values.Length != 0, "values");
        // The array length must equal the width of the range, so a range with LowerBound 3 and
        // UpperBound 6 needs exactly 3 values. Only LowerBound is passed on, as the start index.
        Always.Requires(values.Length == range.UpperBound - range.LowerBound, "range");
        return new RangeArray<T>(range.LowerBound, values);
    }

    [NotNull]
    public static Range<T> Create<T>([NotNull] T from, [NotNull] T to)
        where T: IComparable<T>
    {
        Always.RequiresNotNull(from, "from");
        Always.RequiresNotNull(to, "to");
        return new Range<T>(from, to);
    }

    [NotNull]
    public static Range<TKey, TValue> Create<TKey, TValue>([NotNull] TKey from, [NotNull] TKey to,
        [NotNull] TValue value)
        where TKey: IComparable<TKey>
    {
        Always.RequiresNotNull(from, "from");
        Always.RequiresNotNull(to, "to");
        Always.RequiresNotNull(value, "value");
        return new Range<TKey, TValue>(from, to, value);
    }

    /// <summary>
    /// Iterator that re-yields each keyed range typed as Range&lt;TKey&gt;, so the keyed overloads
    /// can reuse the Range&lt;T&gt; ones. It is lazy and does no null check of its own; callers
    /// check before calling.
    /// </summary>
    [NotNull]
    internal static IEnumerable<Range<TKey>> MakeCovariant<TKey, TValue>(
        [NotNull] this IEnumerable<Range<TKey, TValue>> ranges)
        where TKey: IComparable<TKey>
    {
        foreach (Range<TKey, TValue> item in ranges)
            yield return item;
    }

    /// <summary>
    /// Same re-typing for RangeArray&lt;T&gt;, yielding each element as a Range&lt;int&gt; over its
    /// indexes.
    /// </summary>
    [NotNull]
    static IEnumerable<Range<int>> MakeCovariant<T>([NotNull] this IEnumerable<RangeArray<T>> ranges)
    {
        foreach (RangeArray<T> item in ranges)
            yield return item;
    }

    public static bool Contains<T>([NotNull] this IEnumerable<Range<T>> ranges, [NotNull] T from, [NotNull] T to)
        where T: IComparable<T>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(from, "from");
        Always.RequiresNotNull(to, "to");
        // Wraps from and to in a Range<T> and defers to the range overload, so the answer can come
        // from several ranges taken together rather than from one range alone.
        return ranges.Contains(Create(from, to));
    }

    public static bool Contains<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
        [NotNull] TKey from, [NotNull] TKey to)
        where TKey: IComparable<TKey>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(from, "from");
        Always.RequiresNotNull(to, "to");
        return ranges.MakeCovariant().Contains(from, to);
    }

    public static bool Contains<T>([NotNull] this IEnumerable<RangeArray<T>> ranges, int from, int to)
    {
        Always.RequiresNotNull(ranges, "ranges");
        return ranges.MakeCovariant().Contains(from, to);
    }

    public static bool Contains<T>([NotNull] this IEnumerable<Range<T>> ranges, [NotNull] Range<T> range)
        where T: IComparable<T>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(range, "range");
        // Keeps only the ranges that overlap the probe and merges the contiguous ones, then asks
        // whether one merged range holds the whole probe. So a probe that straddles two touching
        // ranges, neither of which holds it alone, is still reported as contained. An empty
        // sequence gives false.
        return ranges.Overlapped(range).Coalesce().Any(item => item.Contains(range));
    }

    public static bool Contains<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
        [NotNull] Range<TKey> range)
        where TKey: IComparable<TKey>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(range, "range");
        return ranges.MakeCovariant().Contains(range);
    }

    public static bool Contains<T>([NotNull] this IEnumerable<RangeArray<T>> ranges,
        [NotNull] Range<int> range)
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(range, "range");
        return ranges.MakeCovariant().Contains(range);
    }
    
    public static bool Contains<T>([NotNull] this IEnumerable<Range<T>> ranges, [NotNull] T item)
        where T: IComparable<T>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(item, "item");
        // A single point needs no merging; it is enough that any one range contains it, and an
        // empty sequence gives false.
        return ranges.Any(range => range.Contains(item));
    }

    public static bool Contains<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges, [NotNull] TKey item)
        where TKey: IComparable<TKey>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(item, "item");
        return ranges.MakeCovariant().Contains(item);
    }

    public static bool Contains<T>([NotNull] this IEnumerable<RangeArray<T>> ranges, int item)
    {
        Always.RequiresNotNull(ranges, "ranges");
        return ranges.MakeCovariant().Contains(item);
    }

    [NotNull]
    public static IEnumerable<Range<T>> Sort<T>([NotNull] this IEnumerable<Range<T>> ranges)
        where T: IComparable<T>
    {
        Always.RequiresNotNull(ranges, "ranges");
        // Copying into a new list leaves the caller's sequence unchanged. The sort runs at once,
        // not lazily, and uses the default comparer of Range<T>; List<T>.Sort is not stable, so
        // ranges that compare equal may change order.
        var list = new List<Range<T>>(ranges);
        list.Sort();
        return list;
    }

    [NotNull]
    public static IEnumerable<Range<TKey>> Sort<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges)
        where TKey: IComparable<TKey>
    {
        Always.RequiresNotNull(ranges, "ranges");
        return ranges.MakeCovariant().Sort();
    }

    [NotNull]
    public static IEnumerable<Range<int>> Sort<T>([NotNull] this IEnumerable<RangeArray<T>> ranges)
    {
        Always.RequiresNotNull(ranges, "ranges");
        return ranges.MakeCovariant().Sort();
    }

    [NotNull]
    public static IEnumerable<Range<T>> Coalesce<T>([NotNull] this IEnumerable<Range<T>> ranges)
        where T: IComparable<T>
    {
        // Because this is an iterator method, this check and the sort below run only when
        // enumeration starts, not when Coalesce is called.
        Always.RequiresNotNull(ranges, "ranges");
        Range<T> collected = null;

        // Sorting first means each range only has to be tested against the range merged so far,
        // never against earlier output.
        foreach (Range<T> item in ranges.Sort())
        {
            // The first item starts the running merged range.
            if (collected == null)
            {
                collected = item;
            }
            else
            {
                if (collected.IsContiguousWith(item))
                {
                    // The | operator unites the two ranges, and the running range grows until a
                    // gap appears.
                    collected |= item;
                }
                else
                {
                    // A gap ends the current run: the merged range is emitted and the next run
                    // starts from this item. For sorted a, b, c where a and b are contiguous and c
                    // is not, the output is a|b, then c.
                    yield return collected;
                    collected = item;
                }
            }
        }
        
        // Emits the last run; for an empty input collected stays null and nothing is yielded.
        if (collected != null)
            yield return collected;
    }

    [NotNull]
    public static IEnumerable<Range<TKey>> Coalesce<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges)
        where TKey: IComparable<TKey>
    {
        Always.RequiresNotNull(ranges, "ranges");
        return ranges.MakeCovariant().Coalesce();
    }

    [NotNull]
    public static IEnumerable<Range<int>> Coalesce<T>([NotNull] this IEnumerable<RangeArray<T>> ranges)
    {
        Always.RequiresNotNull(ranges, "ranges");
        return ranges.MakeCovariant().Coalesce();
    }

    [NotNull]
    public static IEnumerable<Range<T>> Overlapped<T>([NotNull] this IEnumerable<Range<T>> ranges,
        [NotNull] Range<T> range)
        where T: IComparable<T>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(range, "range");
        // Where is lazy, so ranges is read only when the result is enumerated, and each time it is
        // enumerated.
        return ranges.Where(item => item.Overlaps(range));
    }

    [NotNull]
    public static IEnumerable<Range<TKey>> Overlapped<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
        [NotNull] Range<TKey> range)
        where TKey: IComparable<TKey>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(range, "range");
        return ranges.MakeCovariant().Overlapped(range);
    }

    [NotNull]
    public static IEnumerable<Range<int>> Overlapped<T>([NotNull] this IEnumerable<RangeArray<T>> ranges,
        [NotNull] Range<int> range)
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(range, "range");
        return ranges.MakeCovariant().Overlapped(range);
    }

    [NotNull]
    public static IEnumerable<Range<T>> Find<T>([NotNull] this IEnumerable<Range<T>> ranges,
        [NotNull] Func<Range<T>, bool> predicate)
        where T: IComparable<T>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(predicate, "predicate");
        // Find is a plain filter over the ranges; like Overlapped, it is evaluated lazily.
        return ranges.Where(predicate);
    }

    [NotNull]
    public static IEnumerable<Range<TKey>> Find<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
        [NotNull] Func<Range<TKey>, bool> predicate)
        where TKey: IComparable<TKey>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(predicate, "predicate");
        return ranges.MakeCovariant().Find(predicate);
    }

    [NotNull]
    public static IEnumerable<Range<int>> Find<T>([NotNull] this IEnumerable<RangeArray<T>> ranges,
        [NotNull] Func<Range<int>, bool> predicate)
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(predicate, "predicate");
        return ranges.MakeCovariant().Find(predicate);
    }

    [NotNull]
    public static Range<T> FindFirst<T>([NotNull] this IEnumerable<Range<T>> ranges,
        [NotNull] Func<Range<T>, bool> predicate)
        where T: IComparable<T>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(predicate, "predicate");
        // Returns the first match in the order of the input sequence, with no sorting applied.
        return ranges.Find(predicate).FirstOrDefault();
    }

    [NotNull]
    public static Range<TKey, TValue> FindFirst<TKey, TValue>(
        [NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
        [NotNull] Func<Range<TKey>, bool> predicate)
        where TKey: IComparable<TKey>
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(predicate, "predicate");
        // The match comes from the re-typed sequence, so the as cast recovers the original keyed
        // object and its value.
        return ranges.MakeCovariant().FindFirst(predicate) as Range<TKey, TValue>;
    }

    [NotNull]
    public static RangeArray<T> FindFirst<T>(
        [NotNull] this IEnumerable<RangeArray<T>> ranges, [NotNull] Func<Range<int>, bool> predicate)
    {
        Always.RequiresNotNull(ranges, "ranges");
        Always.RequiresNotNull(predicate, "predicate");
        // As with the keyed overload, the cast returns the matching RangeArray<T> itself, values
        // included.
        return ranges.MakeCovariant().FindFirst(predicate) as RangeArray<T>;
    }

}

}
