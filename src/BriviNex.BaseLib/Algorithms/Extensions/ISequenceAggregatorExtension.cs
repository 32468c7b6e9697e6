using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Algorithms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="ISequenceAggregator{TInput,TGetParameters,TAggregate}"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class ISequenceAggregatorExtension
    {
        /// <summary>
        /// Gets the current aggregate.
        /// </summary>
        /// <param name="sequenceAggregator">The sequence aggregator.</param>
        /// <returns>The current aggregate.</returns>
        [CanBeNull]
        public static TAggregate GetAggregate<TInput, TAggregate>([NotNull] this ISequenceAggregator<TInput, VoidObject, TAggregate> sequenceAggregator)
        {
            // The pass-through result is thrown away; the call is kept only for its null check.
            Always.PassThroughNonNull(sequenceAggregator, nameof(sequenceAggregator));

            // Meant for aggregators that take no parameters, through the shared VoidObject
            // instance.
            return sequenceAggregator.GetAggregate(VoidObject.Instance);
        }
    }
}
