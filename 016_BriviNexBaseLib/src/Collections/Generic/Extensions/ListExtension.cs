using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="List{T}"/> class.
    /// </summary>
    [ComVisible(false)
    ]
    public static class ListExtension
    {
        /// <summary>
        /// Reduces the number of elements to <paramref name="newCount"/> by removing elements from the end of the
        /// <paramref name="list"/>.
        /// </summary>
        /// <typeparam name="T">Type of elements in the list.</typeparam>
        /// <param name="list">The list.</param>
        /// <param name="newCount">The new value of <see cref="List{T}.Count"/> property that the property should
        /// return after this method finishes. If equal to or greater than the current count, nothing will
        /// happen.</param>
        public static void ShrinkTo<T>([NotNull] [ItemCanBeNull] this List<T> list, int newCount)
        {
            Always.RequiresNotNull(list, nameof(list));
            // A negative count is rejected here, so it never reaches RemoveRange.
            Always.Requires<ArgumentOutOfRangeException>(newCount >= 0, nameof(newCount));

            int count = list.Count;
            // A newCount equal to or greater than the current count leaves the list unchanged.
            if (count > newCount)
            {
                // Removes everything from index newCount to the end. For example, with 5 items and
                // newCount 2, it removes 3 items starting at index 2.
                list.RemoveRange(newCount, count - newCount);
            }
        }
    }
}
