#region Using directives

using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal
{

/// <summary>
/// Provides an comparer of reference equality for values of the generic type <b>T</b>.
/// </summary>
/// <typeparam name="T">
/// Type of the objects to be compared (related to a reference type).
/// </typeparam>
/// <seealso cref="ValueEqualityComparer{T}"/>
[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
[PublicAPI]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class ReferenceEqualityComparer<T> : IEqualityComparer<T>
{
    #region Construction

    /// <summary>
    /// A default instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ReferenceEqualityComparer<T> Default { get; } =
        new ReferenceEqualityComparer<T>();

    private ReferenceEqualityComparer()
    {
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
    public bool Equals(T? x, T? y)
    {
        // Tests referential equality; null == null is always true.
        return ((object?)x == (object?)y);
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
        // Null has no identity hash here, although Equals accepts null.
        Always.RequiresNotNull(obj, nameof(obj));

        // RuntimeHelpers.GetHashCode ignores any GetHashCode override, so the hash matches the
        // identity comparison in Equals.
        return RuntimeHelpers.GetHashCode(obj);
    }

    #endregion
}

}
