using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Algorithms.Internal
{
    // ==================================================================
    /// <summary>
    /// An aggregation algorithm object that works with a specified window size (subsequence length).
    /// </summary>
    /// <typeparam name="T">
    /// Type of items the algorithm works with.
    /// </typeparam>
    // ==================================================================
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IWindowAggregateAlgorithm<T> : ISequenceAggregateAlgorithm<T>
    {
        // ------------------------------------------------------------------
        /// <summary>
        /// Gets the minimum value count that allows to perform an aggregation.
        /// </summary>
        // ------------------------------------------------------------------
        int MinimumValues { get; }

        // ------------------------------------------------------------------
        /// <summary>
        /// Gets the number of values the algorithmus is currently holding for the purpose of aggregation.
        /// </summary>
        // ------------------------------------------------------------------
        int ValueCount { get; }

        // ------------------------------------------------------------------
        /// <summary>
        /// Gets the algorithm window size (subsequence length).
        /// </summary>
        // ------------------------------------------------------------------
        int WindowSize { get; }
    }
}
