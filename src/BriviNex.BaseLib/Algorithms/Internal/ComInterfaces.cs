using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    /// <summary>
    /// Accumulates values.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(true)]
    public interface IAccumulate<in TValue>
    {
        /// <summary>
        /// Adds a new value to the collection.
        /// </summary>
        [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        void Add([JetBrains.Annotations.NotNull] TValue value);
    }

    /// <summary>
    /// An aggregation algorithm aggregating a sequence of input values.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ISequenceAggregateAlgorithm<in TInput, in TGetParameters, out TAggregate>
    {
        /// <summary>
        /// Creates an aggregator.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        ISequenceAggregator<TInput, TGetParameters, TAggregate> CreateSequenceAggregator();
    }

    /// <summary>
    /// An aggregator aggregating a sequence of input values (possibly infinite).
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ISequenceAggregator<in TInput, in TGetParameters, out TAggregate> : ISink<TInput>
    {
        /// <summary>
        /// Determines whether there is an aggregate result available.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        bool HasAggregate { get; }

        /// <summary>
        /// Gets a result of the aggregation.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentException))]
        [BriviNex.BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
        TAggregate GetAggregate([JetBrains.Annotations.NotNull] TGetParameters parameters);
    }

    /// <summary>
    /// An algorithm that computes a result based on an input value.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IComputation<in TInput, out TOutput>
    {
        /// <summary>
        /// Yields a result based on an input value.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        TOutput Yield([JetBrains.Annotations.NotNull] TInput input);
    }

    /// <summary>
    /// An aggregator of a sliding window (fixed history) of input values.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IWindowAggregator<in TInput, in TGetParameters, out TAggregate> :
        ISequenceAggregator<TInput, TGetParameters, TAggregate>
    {
        /// <summary>
        /// Gets the minimum number of values needed to be able to compute an aggregate.
        /// </summary>
        int MinimumValues { get; }

        /// <summary>
        /// Gets number of values currently in the window.
        /// </summary>
        int ValueCount { get; }

        /// <summary>
        /// Gets size of the sliding window.
        /// </summary>
        int WindowSize { get; }
    }
}
