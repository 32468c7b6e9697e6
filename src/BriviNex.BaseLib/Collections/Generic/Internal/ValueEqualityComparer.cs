#region Using directives

using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal
{

/// <summary>
/// Provides an comparer of value equality for the generic type <b>T</b>.
/// </summary>
/// <typeparam name="T">
/// Type of the objects to be compared.
/// </typeparam>
/// <seealso cref="ReferenceEqualityComparer{T}"/>
[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
[PublicAPI]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class ValueEqualityComparer<T> : IEqualityComparer<T>
{
    #region Construction

    /// <summary>
    /// A default instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ValueEqualityComparer<T> Default { get; } = new ValueEqualityComparer<T>();

    private ValueEqualityComparer()
    {
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Determines whether the specified objects are equal.
    /// </summary>
    /// <returns>True if the specified objects are equal, false otherwise.</returns>
    /// <remarks>
    /// Overloaded.
    /// </remarks>
    public bool Equals(T? x, T? y)
    {
        // Equals accepts nulls and defers entirely to ObjectUtilities.ValueEquals.
        return ObjectUtilities.ValueEquals(x, y);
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
        // Null is rejected only for hashing.
        Always.RequiresNotNull(obj, nameof(obj));

        // ValueHashCode must agree with ValueEquals for this comparer to work in hashed
        // collections.
        return obj.ValueHashCode();
    }

    #endregion
}

}
