using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Algorithms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IComputation{TInput,TOutput}"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class IComputationExtension
    {
        /// <summary>
        /// Converts the specified computation to a delegate.
        /// </summary>
        [NotNull]
        public static Func<TInput, TOutput> ToFunc<TInput, TOutput>([NotNull] this IComputation<TInput, TOutput> computation)
        {
            Always.RequiresNotNull(computation, nameof(computation));

            // Returns a delegate bound to this computation, so each call runs Yield on it.
            return computation.Yield;
        }
    }
}
