using System.Collections;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

// ReSharper disable RedundantExtendsListEntry
// ReSharper disable RedundantOverriddenMember
// ReSharper disable RedundantJetBrainsAnnotation
#pragma warning disable IDE0060 // Remove unused parameter

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Represents a <see cref="PropertyDescriptor"/> for an element of a <see cref="IList"/> collection.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class ListPropertyDescriptor : PropertyDescriptor
{
    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="list">
    /// List to create the property descriptor for.
    /// </param>
    /// <param name="index">
    /// Index of the item to be described.
    /// </param>
    public ListPropertyDescriptor([ItemCanBeNull] [NotNull] IList list, int index) :
        this(list.PassThroughNonNull(nameof(list)), index, false) { }

    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="list">
    /// List to create the property descriptor for.
    /// </param>
    /// <param name="index">
    /// Index of the item to be described.
    /// </param>
    /// <param name="readOnly">
    /// Value indicating whether the property is read-only even if the underlying collection is not.
    /// </param>
    public ListPropertyDescriptor([ItemCanBeNull] [NotNull] IList list, int index, bool readOnly) :
        base(FormattableString.Invariant($"[{index}]"), null)
    {
        // The list is held by reference; later inserts or removals shift which item this
        // descriptor sees.
        List = list;
        Index = index;
        ReadOnly = readOnly;
    }

    /// <summary>
    /// List this property descriptor is for.
    /// </summary>
    [ItemCanBeNull]
    [NotNull]
    public IList List { get; }

    /// <summary>
    /// Index of the item this property descriptor is for.
    /// </summary>
    public int Index { get; }

    /// <summary>
    /// When overridden in a derived class, gets the type of the property.
    /// </summary>
    /// <returns>
    /// A <see cref="Type"/> that represents the type of the property.
    /// </returns>
    [NotNull]
    public override Type PropertyType
    {
        // Type follows the current item; a null item reports object.
        get
        {
            var item = List[Index];
            return item is not null ? item.GetType() : typeof(object);
        }
    }

    /// <summary>
    /// Gets a value indicating whether the property is read-only even if the underlying list is not.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the property is read-only; otherwise, <c>false</c>.
    /// </returns>
    public bool ReadOnly { get; private set; }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether resetting the component will
    /// change the value of the component.
    /// </summary>
    /// <returns>
    /// <langword>true</langword> if resetting the component changes its value; otherwise, <langword>false</langword>.
    /// </returns>
    public override bool CanResetValue(object component)
    {
        // An item counts as resettable only when non-null, since reset sets it to null.
        return GetValue(component) != null;
    }

    /// <summary>
    /// When overridden in a derived class, gets the type of the component this property is bound to.
    /// </summary>
    [CanBeNull]
    public override Type? ComponentType
    {
        // Not bound to a component type; the component argument is ignored.
        get { return null; }
    }

    /// <summary>
    /// Determines whether an object instance is equal to the current object instance.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the object instance is equal to the current object instance; otherwise, <c>false</c>.
    /// </returns>
    /// <param name="obj">
    /// The object to compare with the current object.
    /// </param>
    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        // Null never matches; the exact type check keeps subclasses from matching.
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((ListPropertyDescriptor) obj);
    }

    /// <summary>
    /// Gets the hash code for this object.
    /// </summary>
    /// <remarks>
    /// The hash code is a numeric value used to insert and identify an object in a hash-based collection, such
    /// as the <see cref="Hashtable"/> class, the <see cref="Dictionary{TKey,TValue}"/> generic class, or a type derived from
    /// <see cref="Hashtable"/>.
    /// </remarks>
    /// <returns>
    /// A hash code for the object.
    /// </returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Includes the list, index and flag so equal descriptors hash alike per Equals.
        return base.GetHashCode() ^ List.GetHashCode() ^ Index.GetHashCode() ^ ReadOnly.GetHashCode() ^ 0;
    }

    /// <summary>
    /// When overridden in a derived class, gets the current value of the property on a component.
    /// </summary>
    /// <param name="component">
    /// The component with the property for which to retrieve the value.
    /// </param>
    /// <returns>
    /// The value of a property for a given component.
    /// </returns>
    public override object GetValue(object component)
    {
        // Null items are returned as null.
        return List[Index]!;
    }

    /// <summary>
    /// Gets a value indicating whether this property is read-only.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the property is read-only; otherwise, <c>false</c>.
    /// </returns>
    public override bool IsReadOnly
    {
        // Only the stored flag is reported; SetValue does not consult it.
        get { return ReadOnly; }
    }

    /// <summary>
    /// When overridden in a derived class, resets the value for this property of the component.
    /// </summary>
    /// <param name="component">
    /// The component with the property value that is to be reset.
    /// </param>
    public override void ResetValue(object component)
    {
        // Reset stores null through SetValue, so ValueChanged is raised.
        SetValue(component, null);
    }

    /// <summary>
    /// When overridden in a derived class, sets the value of the component to a different value.
    /// </summary>
    /// <param name="component">
    /// The component with the property value that is to be set.
    /// </param>
    /// <param name="value">
    /// The new value.
    /// </param>
    public override void SetValue([NotNull] object component, [CanBeNull] object? value)
    {
        // An out-of-range index throws from the list indexer before any event.
        List[Index] = value;
        // Raised after the write so listeners read the new value.
        OnValueChanged(component, EventArgs.Empty);
    }

    /// <summary>
    /// When overridden in a derived class, determines a value indicating whether the value of this property needs to be persisted.
    /// </summary>
    /// <param name="component">
    /// The component with the property to be examined for persistence.
    /// </param>
    /// <returns>
    /// <c>true</c> if the property should be persisted; otherwise, <c>false</c>.
    /// </returns>
    public override bool ShouldSerializeValue(object component)
    {
        // Null items are not persisted, matching CanResetValue.
        return List[Index] != null;
    }

    /// <summary>
    /// Determines whether the specified <see cref="ListPropertyDescriptor"/> is equal to the current
    /// <see cref="ListPropertyDescriptor"/>.
    /// </summary>
    /// <param name="other">
    /// The <see cref="ListPropertyDescriptor"/> to compare with the current <see cref="ListPropertyDescriptor"/>.
    /// </param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="ListPropertyDescriptor"/> is equal to the current
    /// <see cref="ListPropertyDescriptor"/>; otherwise, <c>false</c>.
    /// </returns>
    protected bool Equals([NotNull] ListPropertyDescriptor other)
    {
        // The name and attributes are compared by the base; here the list, index and flag.
        return base.Equals(other) && List.Equals(other.List) && Index.Equals(other.Index) && ReadOnly == other.ReadOnly;
    }
}
