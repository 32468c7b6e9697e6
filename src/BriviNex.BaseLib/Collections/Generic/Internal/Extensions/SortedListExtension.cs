using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
/// <summary>
/// Provides extension methods for <see cref='T:System.Collections.Generic.SortedList`2' />.
/// </summary>
[ComVisible(false)]
public static class SortedListExtension
{
    /// <summary>
    /// Searches a <paramref name="key"/> using the Binary Search algorithm and returns the zero-based index of
    /// the first element that is greater than or equal to it.
    /// </summary>
    /// <typeparam name="TKey">The type of the keys in the list.</typeparam>
    /// <typeparam name="TValue">The type of the values in the list.</typeparam>
    /// <param name="sortedList">The sorted list.</param>
    /// <param name="key">The object to locate.</param>
    /// <returns>
    /// The zero-based index of <paramref name="key"/>, if <paramref name="key"/> is in <paramref name="sortedList"/>;
    /// otherwise, the zero-based index of the next element that is larger than <paramref name="key"/>,
    /// or, if there is no larger element, the count of elements in <paramref name="sortedList"/>.
    /// </returns>
    public static int BinarySearchIndex<TKey, TValue>([ElementsCanBeNull] [NotNull] this SortedList<TKey, TValue> sortedList, [NotNull] TKey key)
    {
        Always.RequiresNotNull(sortedList, nameof(sortedList));
        Always.RequiresNotNull(key, nameof(key));

        // An empty list has no key to compare with, so the insertion point is 0.
        if (sortedList.Count == 0)
        {
            return 0;
        }

        IComparer<TKey> comparer = sortedList.Comparer;
        int lower = 0;
        int upper = sortedList.Count - 1;
        while (true)
        {
            // Lower and upper stay within 0 to Count-1, so their sum cannot overflow for any list
            // size a SortedList can hold.
            int index = (lower + upper) / 2;
            int comparison = comparer.Compare(key, sortedList.Keys[index]);
            // The range has narrowed to one slot; if the key sorts after it, the answer is the
            // next index, which can equal Count.
            if (lower == upper)
            {
                if (comparison > 0)
                    index++;
                return index;
            }
            // On equal the upper bound stays at index, so the search can still reach an earlier
            // slot; for keys [1,3,5] and key 4 it settles on index 2.
            if (comparison <= 0)
            {
                upper = index;
            }
            else
            {
                // index+1 keeps the range shrinking; since index is never above upper, lower
                // cannot pass upper.
                lower = index+1;
            }
        }
    }

}
}
