#region Using directives

using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Collections.Generic.Internal
{

/// <summary>
/// Compares key and values for equality in <see cref="KeyValuePair{TKey , TValue}"/> objects.
/// </summary>
/// <typeparam name="TKey">
/// Type of the key.
/// </typeparam>
/// <typeparam name="TValue">
/// Type of the value.
/// </typeparam>
/// <seealso cref="ValueEqualityComparer{T}"/>
[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
[PublicAPI]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class KeyValuePairEqualityComparer<TKey, TValue> : IEqualityComparer<KeyValuePair<TKey, TValue>>
{
    #region Construction

    /// <summary>
    /// A default instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static KeyValuePairEqualityComparer<TKey, TValue> Default { get; } =
        new KeyValuePairEqualityComparer<TKey, TValue>();

    private KeyValuePairEqualityComparer()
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
    public bool Equals(KeyValuePair<TKey, TValue> x, KeyValuePair<TKey, TValue> y)
    {
        // Tests key equality
        if (!object.Equals(x.Key, y.Key))
        {
            return false;
        }

        // Tests value equality
        if (!object.Equals(x.Value, y.Value))
        {
            return false;
        }

        // They are the same.
        return true;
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
    public int GetHashCode(KeyValuePair<TKey, TValue> obj)
    {
        // Null keys and values hash as zero, matching object.Equals, which treats two nulls as
        // equal.
        int keyHash = obj.Key?.GetHashCode() ?? 0;
        int valueHash = obj.Value?.GetHashCode() ?? 0;
        // XOR gives pairs with swapped key and value equal hashes; for example key hash 3 and
        // value hash 5 give 6 either way. The equal-hash rule still holds, only collisions rise.
        return (keyHash ^ valueHash);
    }

    #endregion
}

}
