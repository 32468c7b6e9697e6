using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Extensions
{
/// <summary>
/// Provides extension methods for <see cref='T:System.Collections.IList' />.
/// </summary>
[ComVisible(false)]
public static class IListExtension
{
#region Public Methods at IList

    /// <summary>
    /// Inserts the elements of a sequence into the collection at the specified index.
    /// </summary>
    /// <param name="list">The list.</param>
    /// <param name="index">The index.</param>
    /// <param name="values">The values to be inserted.</param>
    public static void InsertRange([ItemCanBeNull] [NotNull] this IList list, int index, [NotNull] IEnumerable values)
    {
        Always.RequiresNotNull(list, nameof(list));
        Always.RequiresNotNull(values, nameof(values));

        IEnumerator enumerator = values.GetEnumerator();
        using (enumerator as IDisposable)
        {
            while (enumerator.MoveNext())
            {
                // Each value goes after the previous one, so the inserted run keeps source order
                // starting at index.
                list.Insert(index, enumerator.Current);
                // The index can reach Count, which Insert accepts as an append.
                index++;
            }
        }
    }
#endregion
}
}
