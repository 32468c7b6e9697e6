using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Specialized
{
/// <summary>
/// An observable collection of strings.
/// </summary>
[CLSCompliant(true)]
[Serializable]
[ComVisible(true)]
[Guid("36DFC326-B2D4-4292-A23D-543C73F81555")]
[Designable]
[DisplayName("String Observable Collection")]
[Description("An observable collection of strings.")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_StringObservableCollection))]
[TypeConverter(typeof(CollectionConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class StringObservableCollection :
    ObservableCollection<string>, ICloneable, _StringObservableCollection
{
    //==================================================================================================================
    // Constructor methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public StringObservableCollection()
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="items">
    /// The input enumerable.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public StringObservableCollection([NotNull] IEnumerable<string> items)
        : base(Always.PassThroughNonNull(items, nameof(items)))
    {
    }

    //==================================================================================================================
    // Operator methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether two specified objects have the same value.
    /// </summary>
    /// <param name="left">
    /// The first argument.
    /// </param>
    /// <param name="right">
    /// The second argument.
    /// </param>
    /// <returns>
    /// True if the value of left equals the value of right. False otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public static bool operator ==(
        [CanBeNull, ItemNotNull] StringObservableCollection left,
        [CanBeNull, ItemNotNull] StringObservableCollection right)
    {
        // Both operands are checked before comparing, so a collection holding a null element is
        // rejected here rather than compared; a null collection itself passes and is compared by
        // Equals.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        // This resolves to the static object.Equals, which treats two nulls as equal and one null
        // as unequal before calling the instance override.
        return Equals(left, right);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether two specified objects have different values.
    /// </summary>
    /// <param name="left">
    /// The first argument.
    /// </param>
    /// <param name="right">
    /// The second argument.
    /// </param>
    /// <returns>
    /// True if the value of left does not equal the value of right. False otherwise.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public static bool operator !=(
        [CanBeNull, ItemNotNull] StringObservableCollection left,
        [CanBeNull, ItemNotNull] StringObservableCollection right)
    {
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        // Kept as the exact negation of the equality path, so == and != can never both be true for
        // the same pair.
        return !Equals(left, right);
    }

    //==================================================================================================================
    // Methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">
    /// The <see cref="object"/> to compare with this instance.
    /// </param>
    /// <returns>
    /// True if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        // Null and foreign types return false rather than throwing, because object.Equals callers
        // expect a plain answer.
        if (obj is null)
            return false;
        // The same instance is equal without walking the elements.
        if (ReferenceEquals(this, obj))
            return true;
        // An exact type match is required; the class is sealed, so this only excludes other types.
        if (obj.GetType() != GetType())
            return false;
        // The cast selects the private typed overload, which compares element by element in order.
        return Equals((StringObservableCollection) obj);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a
    /// hash table.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // The hash is built from the elements so that two collections equal under SequenceEqual
        // produce the same hash; changing the contents changes the hash, so an instance must not
        // be mutated while it is a key.
        return this.HashCodeOfElements();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public object Clone()
    {
        // The copy holds the same string references in a new list, and strings are immutable, so
        // the two collections change independently.
        return DeepClone();
    }

    #region ComTypes._StringObservableCollection Members (explicitly implemented interface)

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// An <see cref="IEnumerator"/> that can be used to iterate through the collection.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    IEnumerator _StringObservableCollection.GetEnumerator()
    {
        // COM sees only the non-generic IEnumerator, so the generic enumerator is returned through
        // that interface.
        return GetEnumerator();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Adds an object to the end of the <see cref="StringObservableCollection"/>.
    /// </summary>
    /// <param name="item">
    /// The object to be added to the end of the <see cref="StringObservableCollection"/>.
    /// </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    void _StringObservableCollection.Add(object item)
    {
        // COM callers pass untyped values; null is rejected here so that no null element can
        // enter, which the equality checks depend on.
        Always.RequiresNotNull(item, nameof(item));

        // A value that is not a string fails this cast with InvalidCastException rather than being
        // converted.
        Add((string) item);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the <see cref="StringObservableCollection"/> contains a specific value.
    /// </summary>
    /// <param name="item">
    /// The object to locate in the <see cref="StringObservableCollection"/>.
    /// </param>
    /// <returns>
    /// True if the <see cref="StringObservableCollection"/> contains the specified value; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringObservableCollection.Contains(object item)
    {
        // Null is rejected instead of searched for, matching the rule that elements are never
        // null.
        Always.RequiresNotNull(item, nameof(item));

        return Contains((string) item);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Searches the <see cref="StringObservableCollection"/> for a given value and returns the zero-based index of
    /// the first occurrence within the entire <see cref="StringObservableCollection"/>, if found; otherwise -1.
    /// </summary>
    /// <param name="item">
    /// The object to locate in the <see cref="StringObservableCollection"/>.
    /// </param>
    /// <returns>
    /// The zero-based index of the first occurrence of value within the entire <see cref="StringObservableCollection"/>,
    /// if found; otherwise -1.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    int _StringObservableCollection.IndexOf(object item)
    {
        // Same null rule as Contains; an absent string gives -1.
        Always.RequiresNotNull(item, nameof(item));

        return IndexOf((string) item);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Inserts an element into the <see cref="StringObservableCollection"/> at the specified index.
    /// </summary>
    /// <param name="index">
    /// The zero-based index at which value should be inserted.
    /// </param>
    /// <param name="item">
    /// The object to insert.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// index is less than zero. ---OR---  index is greater than Count.
    /// </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    void _StringObservableCollection.Insert(int index, object item)
    {
        // Null is rejected before the index is checked, so a null item fails even when the index
        // is in range.
        Always.RequiresNotNull(item, nameof(item));

        Insert(index, (string) item);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Removes the first occurrence of a specific value from the <see cref="StringObservableCollection"/>.
    /// </summary>
    /// <param name="item">
    /// The object to remove from the <see cref="StringObservableCollection"/>.
    /// </param>
    /// <returns>
    /// True if the item was successfully removed; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    bool _StringObservableCollection.Remove(object item)
    {
        // A missing string returns false and leaves the collection unchanged.
        Always.RequiresNotNull(item, nameof(item));

        return Remove((string) item);
    }
    #endregion

    //==================================================================================================================
    // Non-public methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates a copy of this collection.
    /// </summary>
    /// <returns>
    /// A new collection with the same elements.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull, ItemCanBeNull]
    private StringObservableCollection DeepClone()
    {
        // The copy constructor enumerates this instance, so order and duplicates are kept.
        return new StringObservableCollection(this);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the specified <see cref="StringObservableCollection"/> is equal to this instance.
    /// </summary>
    /// <param name="other">
    /// The value to compare with this instance.
    /// </param>
    /// <returns>
    /// True if the specified object is equal to the current object; otherwise, false.
    /// </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    private bool Equals([ItemNotNull, NotNull] StringObservableCollection other)
    {
        // Order and duplicates both count: ["a","b"] differs from ["b","a"], and ["a"] differs
        // from ["a","a"].
        return this.SequenceEqual(other);
    }

    #region ComTypes._StringObservableCollection Members (explicitly implemented interface)

    /// <inheritdoc cref="object.GetType()"/>
    Type _StringObservableCollection.GetType() => GetType();

    /// <inheritdoc cref="ObservableCollection{T}.Move(int, int)"/>
    void _StringObservableCollection.Move(int oldIndex, int newIndex) => Move(oldIndex, newIndex);

    #endregion
}
}
