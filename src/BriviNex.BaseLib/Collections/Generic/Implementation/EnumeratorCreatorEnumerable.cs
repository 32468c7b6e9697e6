using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Generic.Implementation
{
/// <summary>
/// Represents an enumerable that assumes its enumerator is provided via delegate.
/// </summary>
/// <typeparam name="T">Type of the elements returned by the enumerator this enumerable holds.</typeparam>
internal class EnumeratorCreatorEnumerable<T> : IEnumerable<T>
{
#region Private Fields

    /// <summary>
    /// The delegate runs on every GetEnumerator call, so repeated enumeration restarts only if the
    /// delegate builds a fresh enumerator each time.
    /// </summary>
    [NotNull]
    private readonly Func<IEnumerator<T>> _enumeratorCreator;

#endregion
#region Construction

    /// <summary>
    /// Initializes a new <see cref='EnumeratorCreatorEnumerable{T}' /> instance.
    /// </summary>
    /// <param name="enumeratorCreator">The enumerator creator delegate.</param>
    public EnumeratorCreatorEnumerable([NotNull] Func<IEnumerator<T>> enumeratorCreator)
    {
        _enumeratorCreator = enumeratorCreator;
    }

#endregion

    /// <seealso cref="M:System.Collections.IEnumerable.GetEnumerator" />
    IEnumerator IEnumerable.GetEnumerator()
    {
        // Forwards to the generic version so both interfaces share one creator call.
        return GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through items in the enumerator that is provided in constructor.
    /// </summary>
    /// <returns>An enumerator that iterates through the items.</returns>
    /// <seealso cref="IEnumerable{T}.GetEnumerator" />
    /// <seealso cref="M:System.Collections.IEnumerable.GetEnumerator" />
    public IEnumerator<T> GetEnumerator()
    {
        // Whatever the delegate returns is passed on as is; a shared enumerator would be consumed
        // by the first caller.
        return _enumeratorCreator();
    }
}
}
