/*
 * Wraps a sequence aggregator that expects TMappedInput so that it can be fed TInput values
 * instead. Each value is converted by the mapping function before it is forwarded, while readiness
 * and aggregate retrieval go straight to the wrapped aggregator.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms.Implementation
{
    internal class InputMappingSequenceAggregator<TInput, TMappedInput, TGetParameters, TAggregate> :
        ISequenceAggregator<TInput, TGetParameters, TAggregate>
    {
        [NotNull]
        private readonly Func<TInput, TMappedInput> _mappingFunction;
        [NotNull]
        private readonly ISequenceAggregator<TMappedInput, TGetParameters, TAggregate> _mappedSequenceAggregator;

        public InputMappingSequenceAggregator([NotNull] ISequenceAggregator<TMappedInput, TGetParameters, TAggregate> mappedSequenceAggregator, [NotNull] Func<TInput, TMappedInput> mappingFunction)
        {
            _mappedSequenceAggregator = mappedSequenceAggregator;
            _mappingFunction = mappingFunction;
        }

        public void OnNext(TInput value)
        {
            // The mapping runs once per incoming value, before the wrapped aggregator sees it. If
            // the mapping throws, the value never reaches the wrapped aggregator.
            _mappedSequenceAggregator.OnNext(_mappingFunction(value));
        }

        /// <summary>
        /// Readiness is decided entirely by the wrapped aggregator, counted in mapped values, which
        /// are one per OnNext call.
        /// </summary>
        public bool HasAggregate => _mappedSequenceAggregator.HasAggregate;

        public TAggregate GetAggregate(TGetParameters parameters)
        {
            return _mappedSequenceAggregator.GetAggregate(Check.PassThroughNonNull(parameters, nameof(parameters)));
        }
    }
}
