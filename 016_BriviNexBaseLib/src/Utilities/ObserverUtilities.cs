/*
 * Builds an observer that splits values by a predicate: it hands the predicate and a selector to a
 * DynamicSplittingObserver keyed on bool. The selector calls the then-factory for true and the
 * else-factory for false.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Utilities
{

#region Class

/// <summary>
/// A collection of utility methods that work on <see cref="IObserver{T}"/> objects.
/// </summary>

[CLSCompliant(true)]
[ComVisible(false)]

public static class ObserverUtilities
{
    /// <summary>
    /// Null arguments are rejected first. The two factories are not called here; the selector
    /// lambda only captures them, so each call happens later, whenever the splitting observer
    /// invokes the selector.
    /// </summary>
    [NotNull]
    public static IObserver<TValue> IfThenElse<TValue>(
        [NotNull] Func<TValue, bool> predicate,
        [NotNull] Func<IObserver<TValue>> createThenObserverFunction,
        [NotNull] Func<IObserver<TValue>> createElseObserverFunction)
    {
        // Validate arguments
        Diagnostics.Always.RequiresNotNull(predicate, nameof(predicate));
        Diagnostics.Always.RequiresNotNull(createThenObserverFunction, nameof(createThenObserverFunction));
        Diagnostics.Always.RequiresNotNull(createElseObserverFunction, nameof(createElseObserverFunction));

        // Create the result
        var result = new Reactive.DynamicSplittingObserver<TValue, bool>(
            predicate,
            b => (b) ? createThenObserverFunction() : createElseObserverFunction());
        // Return the result
        return result;
    }
}

#endregion

}
