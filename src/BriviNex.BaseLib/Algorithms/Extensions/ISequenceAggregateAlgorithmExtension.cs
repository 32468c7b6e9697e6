/*
 * Adds two extension methods that wrap a sequence aggregate algorithm so that either its aggregate
 * or its input passes through a mapping function. Each returns a
 * FunctionDefinedSequenceAggregateAlgorithm built from a factory lambda. When that lambda runs, it
 * calls CreateSequenceAggregator on the wrapped algorithm and wraps the result in
 * AggregateMappingSequenceAggregator or InputMappingSequenceAggregator.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="ISequenceAggregateAlgorithm{TInput,TGetParameters,TAggregate}"/>.
    /// </summary>
    [ComVisible(false)]
    public static class ISequenceAggregateAlgorithmExtension
    {
        /// <summary>
        /// Maps (transforms) aggregate of the aggregate algorithm.
        /// </summary>
        [NotNull]
        public static ISequenceAggregateAlgorithm<TInput, TGetParameters, TMappedAggregate> MapAggregate<TInput, TGetParameters, TAggregate, TMappedAggregate>(
            [NotNull] this ISequenceAggregateAlgorithm<TInput, TGetParameters, TAggregate> innerAggregateAlgorithm, [NotNull] Func<TAggregate, TMappedAggregate> mappingFunction)
        {
            // Checking both arguments here reports a null at the call, rather than later when the
            // captured lambda runs or the mapping is first used.
            Always.RequiresNotNull(innerAggregateAlgorithm, nameof(innerAggregateAlgorithm));
            Always.RequiresNotNull(mappingFunction, nameof(mappingFunction));

            // The inner aggregator is requested inside the lambda, not once here, so each run of
            // the factory gets its own CreateSequenceAggregator result instead of reusing one
            // captured instance.
            return new FunctionDefinedSequenceAggregateAlgorithm<TInput, TGetParameters, TMappedAggregate>(
                () => new Implementation.AggregateMappingSequenceAggregator<TInput, TGetParameters, TAggregate, TMappedAggregate>(innerAggregateAlgorithm.CreateSequenceAggregator(), mappingFunction));
        }
        /// <summary>
        /// Maps (transforms) input of the aggregate algorithm.
        /// </summary>
        [NotNull]
        public static ISequenceAggregateAlgorithm<TInput, TGetParameters, TAggregate> MapInput<TInput, TMappedInput, TGetParameters, TAggregate>(
            [NotNull] this ISequenceAggregateAlgorithm<TMappedInput, TGetParameters, TAggregate> mappedAggregateAlgorithm, [NotNull] Func<TInput, TMappedInput> mappingFunction)
        {
            Always.RequiresNotNull(mappedAggregateAlgorithm, nameof(mappedAggregateAlgorithm));
            Always.RequiresNotNull(mappingFunction, nameof(mappingFunction));

            // The direction is reversed from MapAggregate: the receiver consumes TMappedInput, and
            // the result accepts TInput, converting each item with mappingFunction before it
            // reaches the receiver's aggregator.
            return new FunctionDefinedSequenceAggregateAlgorithm<TInput, TGetParameters, TAggregate>(
                () => new Implementation.InputMappingSequenceAggregator<TInput, TMappedInput, TGetParameters, TAggregate>(
                    mappedAggregateAlgorithm.CreateSequenceAggregator(), mappingFunction));
        }
    }
}
