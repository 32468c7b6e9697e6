using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="SortedList{TKey, TValue}"/> class.
    /// </summary>
    [ComVisible(false)
    ]
    public static class SortedListExtension
    {
        /// <summary>
        /// Finds the index of the item in a <see cref="SortedList{TKey, TValue}"/> by binary search.
        /// </summary>
        /// <typeparam name="TKey">Type of the key.</typeparam>
        /// <typeparam name="TValue">Type of the value.</typeparam>
        /// <param name="sortedList">A sorted list.</param>
        /// <param name="key">Key of the item to be found.</param>
        /// <remarks>
        /// <note>This method assumes that the items in the sorted list are ordered by key. If they are not,
        /// the behavior is undefined.</note>
        /// <para>The return value is the index of an item with a
        /// specified key; or the index of the first item with a key larger than
        /// parameter <paramref name="key"/>; or the past-the-end index (that is,
        /// <c><see cref="SortedList{TKey,TValue}"/>.Count</c>) if all items in the
        /// sorted list have smaller keys than <paramref name="key"/>.</para>
        /// </remarks>
        /// <returns>Index of item with <paramref name="key"/>; otherwise, the index of the
        /// first item with a key larger than <paramref name="key"/>; otherwise, 
        /// the past-the-end index (that is, <see cref="SortedList{TKey,TValue}.Count"/>),
        /// if all items in the
        /// sorted list have smaller keys than <paramref name="key"/>.</returns>
        /// <example>
        /// <para>The examples show three different situations:</para>
        /// <para>1. The searched key is found.</para>
        /// <para>2. The key is not found, but there is a larger key in the collection.</para>
        /// <para>3. The key is not found because it is greater than all keys in the collection.</para>
        /// <para>The explanation following the code examples will then discuss the three outcomes.</para>
        /// <para>Case 1. Key found:</para>
        /// <code language="cs" source="..\..\..\BaseLibPlus.Examples\CodeExamples\Collections\Generic\Extensions\SortedListExtensionCodeExamples.cs" region="BinarySearchIndex Found"/>
        /// <para>Case 2. Key not found, but larger key exists:</para>
        /// <code language="cs" source="..\..\..\BaseLibPlus.Examples\CodeExamples\Collections\Generic\Extensions\SortedListExtensionCodeExamples.cs" region="BinarySearchIndex Not Found 1"/>
        /// <para>Case 3. Key not found and no larger key exists:</para>
        /// <code language="cs" source="..\..\..\BaseLibPlus.Examples\CodeExamples\Collections\Generic\Extensions\SortedListExtensionCodeExamples.cs" region="BinarySearchIndex Not Found 2"/>
        /// <para>There are two cases when the key is not found:</para>
        /// <list type="bullet">
        /// <item>If there is a larger key in the collection, it returns the index of the first item with a key
        /// larger than parameter <paramref name="key"/>.</item>
        /// <item>If the key is higher than all keys, the return value is the past-the-end index.</item>
        /// </list>
        /// <note>The return value alone does not tell whether the key was found; compare the key at the returned
        /// index (if it is less than the count) with <paramref name="key"/> to find out.</note>
        /// </example>
        public static int BinarySearchIndex<TKey, TValue>([NotNull] [ElementsCanBeNull] this SortedList<TKey, TValue> sortedList,
            [NotNull] TKey key)
        {
            Always.RequiresNotNull(sortedList, nameof(sortedList));
            Always.RequiresNotNull(key, nameof(key));

            // An empty list has no key to compare against, so index 0 is both the insertion point
            // and the past-the-end index.
            if (sortedList.Count == 0)
            {
                return 0;
            }

            // The list's own comparer is used so the search follows the same order the keys were
            // sorted by.
            IComparer<TKey> comparer = sortedList.Comparer;

            int lower = 0;
            // The upper bound is inclusive, so the search range is lower..upper with both ends
            // included.
            int upper = sortedList.Count - 1;

            while (lower <= upper)
            {
                int index = (lower + upper) / 2;
                // The searched key is the first argument, so a positive result means the key is
                // larger than the item at index.
                int comparison = comparer.Compare(key, sortedList.Keys[index]);
                // Once the range has narrowed to one item, the answer is either that item or the
                // slot right after it. For example, with keys 10, 20, 30 and key 25, the range
                // narrows to index 2. Because 25 < 30, the method returns 2. With key 35, the key
                // is greater than 30, so it returns 3.
                if (lower == upper)
                {
                    if (comparison > 0)
                        return index + 1;
                    return index;
                }
                // The item at index may itself be the match or the first larger key, so upper
                // keeps it in range rather than moving to index - 1. The range still shrinks,
                // because index is below upper whenever lower < upper.
                if (comparison <= 0)
                    upper = index;
                else
                    lower = index + 1;
            }
            return lower;
        }
    }
}
