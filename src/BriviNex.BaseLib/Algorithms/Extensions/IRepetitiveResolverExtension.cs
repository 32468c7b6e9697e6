using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;

using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Algorithms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IRepetitiveResolver{TValue}"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class IRepetitiveResolverExtension
    {
        /// <summary>
        /// Optimizes the specified repetitive resolver.
        /// Returns an instance of another repetitive resolver with the same or similar semantics as the one
        /// that is supplied as the first argument, but one that is likely more optimal with regard to the common scenarios
        /// of how it is used. The exact optimization depends on the resolver being input, and any optimized version
        /// has the same interface as the original.
        /// </summary>
        /// <typeparam name="TValue">The type of values handled by the repetitive resolver.</typeparam>
        /// <param name="repetitiveResolver">The resolver to be optimized.</param>
        /// <returns>An optimized resolver (or possibly the input resolver).</returns>
        [NotNull]
        public static IRepetitiveResolver<TValue> Optimize<TValue>(
            [NotNull] this IRepetitiveResolver<TValue> repetitiveResolver)
        {
            Always.RequiresNotNull(repetitiveResolver, nameof(repetitiveResolver));

            return Optimize(repetitiveResolver, EqualityComparer<TValue>.Default);
        }

        /// <summary>
        /// Optimizes the specified repetitive resolver.
        /// Returns an instance of another repetitive resolver with the same or similar semantics as the one
        /// that is supplied as the first argument, but one that is likely more optimal with regard to the common scenarios
        /// of how it is used. The exact optimization depends on the resolver being input, and any optimized version
        /// has the same interface as the original.
        /// The equality comparer is used to determine whether two values are "equal" (with the same meaning as in <see cref="IEqualityComparer{TValue}.Equals(TValue,TValue)"/>), for the purpose of this optimization.
        /// </summary>
        /// <typeparam name="TValue">The type of values handled by the repetitive resolver.</typeparam>
        /// <param name="repetitiveResolver">The resolver to be optimized.</param>
        /// <param name="valueEqualityComparer">The value that full defines the equality for the purposes of this optimization.</param>
        /// <returns>An optimized resolver (or possibly the input resolver).</returns>
        [NotNull]
        public static IRepetitiveResolver<TValue> Optimize<TValue>(
            [NotNull] this IRepetitiveResolver<TValue> repetitiveResolver,
            [NotNull] IEqualityComparer<TValue> valueEqualityComparer)
        {
            Always.RequiresNotNull(repetitiveResolver, nameof(repetitiveResolver));
            Always.RequiresNotNull(valueEqualityComparer, nameof(valueEqualityComparer));

            // A new wrapper is created on every call, so optimizing the same resolver twice gives
            // two separate instances.
            return new OptimizingRepetitiveResolver<TValue>(repetitiveResolver, valueEqualityComparer);
        }
        /// <summary>
        /// Resolves a value only once, without exposing the asynchronous behavior of the resolver.
        /// </summary>
        /// <typeparam name="TValue">The type of values handled by the repetitive resolver.</typeparam>
        /// <param name="repetitiveResolver">The repetitive resolver to be used for the resolving of the specified value.</param>
        /// <param name="value">The value to resolve.</param>
        /// <returns>The result of resolving, or <c>null</c> if the value has not been resolved.</returns>
        [CanBeNull]
        public static ValueResult<TValue> ResolveOnce<TValue>(
            [NotNull] this IRepetitiveResolver<TValue> repetitiveResolver,
            [NotNull] TValue value)
        {
            Always.RequiresNotNull(repetitiveResolver, nameof(repetitiveResolver));
            Always.RequiresNotNull(value, nameof(value));

            // A timeout of -1 means wait with no limit, so this call blocks until the value
            // resolves successfully.
            return ResolveOnce(repetitiveResolver, value, -1);
        }
        /// <summary>
        /// Resolves a value only once, without exposing the asynchronous behavior of the resolver.
        /// This is a blocking method, it will return when the value is successfully read or a timeout occurs.
        /// </summary>
        /// <typeparam name="TValue">The type of values handled by the repetitive resolver.</typeparam>
        /// <param name="repetitiveResolver">The repetitive resolver to be used for the resolving of the specified value.</param>
        /// <param name="value">The value to resolve.</param>
        /// <param name="millisecondsTimeout">Maximum time (in milliseconds) to wait for the value to be resolved.</param>
        /// <returns>The result of resolving, or <c>null</c> if this method timed out.</returns>
        [CanBeNull]
        public static ValueResult<TValue> ResolveOnce<TValue>(
            [NotNull] this IRepetitiveResolver<TValue> repetitiveResolver,
            [NotNull] TValue value,
            int millisecondsTimeout)
        {
            Always.RequiresNotNull(repetitiveResolver, nameof(repetitiveResolver));
            Always.RequiresNotNull(value, nameof(value));
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            // The event is set only by a successful resolve, since failures never call the
            // callback.
            ManualResetEvent resolvedEvent = new ManualResetEvent(false);
            object resolvedHandle = null;
            try
            {
                ValueResult<TValue> resolveResult = null;
                resolvedHandle = repetitiveResolver.BeginResolving(value, result =>
                {
                    // Written on the resolver's callback thread; the event's Set and WaitOne make
                    // this write visible to the waiting thread.
                    resolveResult = result;
                    resolvedEvent.Set();
                });
                bool finished = resolvedEvent.WaitOne(millisecondsTimeout);
                // On timeout this returns null, even if a callback arrives later.
                return finished ? resolveResult : null;
            }
            finally
            {
                // Registration is always released, including on timeout or exception, so the
                // resolver stops resolving this value.
                if (resolvedHandle != null)
                    repetitiveResolver.EndResolving(resolvedHandle);
            }
        }
    }
}
