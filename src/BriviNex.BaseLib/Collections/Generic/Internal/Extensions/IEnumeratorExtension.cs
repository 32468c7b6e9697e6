using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
/// <summary>
/// Extension methods for IEnumerator.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class IEnumeratorExtension
{
    #region Extension methods

/// <summary>
/// Returns a collection that can be used by the <see cref="System.Collections.IEnumerator" /> to enumerate the values of the specified enumerator.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="enumerator"></param>
/// <returns></returns>
[NotNull]
public static System.Collections.Generic.IEnumerable<T> ToEnumerable<T>([NotNull] this System.Collections.Generic.IEnumerator<T> enumerator)
{
    Always.RequiresNotNull(enumerator);

    // The non-generic conversion yields untyped items, so Cast<T> restores the element type; a
    // wrong item type fails only when that item is read.
    return BriviNex.BaseLib.Collections.Extensions.IEnumeratorExtension.ToEnumerable(enumerator).Cast<T>();
}

/// <summary>
/// Returns a collection that can be used by the <see cref="System.Collections.IEnumerator" /> to enumerate the values of the specified enumerator.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <param name="enumerator"></param>
/// <returns></returns>
[NotNull]
public static System.Collections.Generic.IEnumerable<T> ToSingleUseEnumerable<T>([NotNull] this System.Collections.Generic.IEnumerator<T> enumerator)
{
    Always.RequiresNotNull(enumerator);

    // Same conversion as ToEnumerable but over the single-use variant; Cast<T> is lazy, so the
    // enumerator is not advanced until the result is iterated.
    return BriviNex.BaseLib.Collections.Extensions.IEnumeratorExtension.ToSingleUseEnumerable(enumerator).Cast<T>();
}
    #endregion     
}
}
