using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Predicate tests on sequences, as the argument checks of this assembly write them.
    /// </summary>
    internal static class EnumerableExtension
    {
        /// <summary>
        /// Determines whether every element of the sequence satisfies the predicate (true for an empty sequence).
        /// </summary>
        [Pure]
        public static bool ForAll<T>([NotNull, InstantHandle] this IEnumerable<T> source, [NotNull, InstantHandle] Func<T, bool> predicate) =>
            source.All(predicate);

        /// <summary>
        /// Performs the action on each element of the sequence.
        /// </summary>
        public static void ForEach<T>([NotNull, InstantHandle] this IEnumerable<T> source, [NotNull, InstantHandle] Action<T> action)
        {
            foreach (T item in source)
                action(item);
        }
    }
}
