using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Internal
{
    /// <summary>
    /// <see cref="IObserver{T}"/> that passes each value on to the observers that a function picks for that value, out
    /// of a given set; errors and completion go to every observer of the set.
    /// </summary>
    /// <typeparam name="T">The type of the values observed.</typeparam>
    internal class DynamicDistributingObserver<T> : IObserver<T>
    {
        /// <summary>
        /// Creates the observer from the set of observers and the function that picks the receivers of a value.
        /// </summary>
        public DynamicDistributingObserver(
            [NotNull] [ItemNotNull] ISet<IObserver<T>> observerSet,
            [NotNull] Func<T, IEnumerable<IObserver<T>>> getObserversFunction)
        {
            Always.RequiresNotNull(observerSet, nameof(observerSet));
            Always.RequiresNotNull(getObserversFunction, nameof(getObserversFunction));

            ObserverSet = observerSet;
            _getObserversFunction = getObserversFunction;
        }

        /// <summary>
        /// The observers that values can be passed on to.
        /// </summary>
        [NotNull, ItemNotNull]
        protected ISet<IObserver<T>> ObserverSet { get; }

        public virtual void OnCompleted()
        {
            foreach (var observer in ObserverSet)
                observer.OnCompleted();
        }

        public virtual void OnError(Exception error)
        {
            foreach (var observer in ObserverSet)
                observer.OnError(error);
        }

        public virtual void OnNext(T value)
        {
            // Observers that the function names but that are not in the set are not served.
            foreach (var observer in _getObserversFunction(value))
                if (observer != null && ObserverSet.Contains(observer))
                    observer.OnNext(value);
        }

        [NotNull]
        private readonly Func<T, IEnumerable<IObserver<T>>> _getObserversFunction;
    }
}
