using System.Runtime.InteropServices;

using BriviNex.BaseLib.Reactive;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="IObserver{T}"/>.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class IObserverExtension
{
    /// <summary>
    /// Returns an observer that filters the elements passed to a wrapped observer based on a predicate.
    /// </summary>
    [Pure, NotNull]
    public static IObserver<T> Filtered<T>([NotNull] this IObserver<T> observer, [NotNull] Func<T, bool> predicate)
    {
        Always.RequiresNotNull(observer);
        Always.RequiresNotNull(predicate);
        // No subscription happens; the wrapper forwards only to the given observer.
        return new FilteringObserver<T>(observer, predicate);
    }

    /// <summary>
    /// Returns a transforming observer, which wraps a specified observer and transforms individual elements
    /// to using a specified transformation function.
    /// </summary>
    [Pure, NotNull]
    public static IObserver<TIn> Transformed<TIn, TOut>([NotNull] this IObserver<TOut> observer, [NotNull] Func<TIn, TOut> transformation)
    {
        Always.RequiresNotNull(observer);
        Always.RequiresNotNull(transformation);
        // Note the direction: the result accepts TIn and feeds TOut to the wrapped observer.
        return new TransformingObserver<TIn, TOut>(observer, transformation);
    }
}
