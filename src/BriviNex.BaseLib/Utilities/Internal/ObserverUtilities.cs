using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reactive;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// Observer utilities.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class ObserverUtilities
    {
        /// <summary>
        /// If-Then-Else control flow with observers.
        /// </summary>
        /// <typeparam name="TValue">
        /// Type of values that are observed.
        /// </typeparam>
        /// <param name="predicate">
        /// Predicate to decide between used observers. Argument <b>value</b> contains the current value.
        /// </param>
        /// <param name="createThenObserverFunction">
        /// Function that is used to create an observer for values if the predicate returns <c>true</c>.
        /// </param>
        /// <param name="createElseObserverFunction">
        /// Function that is used to create an observer for values if the predicate returns <c>false</c>.
        /// </param>
        [NotNull]
        public static IObserver<TValue> IfThenElse<TValue>([NotNull] Func<TValue, bool> predicate, [NotNull] Func<IObserver<TValue>> createThenObserverFunction, [NotNull] Func<IObserver<TValue>> createElseObserverFunction)
        {
            Always.RequiresNotNull(predicate, nameof(predicate));
            Always.RequiresNotNull(createThenObserverFunction, nameof(createThenObserverFunction));
            Always.RequiresNotNull(createElseObserverFunction, nameof(createElseObserverFunction));
            // The splitting observer maps each value through the predicate to a bool key, and the
            // key selector creates the then or else observer from that key. The create functions
            // are called lazily, only when a key is first needed, not when this method runs.
            return new DynamicSplittingObserver<TValue, bool>(predicate,
                b => b ? createThenObserverFunction() : createElseObserverFunction());
        }
    }
}
