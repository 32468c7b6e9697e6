#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib.Diagnostics;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal
{

/// <summary>
/// A comparer for values of the specified <b>T</b> type,
/// which invokes an <see cref="IStructuralEquatable" /> family of interfaces on objects to determine equality.
/// </summary>
/// <typeparam name="T">
/// Type of the objects to be compared.
/// </typeparam>
[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes")]
public class StructuralEquatableEqualityComparer<T> : IEqualityComparer<T> where T : IStructuralEquatable
{
    #region Construction

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="structureEquatableComparer">
    /// An equality comparer to be used when child objects are being compared.
    /// </param>
    public StructuralEquatableEqualityComparer([NotNull] IEqualityComparer structureEquatableComparer)
    {
        // The child comparer is required because every non-trivial comparison and every hash is
        // delegated through it.
        Always.RequiresNotNull(structureEquatableComparer, nameof(structureEquatableComparer));

        _structureEquatableComparer = structureEquatableComparer;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <returns>
    /// True if the specified objects are equal, false otherwise.
    /// </returns>
    /// <remarks>
    /// Overloaded.
    /// </remarks>
    public bool Equals(T x, T y)
    {
        // Tests referential equality.
        if ((object)x == (object)y)
        {
            return true;
        }

        // Tests common nullness.
        if (x is null || y is null)
        {
            return false;
        }

        // This can pass non-nulls to the method.
        return x.Equals(y, _structureEquatableComparer);
    }

    /// <summary>
    /// Returns a hash code of the specified object.
    /// </summary>
    /// <returns>
    /// Hash code of <paramref name="obj" />.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="obj" /> is null.
    /// </exception>
    /// <remarks>
    /// Overloaded.
    /// </remarks>
    public int GetHashCode(T obj)
    {
        // Null cannot be hashed structurally, so it is rejected.
        Always.RequiresNotNull(obj, nameof(obj));

        // The same child comparer as in Equals is used, so structurally equal objects get equal
        // hashes.
        return obj.GetHashCode(_structureEquatableComparer);
    }

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IEqualityComparer _structureEquatableComparer;

    #endregion

    #region Class invariant

    [ObjectInvariantMethod]
    [UsedImplicitly]
    [SuppressMessage("Performance", "CA1822:Mark members as static", Justification = "Code contracts")]
    private void ObjectInvariant()
    {
        // The field is readonly and set after validation in the constructor.
        System.Diagnostics.Debug.Assert(!(_structureEquatableComparer is null));
    }

    #endregion
}

}
