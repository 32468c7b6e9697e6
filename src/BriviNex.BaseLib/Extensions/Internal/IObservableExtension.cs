/*
 * Adapts an observable so that subscribers receive selector-transformed values. SimpleSelect
 * checks its arguments and wraps the source in SelectObservable, whose Subscribe wraps each
 * observer with Transformed and subscribes that wrapper to the source.
 */
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="IObservable{T}"/>.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class IObservableExtension
{
    /// <summary>
    /// Projects each element of an observable sequence into a new form via a transformation function.
    /// </summary>
    [Pure, NotNull]
    public static IObservable<TResult> SimpleSelect<TSource, TResult>([NotNull] this IObservable<TSource> observable, [NotNull] Func<TSource, TResult> selector)
    {
        Always.RequiresNotNull(observable);
        Always.RequiresNotNull(selector);
        // Nothing is subscribed yet; the source is subscribed only when Subscribe is called on the
        // returned object.
        return new SelectObservable<TSource, TResult>(observable, selector);
    }

    
    private class SelectObservable<TSource, TResult>
        : IObservable<TResult>
    {
        [NotNull]
        private readonly IObservable<TSource> _observable;
        [NotNull]
        private readonly Func<TSource, TResult> _selector;

        public SelectObservable([NotNull] IObservable<TSource> observable, [NotNull] Func<TSource, TResult> selector)
        {
            _observable = observable;
            _selector = selector;
        }

        public IDisposable Subscribe(IObserver<TResult> observer)
        {
            // The source's own subscription handle is returned, so disposing it ends that
            // subscription. A null observer is rejected by Transformed's argument check.
            return _observable.Subscribe(observer.Transformed(_selector));
        }
    }
}
