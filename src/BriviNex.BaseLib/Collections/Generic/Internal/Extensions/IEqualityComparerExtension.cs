using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
/// <summary>
/// Extension methods for IEqualityComparer.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class IEqualityComparerExtension
{
    #region Extension methods

/// <summary>
/// Returns a <see cref="System.Collections.Generic.IEqualityComparer{T}" /> that can be used to compare
/// objects of a more generic type, given a specific <see cref="System.Collections.Generic.IEqualityComparer{T}" />.
/// </summary>
/// <typeparam name="TSource"></typeparam>
/// <typeparam name="TResult"></typeparam>
/// <param name="equalityComparer"></param>
/// <returns></returns>
[NotNull]
public static System.Collections.Generic.IEqualityComparer<TResult> Cast<TSource, TResult>([NotNull] this System.Collections.Generic.IEqualityComparer<TSource> equalityComparer)
    where TSource : TResult
{
    Always.RequiresNotNull(equalityComparer);

    // The double cast through object is needed because C# does not allow a direct cast from
    // TResult to TSource; a TResult that is not a TSource throws InvalidCastException at compare
    // or hash time.
    return new FunctionDefinedEqualityComparer<TResult>(
        (x, y) => equalityComparer.Equals((TSource) (object) x, (TSource) (object) y),
        obj => equalityComparer.GetHashCode((TSource) (object) obj));
}
    #endregion     
}
}
