using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
/// <summary>
/// Provides extension methods for <see cref='T:System.Collections.Generic.List`1' />.
/// </summary>
[ComVisible(false)]
public static class ListExtension
{
    /// <summary>
    /// Reduces the size of a <see cref='T:System.Collections.Generic.List`1' /> so that its item count does not not exceed <paramref name="newCount"/>.
    /// </summary>
    /// <typeparam name="T">The type of <paramref name="list"/> elements.</typeparam>
    /// <param name="list">The list to be shrunk.</param>
    /// <param name="newCount">New count the <paramref name="list"/> should be shrunk to.</param>
    public static void ShrinkTo<T>([NotNull] [ItemCanBeNull] this List<T> list, int newCount)
    {
        Always.RequiresNotNull(list, nameof(list));
        // Zero is allowed and empties the list.
        Always.Requires<ArgumentOutOfRangeException>(newCount >= 0, nameof(newCount));

        int count = list.Count;
        // A list already at or below newCount is left as it is, so the call never grows the list.
        if (count > newCount)
        {
            // Removes the tail starting at newCount; for example, Count 10 with newCount 4 removes
            // 6 items at indexes 4 through 9.
            list.RemoveRange(newCount, count-newCount);
        }
    }

}
}
