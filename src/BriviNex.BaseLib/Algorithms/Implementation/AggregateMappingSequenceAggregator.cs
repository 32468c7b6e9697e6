/*
 * Wraps a sequence aggregator so that input values and the readiness flag pass straight through,
 * while each aggregate requested is converted by a mapping function.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;

namespace BriviNex.BaseLib.Algorithms.Implementation
{
    internal class AggregateMappingSequenceAggregator<TInput, TGetParameters, TAggregate, TMappedAggregate> :
        ISequenceAggregator<TInput, TGetParameters, TMappedAggregate>
    {
        [NotNull]
        private readonly ISequenceAggregator<TInput, TGetParameters, TAggregate> _innerSequenceAggregator;
        [NotNull]
        private readonly Func<TAggregate, TMappedAggregate> _mappingFunction;

        public AggregateMappingSequenceAggregator([NotNull] ISequenceAggregator<TInput, TGetParameters, TAggregate> innerSequenceAggregator, [NotNull] Func<TAggregate, TMappedAggregate> mappingFunction)
        {
            // No null checks are made here, so callers must pass non-null values, as MapAggregate
            // does.
            _innerSequenceAggregator = innerSequenceAggregator;
            _mappingFunction = mappingFunction;
        }

        public void OnNext(TInput value)
        {
            _innerSequenceAggregator.OnNext(value);
        }

        public bool HasAggregate => _innerSequenceAggregator.HasAggregate;

        public TMappedAggregate GetAggregate(TGetParameters parameters)
        {
            // The mapping runs on every call and nothing is cached; for example, an inner
            // aggregate of 3 with the mapping x => x * 2 returns 6 each time.
            return _mappingFunction(_innerSequenceAggregator.GetAggregate(parameters));
        }
    }
}
