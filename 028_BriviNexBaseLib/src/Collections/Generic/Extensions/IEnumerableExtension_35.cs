using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extends <see cref="IEnumerable{T}"/>.
    /// </summary>
    public static partial class IEnumerableExtension
    {
        /// <summary>
        /// Returns an enumeration of all of the elements of a sequence except for the last one.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="source" />.
        /// </typeparam>
        /// <param name="source">The sequence of values.</param>
        /// <returns>
        /// An enumeration of all elements of the source sequence except for the last one.
        /// </returns>
        [NotNull]
        public static IEnumerable<TSource> TakeAllButLast<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            // This is itself an iterator, so these checks run only on the first MoveNext of the
            // result, not at call time.
            ContractUtils.RequiresNotNull(source, nameof(source));
            ContractUtils.EnsuresNotNullResult<IEnumerable<TSource>>();

            using (IEnumerator<TSource> it = source.GetEnumerator())
            {
                bool yield = true;
                var yieldItem = default(TSource);
                bool hasRemainingItems;
                // Each element is held back until the next one is read and is yielded only then.
                // For {a, b, c}: a is held, reading b yields a, reading c yields b, and the loop
                // ends with c held and dropped. An empty or one-element source yields nothing.
                do
                {
                    hasRemainingItems = it.MoveNext();
                    if (hasRemainingItems)
                    {
                        if (! yield)
                        {
                            yield return yieldItem;
                        }
                        yieldItem = it.Current;
                        yield = false;
                    }
                } while (hasRemainingItems);
            }
        }
    }
}
