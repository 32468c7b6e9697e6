using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// Operations on sequences.
    /// </summary>
    internal static class IEnumerableExtension
    {
        /// <summary>
        /// The elements whose key is the smallest, in their order in the source; none for an empty source.
        /// </summary>
        [NotNull]
        public static IEnumerable<TSource> MinBy<TSource, TKey>([NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector)
        {
            var comparer = Comparer<TKey>.Default;
            var result = new List<TSource>();
            var minKey = default(TKey);
            foreach (var element in source)
            {
                var key = keySelector(element);
                var comparison = result.Count == 0 ? -1 : comparer.Compare(key, minKey);
                if (comparison < 0)
                {
                    result.Clear();
                    minKey = key;
                }
                if (comparison <= 0)
                    result.Add(element);
            }
            return result;
        }
    }
}
