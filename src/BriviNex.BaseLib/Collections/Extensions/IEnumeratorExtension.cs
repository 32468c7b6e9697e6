using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Extensions
{
/// <summary>
/// Provides methods to extend functionality of <see cref='T:System.Collections.IEnumerator' />.
/// </summary>
[ComVisible(false)]
public static class IEnumeratorExtension
{
#region Public Methods at IEnumerator

    /// <summary>
    /// Creates a <see cref='T:System.Collections.IEnumerable' /> from a <see cref='T:System.Collections.IEnumerator' />.
    /// This can be useful if you need to use a function that only returns enumerator,
    /// but you need to pass an enumerable into a method.
    /// </summary>
    /// <remarks>
    /// <para>Analogy to method <see cref="O:System.Linq.IEnumerator.ToEnumerable"/>.</para>
    /// </remarks>
    /// <param name="enumerator">The enumerator.</param>
    /// <returns>Enumerable that holds the enumerator.</returns>
    [NotNull]
    public static IEnumerable ToEnumerable([NotNull] this IEnumerator enumerator)
    {
        // Only the part of the enumerator not yet read is included; items already passed by the
        // caller are lost.
        Always.RequiresNotNull(enumerator, nameof(enumerator));

        // NB: We "memoize" the enumerable, because experiments show that if we do not, the result of
        // this method cannot be used multiple times; maybe because the underlying enumerator identity
        // changes. This way, the caller can use the result multiple times.
        return Enumerable.Cast<object>(enumerator.ToSingleUseEnumerable()).MemoizeAll();
    }

    /// <summary>
    /// Creates a <see cref='T:System.Collections.IEnumerable' /> that can be enumerated only once from a <see cref='T:System.Collections.IEnumerator' />.
    /// This can be useful if you need to use a function that only returns enumerator,
    /// but you need to pass an enumerable into a method.
    /// </summary>
    /// <remarks>
    /// <para>The difference to <see cref="O:System.Linq.IEnumerator.ToEnumerable"/> is that
    /// this method does not memoize results; it always returns
    /// single-use enumerable that can be enumerated only once.</para>
    /// </remarks>
    /// <param name="enumerator">The enumerator.</param>
    /// <returns>Enumerable that holds the enumerator.</returns>
    [NotNull]
    public static IEnumerable ToSingleUseEnumerable([NotNull] this IEnumerator enumerator)
    {
        // Argument validation
        Always.RequiresNotNull(enumerator, nameof(enumerator));

        // The enumerator is not reset, so a second pass over the result yields nothing.
        return EnumerateRemaining(enumerator);
    }
#endregion

#region Private Methods

    /// <summary>
    /// Being an iterator, nothing is read from the enumerator until the result is enumerated.
    /// </summary>
    [NotNull]
    private static IEnumerable EnumerateRemaining([NotNull] IEnumerator enumerator)
    {
        // The enumerator is never disposed here; that stays with whoever created it.
        while (enumerator.MoveNext())
        {
            yield return enumerator.Current;
        }
    }
#endregion
}
}
