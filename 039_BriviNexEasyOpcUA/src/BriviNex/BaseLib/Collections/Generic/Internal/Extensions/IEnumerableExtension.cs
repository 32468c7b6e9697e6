using System.Collections;

namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Provides extension methods for <see cref="IEnumerable{T}"/> instances.
/// </summary>
/// 
/// <seealso cref="IEnumerableExtension"/>
////////////////////////////////////////////////////////////////////////////////
public static class IEnumerableExtension
{
    #region Public extension methods

    //-!!!VB.NET only:!-If-Declare-------------------------------------------------
    //---------------------------------------------------------------------------
    /// <summary>
    /// Invokes the provided <paramref name="action"/> on each item of the
    /// provided <paramref name="enumerable"/>.
    /// </summary>
    /// 
    /// <typeparam name="T">
    /// The item type.
    /// </typeparam>
    /// 
    /// <param name="enumerable">
    /// The <see cref="IEnumerable{T}"/> to enumerate.
    /// </param>
    /// <param name="action">
    /// An <see cref="Action{T}"/> delegate to be invoked for each item.
    /// </param>
    //---------------------------------------------------------------------------
    public static void ForAll<T>(this IEnumerable<T> enumerable, Action<T> action)
    {
        // No argument checking used by design (hot method)

        // Loop
        foreach (T item in enumerable)
        {
            // Invoke delegate method
            action(item);
        }
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// Returns an <see cref="IReadOnlyList{T}"/> containing the provided values.
    /// </summary>
    /// 
    /// <typeparam name="T">
    /// The item type.
    /// </typeparam>
    /// 
    /// <param name="enumerable">
    /// The <see cref="IEnumerable{T}"/> to enumerate.
    /// </param>
    /// 
    /// <returns>
    /// An <see cref="IReadOnlyList{T}"/> containing the provided values.
    /// </returns>
    /// 
    /// <remarks>
    /// Differs from LINQ <see cref="Enumerable.ToList{TSource}(IEnumerable{TSource})"/> in that it returns an immutable list, which is more readily
    /// utilized in multi-language scenarios.
    /// </remarks>
    //---------------------------------------------------------------------------
    public static IReadOnlyList<T> AsIReadOnlyList<T>(this IEnumerable<T> enumerable)
    {
        // ToList takes a copy first, so later changes to the source do not show through the
        // returned wrapper.
        return enumerable.ToList().AsReadOnly();
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// Returns an array containing the provided values.
    /// </summary>
    /// 
    /// <typeparam name="T">
    /// The item type.
    /// </typeparam>
    /// 
    /// <param name="enumerable">
    /// The <see cref="IEnumerable{T}"/> to enumerate.
    /// </param>
    /// 
    /// <returns>
    /// An array containing the provided values.
    /// </returns>
    /// 
    /// <remarks>
    /// Obsolete, use <see cref="Enumerable.ToArray{TSource}(IEnumerable{TSource})"/>; kept for backward compatibility.
    /// </remarks>
    //---------------------------------------------------------------------------
    //-!!!VB.NET only:!-Start-Comment-----------------------------------------------
    [Obsolete("Use .ToArray() method instead; kept for backward compatibility.")]
    //-!!!VB.NET only:!-End-Comment-------------------------------------------------
    public static T[] AsArray<T>(this IEnumerable<T> enumerable)
    {
        return Enumerable.ToArray(enumerable);
    }

    //---------------------------------------------------------------------------
    /// <summary>
    /// Returns an instance of type <see cref="UnboundBoundedObservable{T}"/> that contains the items from the
    /// specified observable sequence on an unbound bounded basis.
    /// </summary>
    /// 
    /// <typeparam name="T">
    /// The element type.
    /// </typeparam>
    /// 
    /// <param name="enumerable">
    /// The enumerable used as a data source.
    /// </param>
    /// 
    /// <returns>
    /// An instance of type <see cref="UnboundBoundedObservable{T}"/> that contains the items from the
    /// specified observable sequence on an unbound bounded basis.
    /// </returns>
    /// 
    /// <remarks>
    /// The resulting instance has its <see cref="UnboundBoundedObservable{T}.Complete"/> method already
    /// called, meaning it contains all the data, and <see cref="UnboundBoundedObservable{T}.WaitForNext()"/> will
    /// return <see cref="UnboundBoundedObservableStatus.Completed"/> once all data from the original enumerable has been observed.
    /// </remarks>
    //---------------------------------------------------------------------------
    //-!!!VB.NET only:!-Start-Comment-----------------------------------------------
    [Obsolete("This method is deprecated; use .Stage() instead.")]
    //-!!!VB.NET only:!-End-Comment-------------------------------------------------
    public static UnboundBoundedObservable<T> ToUnboundBoundedObservable<T>(this IEnumerable<T> enumerable)
    {
        // All items are added before Complete is called, so a consumer never sees a completed
        // observable missing data.
        UnboundBoundedObservable<T> result = new UnboundBoundedObservable<T>();
        foreach (var item in enumerable)
        {
            result.Add(item);
        }
        result.Complete();
        return result;
    }

    #endregion
}
