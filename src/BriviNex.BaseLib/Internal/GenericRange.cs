using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Provides methods that help with working with ranges.
    /// </summary>
    [ComVisible(false)]
    public static class GenericRange
    {
        /// <summary>
        /// Creates a new generic range array with the starting index and an array of values.
        /// </summary>
        /// <typeparam name="T">Type of the values in the range.</typeparam>
        /// <param name="startIndex">Starting index.</param>
        /// <param name="values">Array of values.</param>
        /// <returns>A new <see cref="GenericRangeArray{T}"/>.</returns>
        [NotNull]
        public static GenericRangeArray<T> Create<T>(int startIndex, [ItemNotNull][NotNull] T[] values)
        {
            // The start index must be zero or more; values must be non-empty with no null items,
            // so the block always covers at least one index.
            Always.Requires(startIndex >= 0, "startIndex");
            Always.RequiresAllNotNull(values, "values");
            Always.Requires(values.Length != 0, "values");
            return new GenericRangeArray<T>(startIndex, values);
        }

        /// <summary>
        /// Creates a new generic range array with the range and an array of values.
        /// </summary>
        /// <typeparam name="T">Type of the values in the range.</typeparam>
        /// <param name="range">The range of indices.</param>
        /// <param name="values">Array of values.</param>
        /// <returns>A new <see cref="GenericRangeArray{T}"/>.</returns>
        [NotNull]
        public static GenericRangeArray<T> Create<T>([NotNull] GenericRange<int> range, [ItemNotNull][NotNull] T[] values)
        {
            Always.RequiresNotNull(range, "range");
            Always.RequiresAllNotNull(values, "values");
            Always.Requires(values.Length != 0, "values");
            // The value count must equal UpperBound minus LowerBound plus one, so the range is read as
            // inclusive here. For a range from 4 to 7 this demands exactly four values, which are
            // then placed from index 4.
            Always.Requires(values.Length == range.UpperBound - range.LowerBound + 1, "range");
            // Only the lower bound is passed on; the upper end of the block follows from the value
            // count.
            return new GenericRangeArray<T>(range.LowerBound, values);
        }

        /// <summary>
        /// Creates a new generic range with two scalars.
        /// </summary>
        /// <typeparam name="T">Type of the value in the range.</typeparam>
        /// <param name="from">The first value.</param>
        /// <param name="to">The second value.</param>
        /// <returns>A new <see cref="GenericRange{T}"/>.</returns>
        [NotNull]
        public static GenericRange<T> Create<T>([NotNull] T from, [NotNull] T to)
            where T : IComparable<T>
        {
            // Both ends must be non-null, since the range compares them through IComparable.
            Always.RequiresNotNull(from, "from");
            Always.RequiresNotNull(to, "to");
            return new GenericRange<T>(from, to);
        }

        /// <summary>
        /// Creates a new range with two scalars and the item.
        /// </summary>
        /// <typeparam name="TKey">Type of the compared scalars in the range.</typeparam>
        /// <typeparam name="TValue">Type of the item.</typeparam>
        /// <param name="from">The first scalar.</param>
        /// <param name="to">The second scalar.</param>
        /// <param name="value">The item.</param>
        /// <returns>A new <see cref="GenericRange{TKey,TValue}"/>.</returns>
        [NotNull]
        public static GenericRange<TKey, TValue> Create<TKey, TValue>([NotNull] TKey from, [NotNull] TKey to, [NotNull] TValue value)
            where TKey : IComparable<TKey>
        {
            // The key ends and the carried item must all be non-null.
            Always.RequiresNotNull(from, "from");
            Always.RequiresNotNull(to, "to");
            Always.RequiresNotNull(value, "value");
            return new GenericRange<TKey, TValue>(from, to, value);
        }

        /// <summary>
        /// Re-yields each keyed range as its plain base range, so the single-type overloads can
        /// serve the keyed ones without copying the sequence.
        /// </summary>
        [NotNull]
        internal static IEnumerable<GenericRange<TKey>> MakeCovariant<TKey, TValue>([NotNull] this IEnumerable<GenericRange<TKey, TValue>> ranges)
            where TKey : IComparable<TKey>
        {
            // The loop is lazy: nothing is read until the caller enumerates, and each enumeration
            // walks the source again.
            foreach (var x in ranges)
                yield return x;
        }

        /// <summary>
        /// Views each array range as its integer index range so the index-based helpers can be
        /// reused.
        /// </summary>
        [NotNull]
        private static IEnumerable<GenericRange<int>> MakeCovariant<T>([NotNull] this IEnumerable<GenericRangeArray<T>> ranges)
        {
            foreach (var x in ranges)
                yield return x;
        }

        /// <summary>
        /// Tells whether collection of ranges contains a range specified by two scalars.
        /// </summary>
        /// <typeparam name="T">Type of the values in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="from">First scalar of the range to compare.</param>
        /// <param name="to">Second scalar of the range to compare.</param>
        /// <returns>Returns true if collection of ranges contains the range; false otherwise.</returns>
        public static bool Contains<T>([NotNull] this IEnumerable<GenericRange<T>> ranges, [NotNull] T from, [NotNull] T to)
            where T : IComparable<T>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(from, "from");
            Always.RequiresNotNull(to, "to");
            // Builds a probe range from the two ends and defers to the range overload, so the same
            // coverage rule applies.
            return ranges.Contains(Create(from, to));
        }

        /// <summary>
        /// Tells whether collection of ranges contains a range specified by two scalars.
        /// </summary>
        /// <typeparam name="TKey">Type of the compared scalars in the ranges.</typeparam>
        /// <typeparam name="TValue">Type of the items in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="from">First scalar of the range to compare.</param>
        /// <param name="to">Second scalar of the range to compare.</param>
        /// <returns>Returns true if collection of ranges contains the range; false otherwise.</returns>
        public static bool Contains<TKey, TValue>([NotNull] this IEnumerable<GenericRange<TKey, TValue>> ranges, [NotNull] TKey from, [NotNull] TKey to)
            where TKey : IComparable<TKey>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(from, "from");
            Always.RequiresNotNull(to, "to");
            // Only the keys matter for coverage, so the carried items are dropped before the
            // check.
            return ranges.MakeCovariant().Contains(from, to);
        }

        /// <summary>
        /// Tells whether collection of ranges contains a range specified by two values (= indices).
        /// </summary>
        /// <typeparam name="T">Type of the values in the array ranges.</typeparam>
        /// <param name="ranges">The collection of array ranges.</param>
        /// <param name="from">First value (= index) of the range to compare.</param>
        /// <param name="to">Second value (= index) of the range to compare.</param>
        /// <returns>Returns true if collection of ranges contains the range; false otherwise.</returns>
        public static bool Contains<T>([NotNull] this IEnumerable<GenericRangeArray<T>> ranges, int from, int to)
        {
            Always.RequiresNotNull(ranges, "ranges");
            // The index range of each block is checked, not the values stored in it.
            return ranges.MakeCovariant().Contains(from, to);
        }

        /// <summary>
        /// Tells whether collection of ranges contains a range.
        /// </summary>
        /// <typeparam name="T">Type of the values in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="range">Range to compare.</param>
        /// <returns>Returns true if collection of ranges contains the range; false otherwise.</returns>
        public static bool Contains<T>([NotNull] this IEnumerable<GenericRange<T>> ranges, [NotNull] GenericRange<T> range)
            where T : IComparable<T>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull((object)range, "range");
            // Covering ranges are first narrowed to those touching the probe, then merged, so a
            // span split over adjacent ranges still counts. For example, 0 to 4 and 5 to 9 can
            // merge into one range that holds 2 to 7, provided IsContiguousWith treats them as
            // adjacent; no single one of them holds it. An empty collection gives false.
            return ranges.Overlapped(range).Coalesce().Any(
                item => item.Contains(range));
        }

        /// <summary>
        /// Tells whether collection of ranges contains a range.
        /// </summary>
        /// <typeparam name="TKey">Type of the compared scalars in the ranges.</typeparam>
        /// <typeparam name="TValue">Type of the items in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="range">Range to compare.</param>
        /// <returns>Returns true if collection of ranges contains the range; false otherwise.</returns>
        public static bool Contains<TKey, TValue>([NotNull] this IEnumerable<GenericRange<TKey, TValue>> ranges, [NotNull] GenericRange<TKey> range)
            where TKey : IComparable<TKey>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(range, "range");
            return ranges.MakeCovariant().Contains(range);
        }

        /// <summary>
        /// Tells whether collection of ranges contains a range.
        /// </summary>
        /// <typeparam name="T">Type of the values in the array ranges.</typeparam>
        /// <param name="ranges">The collection of array ranges.</param>
        /// <param name="range">Range to compare.</param>
        /// <returns>Returns true if collection of ranges contains the range; false otherwise.</returns>
        public static bool Contains<T>([NotNull] this IEnumerable<GenericRangeArray<T>> ranges, [NotNull] GenericRange<int> range)
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(range, "range");
            return ranges.MakeCovariant().Contains(range);
        }

        /// <summary>
        /// Tells whether collection of ranges contains a scalar (item).
        /// </summary>
        /// <typeparam name="T">Type of the items in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="item">Scalar to compare.</param>
        /// <returns>Returns true if collection of ranges contains the scalar (item); false otherwise.</returns>
        public static bool Contains<T>([NotNull] this IEnumerable<GenericRange<T>> ranges, [NotNull] T item)
            where T : IComparable<T>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(item, "item");
            // True as soon as any one range holds the item; an empty collection gives false.
            return ranges.Any(range => range.Contains(item));
        }

        /// <summary>
        /// Tells whether collection of ranges contains a scalar (item).
        /// </summary>
        /// <typeparam name="TKey">Type of the compared scalars in the ranges.</typeparam>
        /// <typeparam name="TValue">Type of the items in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="item">Scalar to compare.</param>
        /// <returns>Returns true if collection of ranges contains the scalar (item); false otherwise.</returns>
        public static bool Contains<TKey, TValue>([NotNull] this IEnumerable<GenericRange<TKey, TValue>> ranges, [NotNull] TKey item)
            where TKey : IComparable<TKey>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(item, "item");
            return ranges.MakeCovariant().Contains(item);
        }

        /// <summary>
        /// Tells whether collection of ranges contains a value (= an index).
        /// </summary>
        /// <typeparam name="T">Type of the values in the array ranges.</typeparam>
        /// <param name="ranges">The collection of array ranges.</param>
        /// <param name="item">Value (= index) to compare.</param>
        /// <returns>Returns true if collection of ranges contains the value (= index); false otherwise.</returns>
        public static bool Contains<T>([NotNull] this IEnumerable<GenericRangeArray<T>> ranges, int item)
        {
            Always.RequiresNotNull(ranges, "ranges");
            return ranges.MakeCovariant().Contains(item);
        }

        /// <summary>
        /// Sorts collection of ranges.
        /// </summary>
        /// <typeparam name="T">Type of the values in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <returns>Sorted collection of ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<T>> Sort<T>([NotNull] this IEnumerable<GenericRange<T>> ranges)
            where T : IComparable<T>
        {
            // The input is copied into a new list before sorting, so the caller's collection is
            // never reordered. The order comes from the range's own comparison.
            Always.RequiresNotNull(ranges, "ranges");
            // This copy enumerates the whole source once, so a lazy source is run at this point.
            var list = new List<GenericRange<T>>(ranges);
            list.Sort();
            return list;
        }

        /// <summary>
        /// Sorts collection of ranges.
        /// </summary>
        /// <typeparam name="TKey">Type of the compared scalars in the ranges.</typeparam>
        /// <typeparam name="TValue">Type of the items in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <returns>Sorted collection of ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<TKey>> Sort<TKey, TValue>([NotNull] this IEnumerable<GenericRange<TKey, TValue>> ranges)
            where TKey : IComparable<TKey>
        {
            Always.RequiresNotNull(ranges, "ranges");
            return ranges.MakeCovariant().Sort();
        }

        /// <summary>
        /// Sorts collection of ranges.
        /// </summary>
        /// <typeparam name="T">Type of the values in the array ranges.</typeparam>
        /// <param name="ranges">The collection of array ranges.</param>
        /// <returns>Sorted collection of array ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<int>> Sort<T>([NotNull] this IEnumerable<GenericRangeArray<T>> ranges)
        {
            Always.RequiresNotNull(ranges, "ranges");
            return ranges.MakeCovariant().Sort();
        }

        /// <summary>
        /// Consolidates collection of ranges, replacing multiple contiguous ranges with smaller number of ranges.
        /// </summary>
        /// <typeparam name="T">Type of the values in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <returns>Consolidated collection of ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<T>> Coalesce<T>([NotNull] this IEnumerable<GenericRange<T>> ranges)
            where T : IComparable<T>
        {
            // Sorting first puts ranges that can merge next to each other, so one pass is enough
            // to join them.
            Always.RequiresNotNull(ranges, "ranges");
            GenericRange<T> currentRange = null;
            // Sort runs when enumeration starts, not when Coalesce is called, because this method
            // is an iterator; the argument check is also deferred until then.
            foreach (var item in ranges.Sort())
            {
                // The first range only seeds the current merge; nothing is yielded yet.
                if (currentRange == null)
                    currentRange = item;
                else if (currentRange.IsContiguousWith(item))
                    currentRange |= item;
                else
                {
                    // A gap ends the current run, which is emitted before a new run starts from
                    // this range.
                    yield return currentRange;
                    currentRange = item;
                }
            }
            // The last run is still pending after the loop; an empty input leaves it null and
            // yields nothing.
            if (currentRange != null)
                yield return currentRange;
        }

        /// <summary>
        /// Consolidates collection of ranges, replacing multiple contiguous ranges with smaller number of ranges.
        /// </summary>
        /// <typeparam name="TKey">Type of the compared scalars in the ranges.</typeparam>
        /// <typeparam name="TValue">Type of the items in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <returns>Consolidated collection of ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<TKey>> Coalesce<TKey, TValue>([NotNull] this IEnumerable<GenericRange<TKey, TValue>> ranges)
            where TKey : IComparable<TKey>
        {
            Always.RequiresNotNull(ranges, "ranges");
            // Merging drops the items, because joined ranges have no single item to keep.
            return ranges.MakeCovariant().Coalesce();
        }

        /// <summary>
        /// Consolidates collection of ranges, replacing multiple contiguous ranges with smaller number of ranges.
        /// </summary>
        /// <typeparam name="T">Type of the values in the array ranges.</typeparam>
        /// <param name="ranges">The collection of array ranges.</param>
        /// <returns>Consolidated collection of array ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<int>> Coalesce<T>([NotNull] this IEnumerable<GenericRangeArray<T>> ranges)
        {
            Always.RequiresNotNull(ranges, "ranges");
            // Blocks merge by index only, so the result holds index ranges, not values.
            return ranges.MakeCovariant().Coalesce();
        }

        /// <summary>
        /// Finds all ranges overlapped by given range.
        /// </summary>
        /// <typeparam name="T">Type of the values in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="range">The range representing the overlap.</param>
        /// <returns>Collection of ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<T>> Overlapped<T>([NotNull] this IEnumerable<GenericRange<T>> ranges, [NotNull] GenericRange<T> range)
            where T : IComparable<T>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(range, "range");
            // The filter is lazy and keeps the source order; it is evaluated each time the result
            // is enumerated.
            return ranges.Where(item => item.Overlaps(range));
        }

        /// <summary>
        /// Finds all ranges overlapped by given range.
        /// </summary>
        /// <typeparam name="TKey">Type of the compared scalars in the ranges.</typeparam>
        /// <typeparam name="TValue">Type of the items in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="range">The range representing the overlap.</param>
        /// <returns>Collection of ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<TKey>> Overlapped<TKey, TValue>([NotNull] this IEnumerable<GenericRange<TKey, TValue>> ranges, [NotNull] GenericRange<TKey> range)
            where TKey : IComparable<TKey>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(range, "range");
            return ranges.MakeCovariant().Overlapped(range);
        }

        /// <summary>
        /// Finds all ranges overlapped by given range.
        /// </summary>
        /// <typeparam name="T">Type of the values in the array ranges.</typeparam>
        /// <param name="ranges">The collection of array ranges.</param>
        /// <param name="range">The range representing the overlap.</param>
        /// <returns>Collection of array ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<int>> Overlapped<T>([NotNull] this IEnumerable<GenericRangeArray<T>> ranges, [NotNull] GenericRange<int> range)
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(range, "range");
            return ranges.MakeCovariant().Overlapped(range);
        }

        /// <summary>
        /// Finds all ranges that qualify the predicate.
        /// </summary>
        /// <typeparam name="T">Type of the values in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>Collection of ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<T>> Find<T>([NotNull] this IEnumerable<GenericRange<T>> ranges, [NotNull] Func<GenericRange<T>, bool> predicate)
            where T : IComparable<T>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(predicate, "predicate");
            // The result is lazy, so the predicate runs on each enumeration, not once.
            return ranges.Where(predicate);
        }

        /// <summary>
        /// Finds all ranges that qualify the predicate.
        /// </summary>
        /// <typeparam name="TKey">Type of the compared scalars in the ranges.</typeparam>
        /// <typeparam name="TValue">Type of the items in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>Collection of ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<TKey>> Find<TKey, TValue>([NotNull] this IEnumerable<GenericRange<TKey, TValue>> ranges, [NotNull] Func<GenericRange<TKey>, bool> predicate)
            where TKey : IComparable<TKey>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(predicate, "predicate");
            return ranges.MakeCovariant().Find(predicate);
        }

        /// <summary>
        /// Finds all ranges that qualify the predicate.
        /// </summary>
        /// <typeparam name="T">Type of the values in the array ranges.</typeparam>
        /// <param name="ranges">The collection of array ranges.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>Collection of array ranges.</returns>
        [NotNull]
        public static IEnumerable<GenericRange<int>> Find<T>([NotNull] this IEnumerable<GenericRangeArray<T>> ranges, [NotNull] Func<GenericRange<int>, bool> predicate)
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(predicate, "predicate");
            return ranges.MakeCovariant().Find(predicate);
        }

        /// <summary>
        /// Finds first range that qualify the predicate.
        /// </summary>
        /// <typeparam name="T">Type of the range values in the range list.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>The range that qualified the predicate or <b>null</b> (<b>Nothing</b> in Visual Basic) if none found.</returns>
        [NotNull]
        public static GenericRange<T> FindFirst<T>([NotNull] this IEnumerable<GenericRange<T>> ranges, [NotNull] Func<GenericRange<T>, bool> predicate)
            where T : IComparable<T>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(predicate, "predicate");
            // Yields null when no range matches or the collection is empty, whatever the NotNull
            // mark says.
            return ranges.Find(predicate).FirstOrDefault();
        }

        /// <summary>
        /// Finds first range that qualify the predicate.
        /// </summary>
        /// <typeparam name="TKey">Type of the compared scalars in the ranges.</typeparam>
        /// <typeparam name="TValue">Type of the items in the ranges.</typeparam>
        /// <param name="ranges">The collection of ranges.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>The range that qualified the predicate or <b>null</b> (<b>Nothing</b> in Visual Basic) if none found.</returns>
        [NotNull]
        public static GenericRange<TKey, TValue> FindFirst<TKey, TValue>([NotNull] this IEnumerable<GenericRange<TKey, TValue>> ranges, [NotNull] Func<GenericRange<TKey>, bool> predicate)
            where TKey : IComparable<TKey>
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(predicate, "predicate");
            // The match is the same object taken from the source, so the cast recovers its item;
            // no match gives null.
            return ranges.MakeCovariant().FindFirst(predicate) as GenericRange<TKey, TValue>;
        }

        /// <summary>
        /// Finds first array range that qualify the predicate.
        /// </summary>
        /// <typeparam name="T">Type of the values in the array ranges.</typeparam>
        /// <param name="ranges">The collection of array ranges.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>The array range that qualified the predicate or <b>null</b> (<b>Nothing</b> in Visual Basic) if none found.</returns>
        [NotNull]
        public static GenericRangeArray<T> FindFirst<T>([NotNull] this IEnumerable<GenericRangeArray<T>> ranges, [NotNull] Func<GenericRange<int>, bool> predicate)
        {
            Always.RequiresNotNull(ranges, "ranges");
            Always.RequiresNotNull(predicate, "predicate");
            // The cast gives back the full block with its values; no match gives null.
            return ranges.MakeCovariant().FindFirst(predicate) as GenericRangeArray<T>;
        }
    }
}
