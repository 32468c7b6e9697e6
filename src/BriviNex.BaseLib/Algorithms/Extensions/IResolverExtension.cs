/*
 * Extension methods for IResolver. Optimize wraps a resolver in an OptimizingResolver that uses a
 * value comparer, the default one if none is given. ResolveOnce turns the callback pair
 * BeginResolving/EndResolving into one blocking call that waits on an event, returns null on
 * timeout and always ends a started resolve.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Algorithms.Extensions
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class IResolverExtension
    {
        [NotNull]
        public static IResolver<TValue> Optimize<TValue>([NotNull] this IResolver<TValue> resolver)
        {
            Always.RequiresNotNull(resolver, "resolver");

            // Uses the type's default equality, so TValue's own Equals and GetHashCode decide
            // which values count as equal.
            return Optimize(resolver, System.Collections.Generic.EqualityComparer<TValue>.Default);
        }

        [NotNull]
        public static IResolver<TValue> Optimize<TValue>([NotNull] this IResolver<TValue> resolver,
            [NotNull] System.Collections.Generic.IEqualityComparer<TValue> valueEqualityComparer)
        {
            Always.RequiresNotNull(resolver, "resolver");
            Always.RequiresNotNull(valueEqualityComparer, "valueEqualityComparer");

            return (new OptimizingResolver<TValue>(resolver, valueEqualityComparer));
        }

        [CanBeNull]
        public static ValueResult<TValue> ResolveOnce<TValue>([NotNull] this IResolver<TValue> resolver,
            [NotNull] TValue value)
        {
            Always.RequiresNotNull(resolver, "resolver");
            Always.RequiresNotNull(value, "value");

            // -1 makes WaitOne wait without limit, so this overload returns only once the resolver
            // calls back.
            return (ResolveOnce(resolver, value, -1));
        }

        // ------------------------------------------------------------------
        /// <summary>
        /// Resolves the value, blocking the current thread until the resolve operation completes.
        /// </summary>
        // ------------------------------------------------------------------
        [CanBeNull]
        public static ValueResult<TValue> ResolveOnce<TValue>([NotNull] this IResolver<TValue> resolver,
            [NotNull] TValue value, int millisecondsTimeout)
        {
            Always.RequiresNotNull(resolver, nameof(resolver));
            Always.RequiresNotNull(value, nameof(value));
            Always.Requires<System.ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            var resolvedEvent = new System.Threading.ManualResetEvent(false);

            // Stays null if BeginResolving throws, so the finally block ends only a resolve that
            // actually started.
            object resolveHandle = null;
            try
            {
                ValueResult<TValue> resolveResult = default;

                resolveHandle = resolver.BeginResolving(value, result =>
                {
                    // The result is stored before the event is set, so once WaitOne returns true
                    // the caller reads the stored value.
                    resolveResult = result;
                    resolvedEvent.Set();
                }
                    );
                // WaitOne returns false when the timeout elapses first, and the method then
                // returns null instead of a result.
                return !resolvedEvent.WaitOne(millisecondsTimeout) ? null : resolveResult;
            }
            finally
            {
                if (resolveHandle != null)
                {
                    // Runs on success, on timeout and on exceptions, so every handle returned by
                    // BeginResolving is ended.
                    resolver.EndResolving(resolveHandle);
                }
            }
        }
    }
}
