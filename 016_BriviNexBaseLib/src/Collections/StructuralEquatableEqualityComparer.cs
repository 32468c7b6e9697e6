using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections
{

/// <summary>
/// Supplies an instance of a class that extends equality comparison of types implementing the <see cref="IStructuralEquatable" /> interface using the
/// provided equality comparer on the referenced data structure.
/// </summary>
/// <typeparam name="T">The type of objects to compare. The type must implement the <see cref="IStructuralEquatable" /> interface.</typeparam>
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public class StructuralEquatableEqualityComparer<T> : IEqualityComparer<T> where T : IStructuralEquatable
{
/// <summary>
/// Initializes a new instance of the <see cref="StructuralEquatableEqualityComparer{T}" /> class.
/// </summary>
/// <param name="structureEquatableComparer">Structural equatable comparer</param>
public StructuralEquatableEqualityComparer([NotNull] IEqualityComparer structureEquatableComparer)
{
    // The comparer is passed to every item in Equals and GetHashCode, so it must be present.
    Always.RequiresNotNull(structureEquatableComparer, nameof(structureEquatableComparer));

    _structureEquatableComparer = structureEquatableComparer;
}

/// <summary>
/// Determines whether the specified objects are equal.
/// </summary>
/// <param name="x">The first object to compare.</param>
/// <param name="y">The second object to compare.</param>
/// <returns>
///   <c>true</c> if the specified objects are equal; otherwise, <c>false</c>.
/// </returns>
public bool Equals(T? x, T? y)
{
    // Mirroring: GenericEqualityComparer
    if (ReferenceEquals(x, y))
        return true;
    // For a value-type T these checks never succeed. Only reference types can take the null
    // shortcuts.
    if (x == null || y == null)
        return false;
    // The item compares itself using the stored comparer; for arrays and tuples this happens
    // element by element.
    return x.Equals(y, _structureEquatableComparer);
}

/// <summary>
/// Returns a hash code for the specified object.
/// </summary>
/// <param name="obj">The <see cref="object" /> for which a hash code is to be returned.</param>
/// <returns>
/// A hash code for the specified object.
/// </returns>
/// <exception cref="BriviNex.BaseLib.Diagnostics.AssertionFailedException"></exception>
/// <exception cref="ArgumentException">The type of <paramref name="obj" /> is a reference type and <paramref name="obj" /> is null.</exception>
public int GetHashCode(T obj)
{
    Always.RequiresNotNull(obj, nameof(obj));
    // This uses the same comparer as Equals, so items the comparer treats as equal get equal hash
    // codes, provided the comparer's own hash agrees with its equality.
    return obj.GetHashCode(_structureEquatableComparer);
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

// ReSharper disable InconsistentNaming
[System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
private readonly IEqualityComparer _structureEquatableComparer;

}

} // namespace BriviNex.BaseLib.Collections
