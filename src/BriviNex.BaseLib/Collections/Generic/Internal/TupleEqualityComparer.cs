#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal
{

/// <summary>
/// Provides a means of comparing two <see cref="Tuple{T1,T2}" /> objects for equality.
/// </summary>
/// <typeparam name="T1">Type of the first item in the tuple.</typeparam>
/// <typeparam name="T2">Type of the second item in the tuple.</typeparam>
[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
[ComVisible(false)]
public class TupleEqualityComparer<T1, T2> : IEqualityComparer<Tuple<T1, T2>>
{
    #region Public methods

    /// <summary>
    /// Determines whether the specified tuple objects are equal.
    /// </summary>
    /// <param name="x">The first tuple object to compare.</param>
    /// <param name="y">The second tuple object to compare.</param>
    /// <returns>
    /// True if the specified objects are equal, false otherwise.
    /// </returns>
    public bool Equals(Tuple<T1, T2>? x, Tuple<T1, T2>? y)
    {
        // Tests referential equality.
        if (x == y)
        {
            return true;
        }

        // Tests common nullness.
        if (x is null || y is null)
        {
            return false;
        }

        // Tests items
        return
            Equals(x.Item1, y.Item1) &&
            Equals(x.Item2, y.Item2);
    }

    /// <summary>
    /// Returns a hash code for the specified <see cref="Tuple{T1,T2}" /> object.
    /// </summary>
    /// <param name="obj">A tuple.</param>
    /// <returns>A hash code for <paramref name="obj" />.</returns>
    public int GetHashCode(Tuple<T1, T2> obj)
    {
        // Null tuples are rejected for hashing, though Equals accepts them.
        Always.RequiresNotNull(obj, nameof(obj));

        // XOR gives a tuple and its swapped twin the same hash; for example item hashes 3 and 5
        // give 6 either way. This stays consistent with Equals, it only adds collisions.
        return ObjectUtilities.GetHashCode(obj.Item1) ^ ObjectUtilities.GetHashCode(obj.Item2);
    }

    #endregion
}

}
