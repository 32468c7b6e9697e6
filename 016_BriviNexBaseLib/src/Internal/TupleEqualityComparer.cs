using System;
using System.Collections.Generic;
using BriviNexBaseLibAnnotations = BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Compares tuples for equality using an object equality comparer on each tuple item.
/// </summary>
/// <typeparam name="T1">The type of the first item in the tuple.</typeparam>
/// <typeparam name="T2">The type of the second item in the tuple.</typeparam>
[System.Runtime.InteropServices.ComVisible(false)]
public class TupleEqualityComparer<T1, T2> : IEqualityComparer<Tuple<T1, T2>>
{
/// <summary>
/// Determines whether the specified tuples are equal.
/// </summary>
/// <param name="x">The first tuple to compare.</param>
/// <param name="y">The second tuple to compare.</param>
/// <returns><c>true</c> if the specified tuples are equal; otherwise, <c>false</c>.</returns>
// Implements IEqualityComparer<T>.Equals
[MLA.Ignore]
public bool Equals(Tuple<T1, T2> x, Tuple<T1, T2> y)
{
    // The same reference counts as equal, and this includes two nulls.
    if (ReferenceEquals(x, y))
        return true;
    if (x == null || y == null)
        return false;
    // The items go through object.Equals, so a null item matches another null item, and value-type
    // items are boxed before they are compared.
    return Equals(x.Item1, y.Item1) && Equals(x.Item2, y.Item2);
}

/// <summary>
/// Returns a hash code for the specified tuple.
/// </summary>
/// <param name="obj">The <see cref="T:System.Object" /> for which a hash code is to be returned.</param>
/// <returns>A hash code for the specified object.</returns>
/// <exception cref="T:System.ArgumentNullException">The type of <paramref name="obj" /> is a reference type and <paramref name="obj" /> is null.</exception>
// Implements IEqualityComparer<T>.GetHashCode
[MLA.Ignore]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062", Justification = "Always.RequiresNotNull method ensures this.")]
public int GetHashCode(Tuple<T1, T2> obj)
{
    // Unlike Equals, which accepts null, this method rejects a null tuple.
    Always.RequiresNotNull(obj, nameof(obj));
    // XOR makes the hash independent of item order: (a, b) and (b, a) collide. This is allowed,
    // because equal tuples still get equal hashes.
    return ObjectUtilities.GetHashCode(obj.Item1) ^ ObjectUtilities.GetHashCode(obj.Item2);
}

}

} // namespace BriviNex.BaseLib.Internal
