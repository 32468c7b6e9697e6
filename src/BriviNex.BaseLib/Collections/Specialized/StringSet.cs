using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Collections.Specialized.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Specialized
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Represents a set of string values.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[CLSCompliant(true)]
[Serializable]
[ComVisible(true)]
[Guid("8BA82831-8890-40C5-8982-859B788B4EC3")]
[Designable]
[DisplayName("String Set")]
[Description("Represents a set of string values.")]
[Editor("BriviNex.BaseLib.Forms.Design.StringSetEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
    "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_StringSet))]
[TypeConverter(typeof(StringSetConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class StringSet : HashSet<string>, _StringSet
{
    //==================================================================================================================
    // Constructor methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public StringSet()
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="collection">
    /// The input collection.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public StringSet([NotNull] IEnumerable<string> collection)
        : base(Always.PassThroughNonNull(collection, nameof(collection)))
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Serialization constructor.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> instance of the serialized object.
    /// </param>
    /// <param name="context">
    /// The <see cref="StreamingContext"/> instance of the serialized object.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    private StringSet([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
    }

    //==================================================================================================================
    // Methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a <see cref="string"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="string"/> that represents this instance.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [MustUseReturnValue]
    public override string ToString()
    {
        // Only the count is shown, so a display never enumerates or exposes the contents.
        return $"Count = {Count}";
    }

    #region ComTypes._StringSet Members (explicitly implemented interface)

    /// <summary>
    /// Hidden from the debugger so the count does not appear twice next to ToString.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _StringSet.DisplayString => ToString();

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Adds the specified element to a set.
    /// </summary>
    /// <param name="item">
    /// The element to add to the set. The value can be null.
    /// </param>
    /// <returns>
    /// True if the element is added to the <see cref="StringSet"/> object; false if the element is already
    /// present.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringSet.Add(string item)
    {
        // COM callers may pass null; it is stored as the empty string, so adding null and then ""
        // yields one element, not two.
        return Add(item ?? "");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether a set contains the specified element.
    /// </summary>
    /// <param name="item">
    /// The element to locate in the <see cref="StringSet"/> object. The value can be null.
    /// </param>
    /// <returns>
    /// True if the hash set contains the specified element; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringSet.Contains(string item)
    {
        // Null is mapped to "" the same way Add does it, so Contains(null) is true after
        // Add(null).
        return Contains(item ?? "");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Removes the specified element from a set.
    /// </summary>
    /// <param name="item">
    /// The element to remove. The value can be null.
    /// </param>
    /// <returns>
    /// True if the element is successfully found and removed; otherwise, false. This method returns false if
    /// item is not found in the <see cref="StringSet"/> object.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringSet.Remove(string item)
    {
        // Removing null removes the "" element, matching Add and Contains.
        return Remove(item ?? "");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="IEnumerator"/> object that can be used to iterate through the collection.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    IEnumerator _StringSet.GetEnumerator()
    {
        // COM sees only the non-generic IEnumerator.
        return GetEnumerator();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Modifies the current set so that it contains all elements that are present in the current set, in the specified
    /// collection, or in both.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    void _StringSet.UnionWith(object other)
    {
        // The argument arrives untyped from COM; null is rejected first, and a value that is not
        // an IEnumerable<string> fails the cast with InvalidCastException.
        Always.RequiresNotNull(other, nameof(other));

        // Duplicates in the argument are added once.
        UnionWith((IEnumerable<string>) other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Modifies the current set so that it contains only elements that are also in a specified collection.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    void _StringSet.IntersectWith(object other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Elements not present in the argument are dropped; an empty argument empties the set.
        IntersectWith((IEnumerable<string>) other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Removes all elements in the specified collection from the current set.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    void _StringSet.ExceptWith(object other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // An empty argument leaves the set unchanged.
        ExceptWith((IEnumerable<string>) other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Modifies the current set so that it contains only elements that are present either in the current set or in the
    /// specified collection, but not both.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    void _StringSet.SymmetricExceptWith(object other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Duplicates within the argument count once, so listing a string twice does not toggle it
        // back out.
        SymmetricExceptWith((IEnumerable<string>) other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether a set is a subset of a specified collection.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    /// <returns>
    /// True if the current set is a subset of a specified collection; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringSet.IsSubsetOf(object other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Every set is a subset of itself, and an empty set is a subset of any collection.
        return IsSubsetOf((IEnumerable<string>) other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether a set is a superset of a specified collection.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    /// <returns>
    /// True if the current set is a superset of a specified collection; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringSet.IsSupersetOf(object other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Every set is a superset of an empty collection.
        return IsSupersetOf((IEnumerable<string>) other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether a set is a proper superset of a specified collection.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    /// <returns>
    /// True if the current set is a superset of a specified collection; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringSet.IsProperSupersetOf(object other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Strict: a set equal to the argument is not a proper superset of it.
        return IsProperSupersetOf((IEnumerable<string>) other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether a set is a proper (strict) subset of a specified collection.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    /// <returns>
    /// True if the current set is a subset of a specified collection; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringSet.IsProperSubsetOf(object other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Strict: a set equal to the argument is not a proper subset of it.
        return IsProperSubsetOf((IEnumerable<string>) other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the current set overlaps with the specified collection.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    /// <returns>
    /// True if the current set and other share at least one common element; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringSet.Overlaps(object other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // An empty argument never overlaps.
        return Overlaps((IEnumerable<string>) other);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the current set and the specified collection contain the same elements.
    /// </summary>
    /// <param name="other">
    /// The other argument.
    /// </param>
    /// <returns>
    /// True if the current set is equal to other; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringSet.SetEquals(object other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // Order and duplicates in the argument are ignored: {"a"} equals ["a","a"].
        return SetEquals((IEnumerable<string>) other);
    }

    /// <inheritdoc cref="object.GetType()"/>
    Type _StringSet.GetType() => GetType();

    /// <inheritdoc cref="HashSet{T}.TrimExcess()"/>
    void _StringSet.TrimExcess() => TrimExcess();

    #endregion
}
}
