using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    // ==================================================================
    /// <summary>
    /// A sequence aggregation algorithm object.
    /// </summary>
    /// <typeparam name="T">
    /// Type of items the algorithm works with.
    /// </typeparam>
    // ==================================================================
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface ISequenceAggregateAlgorithm<T> : ISink<T>
    {
        // ------------------------------------------------------------------
        /// <summary>
        /// Indicates whether the algorithm resulted in any aggregated value.
        /// </summary>
        // ------------------------------------------------------------------
        bool HasAggregate { get; }

        // ------------------------------------------------------------------
        /// <summary>
        /// Gets an aggregated value.
        /// </summary>
        // ------------------------------------------------------------------
        [CanBeNull]
        T GetAggregate();
    }
}
