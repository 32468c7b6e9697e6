#region Using directives

using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal
{
/// <summary>
/// Provides an equality comparer for <see cref="HashSet{T}" /> objects.
/// </summary>
/// <typeparam name="T">
/// Type of the items stored in the collection which is compared with this comparer.
/// </typeparam>
/// <seealso cref="ValueEqualityComparer{T}"/>
/// <seealso cref="ReferenceEqualityComparer{T}"/>
/// <seealso cref="ComparerExtension.Invert{T}(IComparer{T})" />
[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
[PublicAPI]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class HashSetEqualityComparer<T> : IEqualityComparer<HashSet<T>>
{
    #region Construction

    /// <summary>
    /// A default instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static HashSetEqualityComparer<T> Default { get; } = new HashSetEqualityComparer<T>();

    private HashSetEqualityComparer()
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
    public new bool Equals([ItemNotNull] HashSet<T>? x, [ItemNotNull] HashSet<T>? y)
    {
        // Null sets are allowed, but a non-null set that contains a null item is rejected before
        // any comparison.
        Always.RequiresNullOrAllNotNull(x, nameof(x));
        Always.RequiresNullOrAllNotNull(y, nameof(y));

        // Tests referential equality.
        if (x == y)
        {
            return true;
        }

        // Tests common nullness.
        if (x is null || y is null)
        {
            // Exactly one is null here, since both-null was handled above.
            return false;
        }

        // Tests set equality
        return x.SetEquals(y);
    }

    /// <summary>
    /// Returns a hash code of the specified object.
    /// </summary>
    /// <returns>
    /// Hash code of <paramref name="obj" />.
    /// </returns>
    /// <remarks>
    /// Overloaded.
    /// </remarks>
    public int GetHashCode([ItemNotNull] HashSet<T> obj)
    {
        // The false argument is passed to HashCodeOfElements; it has to give the same hash for any
        // two sets that SetEquals reports equal, whatever their order.
        return Always.PassThroughAllNonNull(obj, nameof(obj)).HashCodeOfElements(false);
    }

    #endregion
}

}
