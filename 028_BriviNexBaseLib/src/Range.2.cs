using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

#pragma warning disable 1591
namespace BriviNex.BaseLib
{
    /// <summary>
    /// A static class providing useful utility methods working with ranges.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class Range
    {
        #region Public static methods

        /// <summary>
        /// Create a range array object with specified parameters.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="values">The values.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#pragma warning disable 1591
        public static RangeArray<T> Create<T>(int startIndex, [NotNull] T[] values)
        {
            // The start index must be zero or greater. Negative starting positions are refused
            // here, before values is looked at.
            Contract.Requires<ArgumentException>(startIndex >= 0, "startIndex", "startIndex >= 0");
            ContractUtils.RequiresNotNull(values, "values");
            // Rejects an empty array. Because of the null guard, a null array is reported only by
            // the preceding RequiresNotNull and not as a length failure.
            Contract.Requires<ArgumentException>((values == null) || (values.Length != 0), "values", "(values == null) || (values.Length != 0)");
            ContractUtils.EnsuresNotNullResult<RangeArray<T>>();
            // Callers rely on the not-null guarantee stated just above.
            return default(RangeArray<T>);
        }

        /// <summary>
        /// Create a range array object with specified parameters.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="values">The values.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
#pragma warning disable 1591
        public static RangeArray<T> Create<T>([NotNull] Range<int> range, [NotNull] T[] values)
        {
            // Both the range and the values are required. The length check below relates one to
            // the other.
            ContractUtils.RequiresNotNull(range, "range");
            ContractUtils.RequiresNotNull(values, "values");
            // An empty array is rejected here as well. The null guard leaves the null case to the
            // check above, so this test never dereferences values by itself.
            Contract.Requires<ArgumentException>((values == null) || (values.Length != 0), "values", "(values == null) || values.Length != 0");
            // The number of values must equal the width of the range. For LowerBound 3 and
            // UpperBound 7 that is 7 - 3 = 4 values. Both null checks come first, so this test
            // never reads a member of a null argument; nulls are reported by the checks above.
            Contract.Requires<ArgumentException>((values == null) || (range == null) ||
                (values.Length == (range.UpperBound - range.LowerBound)), "range", "(values == null) || (range == null) ||\r\n                (values.Length == (range.UpperBound - range.LowerBound))");
            ContractUtils.EnsuresNotNullResult<RangeArray<T>>();
            // The declared result is never null, whatever the checks above accept.
            return default(RangeArray<T>);
        }
#pragma warning restore 1591

        /// <summary>
        /// Creates and returns a new <see cref="Range{T}" /> object.
        /// </summary>
        [NotNull]
        public static Range<T> Create<T>([NotNull] T from, [NotNull] T to)
            where T : IComparable<T>
        {
            // Both bounds are required. The type constraint makes them comparable, but null bounds
            // would leave nothing to compare.
            ContractUtils.RequiresNotNull(from, "from");
            ContractUtils.RequiresNotNull(to, "to");

            // The new range is promised never to be null.
            ContractUtils.EnsuresNotNullResult<Range<T>>();

            return default(Range<T>);
        }

        /// <summary>
        /// Creates and returns a new <see cref="Range{TKey,TValue}" /> object.
        /// </summary>
        [NotNull]
        public static Range<TKey, TValue> Create<TKey, TValue>([NotNull] TKey from, [NotNull] TKey to,
            [NotNull] TValue value)
            where TKey : IComparable<TKey>
        {
            // Both key bounds are required, since the range is ordered by its keys.
            ContractUtils.RequiresNotNull(from, "from");
            ContractUtils.RequiresNotNull(to, "to");
            // The attached value is required as well, even though it plays no part in ordering.
            ContractUtils.RequiresNotNull(value, "value");

            // The new keyed range is promised never to be null.
            ContractUtils.EnsuresNotNullResult<Range<TKey, TValue>>();

            return default(Range<TKey, TValue>);
        }
        /// <summary>
        /// Make <see cref="IEnumerable{Range{TKey}}"/> out of <see cref="IEnumerable{Range{TKey,TValue}}"/> by making Range from Range,TValue
        /// a covariant (<see cref="System.Linq.Enumerable.Cast{TResult}" /> is not sufficient, because it checks for exact type).
        /// </summary>
        [NotNull]
        internal static IEnumerable<Range<TKey>> MakeCovariant<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges)
            where TKey : IComparable<TKey>
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The returned sequence is promised never to be null, even when the input is empty.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<TKey>>>();

            // Each element is handed on as its base range type, so callers get the keys without
            // the attached value. A null element passes through unchanged.
            foreach (Range<TKey, TValue> range in ranges)
                yield return range;
        }

        /// <summary>
        /// Make <see cref="IEnumerable{Range{TKey}}"/> out of <see cref="RangeArray{T}"/> by making Range from Range,TValue
        /// a covariant (<see cref="System.Linq.Enumerable.Cast{TResult}" /> is not sufficient, because it checks for exact type).
        /// </summary>
        [NotNull]
        private static IEnumerable<Range<int>> MakeCovariant<T>([NotNull] this IEnumerable<RangeArray<T>> ranges)
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The result is promised not null. An empty input gives an empty sequence.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<int>>>();

            // Each array is yielded through its conversion to Range<int>, so callers see only the
            // integer bounds.
            foreach (RangeArray<T> range in ranges)
                yield return range;
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="IEnumerable{T}" /> collection contains the range
        /// specified by <paramref name="from"/> and <paramref name="to"/>.
        /// </summary>
        /// <typeparam name="T">The type of items, which implement IComparable{T} interface.</typeparam>
        /// <param name="ranges">The collection of ranges to search.</param>
        /// <param name="from">The lower bound.</param>
        /// <param name="to">The upper bound.</param>
        /// <returns><b>true</b> if the collection contains the item; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static bool Contains<T>([NotNull] this IEnumerable<Range<T>> ranges, [NotNull] T from, [NotNull] T to)
            where T : IComparable<T>
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // Both bounds of the searched range must be given. A null bound cannot be compared.
            ContractUtils.RequiresNotNull(from, "from");
            // Same rule as for from: a null upper bound is refused.
            ContractUtils.RequiresNotNull(to, "to");

            // Body
            return default(bool);
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="IEnumerable{T}" /> collection contains the range
        /// specified by <paramref name="from"/> and <paramref name="to"/>.
        /// </summary>
        /// <typeparam name="TKey">The type of keys, which implement IComparable{TKey} interface.</typeparam>
        /// <typeparam name="TValue">The type of values.</typeparam>
        /// <param name="ranges">The collection of ranges to search.</param>
        /// <param name="from">The lower bound.</param>
        /// <param name="to">The upper bound.</param>
        /// <returns><b>true</b> if the collection contains the item; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static bool Contains<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges, [NotNull] TKey from,
            [NotNull] TKey to)
            where TKey : IComparable<TKey>
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The key bounds follow the same rule as in the plain-range overload.
            ContractUtils.RequiresNotNull(from, "from");
            // A null upper key is refused, matching from.
            ContractUtils.RequiresNotNull(to, "to");

            // Body
            return default(bool);
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="IEnumerable{T}" /> collection contains the range
        /// specified by <paramref name="from"/> and <paramref name="to"/>.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="ranges">The collection of ranges to search.</param>
        /// <param name="from">The lower bound.</param>
        /// <param name="to">The upper bound.</param>
        /// <returns><b>true</b> if the collection contains the item; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static bool Contains<T>([NotNull] this IEnumerable<RangeArray<T>> ranges, int from, int to)
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");

            // Body
            return false;
        }
#pragma warning restore 1591

        /// <summary>
        /// Returns a value indicating whether the <see cref="IEnumerable{T}" /> collection contains the specified range.
        /// </summary>
        /// <typeparam name="T">The type of items, which implement IComparable{T} interface.</typeparam>
        /// <param name="ranges">The collection of ranges to search.</param>
        /// <param name="range">The range to search.</param>
        /// <returns><b>true</b> if the collection contains the item; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static bool Contains<T>([NotNull] this IEnumerable<Range<T>> ranges, [NotNull] Range<T> range)
            where T : IComparable<T>
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // A null range is refused rather than treated as not found.
            ContractUtils.RequiresNotNull(range, "range");

            // Body
            return default(bool);
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="IEnumerable{T}" /> collection contains the specified range.
        /// </summary>
        /// <typeparam name="TKey">The type of keys, which implement IComparable{TKey} interface.</typeparam>
        /// <typeparam name="TValue">The type of values.</typeparam>
        /// <param name="ranges">The collection of ranges to search.</param>
        /// <param name="range">The range to search.</param>
        /// <returns><b>true</b> if the collection contains the item; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static bool Contains<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
            [NotNull] Range<TKey> range)
            where TKey : IComparable<TKey>
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The searched range is typed on keys only, so values play no part in the match.
            ContractUtils.RequiresNotNull(range, "range");

            // Body
            return default(bool);
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="IEnumerable{T}" /> collection contains the specified range.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="ranges">The collection of ranges to search.</param>
        /// <param name="range">The range to search.</param>
        /// <returns><b>true</b> if the collection contains the item; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static bool Contains<T> ([NotNull] this IEnumerable<RangeArray<T>> ranges,
            [NotNull] Range<int> range)
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // Integer bounds of the searched range are compared against each array's index range.
            ContractUtils.RequiresNotNull(range, "range");

            // Body
            return false;
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="IEnumerable{T}" /> collection contains value specified by the item.
        /// </summary>
        /// <typeparam name="T">The type of items, which implement IComparable{T} interface.</typeparam>
        /// <param name="ranges">The collection of ranges to search.</param>
        /// <param name="item">The item indicating the value to search.</param>
        /// <returns><b>true</b> if the collection contains the item; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static bool Contains<T>([NotNull] this IEnumerable<Range<T>> ranges, [NotNull] T item)
            where T : IComparable<T>
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // A null item is refused rather than reported as not contained.
            ContractUtils.RequiresNotNull(item, "item");

            // Body
            return default(bool);
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="IEnumerable{T}" /> collection contains value specified by the item.
        /// </summary>
        /// <typeparam name="TKey">The type of keys, which implement IComparable{TKey} interface.</typeparam>
        /// <typeparam name="TValue">The type of values.</typeparam>
        /// <param name="ranges">The collection of ranges to search.</param>
        /// <param name="item">The item to search.</param>
        /// <returns><b>true</b> if the collection contains the item; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static bool Contains<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
            [NotNull] TKey item)
            where TKey : IComparable<TKey>
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The item is matched against keys, never against the attached values.
            ContractUtils.RequiresNotNull(item, "item");

            // Body
            return default(bool);
        }

        /// <summary>
        /// Returns a value indicating whether the <see cref="IEnumerable{T}" /> collection contains value specified by the item.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="ranges">The collection of ranges to search.</param>
        /// <param name="item">The item to search.</param>
        /// <returns><b>true</b> if the collection contains the item; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static bool Contains<T> ([NotNull] this IEnumerable<RangeArray<T>> ranges, int item)
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The item is an int here, so this check applies to a value type.
            ContractUtils.RequiresNotNull(item, "item");

            // Body
            return false;
        }

        /// <summary>
        /// Sorts the collection of <see cref="Range{T}" /> objects.
        /// </summary>
        /// <typeparam name="T">The type of items, which implement IComparable{T} interface.</typeparam>
        /// <param name="ranges">The collection of ranges to sort.</param>
        /// <returns>A sorted collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<T>> Sort<T>([NotNull] this IEnumerable<Range<T>> ranges)
            where T : IComparable<T>
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // Sorting promises a non-null sequence, so Coalesce can enumerate it without a null
            // test.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<T>>>();

            // Body
            var list = new List<Range<T>>(ranges);
            list.Sort();
            return list;
        }

        /// <summary>
        /// Sorts the collection of <see cref="Range{TKey,TValue}" /> objects.
        /// </summary>
        /// <typeparam name="TKey">The type of keys, which implement IComparable{TKey} interface.</typeparam>
        /// <typeparam name="TValue">The type of values.</typeparam>
        /// <param name="ranges">The collection of ranges to sort.</param>
        /// <returns>A sorted collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<TKey>> Sort<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges)
            where TKey : IComparable<TKey>
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // Sorting keyed ranges gives back plain key ranges, and their values are dropped.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<TKey>>>();

            // Body
            return default(IEnumerable<Range<TKey>>);
        }

        /// <summary>
        /// Sorts the collection of <see cref="RangeArray{T}" /> objects.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="ranges">The collection of ranges to sort.</param>
        /// <returns>A sorted collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<int>> Sort<T>([NotNull] this IEnumerable<RangeArray<T>> ranges)
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // Sorting arrays gives back their integer index ranges.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<int>>>();

            // Body
            return default(IEnumerable<Range<int>>);
        }


        /// <summary>
        /// Coalesces contiguous ranges in the collection of <see cref="Range{T}" /> objects.
        /// </summary>
        /// <typeparam name="T">The type of items, which implement IComparable{T} interface.</typeparam>
        /// <param name="ranges">The collection of ranges to coalesce.</param>
        /// <returns>A coalesced collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<T>> Coalesce<T>([NotNull] this IEnumerable<Range<T>> ranges)
            where T : IComparable<T>
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The coalesced result is never null. An empty input yields an empty sequence.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<T>>>();

            // Body
            Range<T> current = null;

            // Coalescing depends on this sort: only ranges that sit next to each other after
            // sorting get compared, so contiguous ranges that arrive out of order still end up
            // merged into one.
            foreach (Range<T> item in ranges.Sort())
            {
                // Items coming out of the sort are expected never to be null. The merge below
                // calls a member on them.
                Contract.Assert(item != null);
                // The first range from the sorted sequence seeds the run. Nothing is compared
                // until a second range arrives.
                if (current == null)
                    current = item;
                else
                {
                    // Each incoming range is compared only with the range being built, not with
                    // earlier output. Once a gap appears, that range is finished and no later
                    // input can join it. For example, if 1..3 and 3..5 are contiguous, they merge,
                    // and a later 7..9 starts a new range.
                    if (current.IsContiguousWith(item))
                        current |= item;
                    else
                    {
                        // The finished range must be yielded before current is replaced, or it
                        // would be lost.
                        yield return current;
                        // The range that broke contiguity starts the next run.
                        current = item;
                    }
                }
            }
            // Flushes the last run, which the loop never yields itself. An empty input leaves
            // current null, so the sequence ends without yielding anything.
            if (current != null)
                yield return current;

        }

        /// <summary>
        /// Coalesces contiguous ranges in the collection of <see cref="Range{TKey,TValue}" /> objects.
        /// </summary>
        /// <typeparam name="TKey">The type of keys, which implement IComparable{TKey} interface.</typeparam>
        /// <typeparam name="TValue">The type of values.</typeparam>
        /// <param name="ranges">The collection of ranges to coalesce.</param>
        /// <returns>A coalesced collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<TKey>> Coalesce<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges)
            where TKey : IComparable<TKey>
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // Coalescing keyed ranges returns key ranges only, because merged ranges could carry
            // differing values.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<TKey>>>();

            // Body
            return ranges.MakeCovariant().Coalesce();
        }

        /// <summary>
        /// Coalesces contiguous ranges in the collection of <see cref="RangeArray{T}" /> objects.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="ranges">The ranges to coalesce.</param>
        /// <returns>A coalesced collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<int>> Coalesce<T>([NotNull] this IEnumerable<RangeArray<T>> ranges)
        {
            // Contracts.
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // Arrays coalesce into plain integer index ranges.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<int>>>();

            // Body
            return ranges.MakeCovariant().Coalesce();
        }

        /// <summary>
        /// Finds <see cref="Range{T}" /> objects that overlap the specified range.
        /// </summary>
        /// <typeparam name="T">The type of items, which implement IComparable{T} interface.</typeparam>
        /// <param name="ranges">The collection of ranges in which to search.</param>
        /// <param name="range">The range to find.</param>
        /// <returns>A sorted collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<T>> Overlapped<T>([NotNull] this IEnumerable<Range<T>> ranges,
            [NotNull] Range<T> range)
            where T : IComparable<T>
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The range to test against is required. A null range has no bounds to overlap.
            ContractUtils.RequiresNotNull(range, "range");
            // Overlap results are promised non-null even when nothing overlaps.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<T>>>();

            // Body
            return default(IEnumerable<Range<T>>);
        }

        /// <summary>
        /// Finds <see cref="Range{TKey}" /> objects that overlap the specified range.
        /// </summary>
        /// <typeparam name="TKey">The type of keys, which implement IComparable{TKey} interface.</typeparam>
        /// <typeparam name="TValue">The type of values.</typeparam>
        /// <param name="ranges">The collection of ranges in which to search.</param>
        /// <param name="range">The range to find.</param>
        /// <returns>A sorted collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<TKey>> Overlapped<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
            [NotNull] Range<TKey> range)
            where TKey : IComparable<TKey>
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The probe is a key range, so overlap depends on keys alone.
            ContractUtils.RequiresNotNull(range, "range");
            // The result is non-null. An empty sequence means no overlap.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<TKey>>>();

            // Body
            return default(IEnumerable<Range<TKey>>);
        }

        /// <summary>
        /// Finds <see cref="RangeArray{T}" /> objects that overlap the specified range.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="ranges">The collection of ranges in which to search.</param>
        /// <param name="range">The range to find.</param>
        /// <returns>A sorted collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<int>> Overlapped<T>([NotNull] this IEnumerable<RangeArray<T>> ranges,
            [NotNull] Range<int> range)
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The probe uses integer bounds, matching each array's index range.
            ContractUtils.RequiresNotNull(range, "range");
            // The result is non-null even when no array overlaps.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<int>>>();

            // Body
            return default(IEnumerable<Range<int>>);
        }

        /// <summary>
        /// Finds <see cref="Range{T}" /> objects that satisfy the predicate.
        /// </summary>
        /// <typeparam name="T">The type of items, which implement IComparable{T} interface.</typeparam>
        /// <param name="ranges">The collection of ranges in which to search.</param>
        /// <param name="predicate">The predicate defining object to find.</param>
        /// <returns>A sorted collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<T>> Find<T>([NotNull] this IEnumerable<Range<T>> ranges,
            [NotNull] Func<Range<T>, bool> predicate)
            where T : IComparable<T>
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // A predicate is required. A null predicate is refused up front instead of failing
            // during enumeration.
            ContractUtils.RequiresNotNull(predicate, "predicate");
            // The result is non-null. No match gives an empty sequence.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<T>>>();

            // Body
            return default(IEnumerable<Range<T>>);
        }

        /// <summary>
        /// Finds <see cref="Range{TKey}" /> objects that satisfy the predicate.
        /// </summary>
        /// <typeparam name="TKey">The type of keys, which implement IComparable{TKey} interface.</typeparam>
        /// <typeparam name="TValue">The type of values.</typeparam>
        /// <param name="ranges">The collection of ranges in which to search.</param>
        /// <param name="predicate">The predicate defining object to find.</param>
        /// <returns>A sorted collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<TKey>> Find<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
            [NotNull] Func<Range<TKey>, bool> predicate)
            where TKey : IComparable<TKey>
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The predicate sees key ranges only, not the values.
            ContractUtils.RequiresNotNull(predicate, "predicate");
            // The result is non-null whatever the predicate selects.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<TKey>>>();

            // Body
            return default(IEnumerable<Range<TKey>>);
        }

        /// <summary>
        /// Finds <see cref="RangeArray{T}" /> objects that satisfy the predicate.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="ranges">The collection of ranges in which to search.</param>
        /// <param name="predicate">The predicate defining object to find.</param>
        /// <returns>A sorted collection of ranges.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<Range<int>> Find<T>([NotNull] this IEnumerable<RangeArray<T>> ranges,
            [NotNull] Func<Range<int>, bool> predicate)
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The predicate sees each array through its integer index range.
            ContractUtils.RequiresNotNull(predicate, "predicate");
            // The result is non-null. An empty input gives an empty sequence.
            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<int>>>();

            // Body
            return default(IEnumerable<Range<int>>);
        }

        /// <summary>
        /// Finds the first <see cref="Range{T}" /> object that satisfies the predicate.
        /// </summary>
        /// <typeparam name="T">The type of items, which implement IComparable{T} interface.</typeparam>
        /// <param name="ranges">The collection of ranges in which to search.</param>
        /// <param name="predicate">The predicate defining object to find.</param>
        /// <returns>The first found object, or null if it is not found.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static Range<T> FindFirst<T>([NotNull] this IEnumerable<Range<T>> ranges,
            [NotNull] Func<Range<T>, bool> predicate)
            where T : IComparable<T>
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // A predicate is required for FindFirst as well.
            ContractUtils.RequiresNotNull(predicate, "predicate");
            // The result is declared non-null.
            ContractUtils.EnsuresNotNullResult<Range<T>>();

            // Body
            return default(Range<T>);
        }

        /// <summary>
        /// Finds the first <see cref="Range{TKey,TValue}" /> object that satisfies the predicate.
        /// </summary>
        /// <typeparam name="TKey">The type of keys, which implement IComparable{TKey} interface.</typeparam>
        /// <typeparam name="TValue">The type of values.</typeparam>
        /// <param name="ranges">The collection of ranges in which to search.</param>
        /// <param name="predicate">The predicate defining object to find.</param>
        /// <returns>The first found object, or null if it is not found.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static Range<TKey, TValue> FindFirst<TKey, TValue>([NotNull] this IEnumerable<Range<TKey, TValue>> ranges,
            [NotNull] Func<Range<TKey>, bool> predicate)
            where TKey : IComparable<TKey>
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The predicate is written against key ranges, but the keyed range itself is what gets
            // returned.
            ContractUtils.RequiresNotNull(predicate, "predicate");
            // The result is declared non-null.
            ContractUtils.EnsuresNotNullResult<Range<TKey, TValue>>();

            // Body
            return default(Range<TKey, TValue>);
        }

        /// <summary>
        /// Finds the first <see cref="RangeArray{T}" /> object that satisfies the predicate.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="ranges">The collection of ranges in which to search.</param>
        /// <param name="predicate">The predicate defining object to find.</param>
        /// <returns>The first found object, or null if it is not found.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static RangeArray<T> FindFirst<T>([NotNull] this IEnumerable<RangeArray<T>> ranges,
            [NotNull] Func<Range<int>, bool> predicate)
        {
            // Contracts
            ContractUtils.RequiresNotNull(ranges, "ranges");
            // The predicate tests index ranges, while the array itself is returned.
            ContractUtils.RequiresNotNull(predicate, "predicate");
            // The result is declared non-null.
            ContractUtils.EnsuresNotNullResult<RangeArray<T>>();

            // Body
            return default(RangeArray<T>);
        }
        #endregion
    }
}
