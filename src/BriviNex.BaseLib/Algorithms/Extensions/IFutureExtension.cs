using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Algorithms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IFuture{TResult}"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class IFutureExtension
    {
        /// <summary>
        /// Creates a new future that captures a continuation pipeline into a single object.
        /// </summary>
        [NotNull]
        public static IFuture<TNewResult> Then<TOldResult, TNewResult>([NotNull] this IFuture<TOldResult> future,
            [NotNull] Func<TOldResult, TNewResult> chain)
        {
            Always.RequiresNotNull(future, nameof(future));
            Always.RequiresNotNull(chain, nameof(chain));

            // The chain runs lazily inside the new future, and reading its result blocks on the
            // original future.
            return Future.FromFunc(() => chain(future.Result));
        }
        /// <summary>
        /// Synchronously waits for the computation of the underlying value.
        /// </summary>
        public static void Wait<TResult>([NotNull] this IFuture<TResult> future)
        {
            Always.RequiresNotNull(future, nameof(future));

            // Reading Result blocks until the value is computed; the value is thrown away.
            ObjectUtilities.Ignore(future.Result);
        }
    }
}
