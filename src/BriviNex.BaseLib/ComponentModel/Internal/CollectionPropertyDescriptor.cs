using System.Collections;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable RedundantExtendsListEntry
// ReSharper disable RedundantOverriddenMember
// ReSharper disable RedundantJetBrainsAnnotation
#pragma warning disable IDE0060 // Remove unused parameter

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Represents a <see cref="PropertyDescriptor"/> for an element of a <see cref="IList"/> collection.
/// </summary>
internal class CollectionPropertyDescriptor : PropertyDescriptor
{
    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="collection">
    /// Collection to create the property descriptor for.
    /// </param>
    /// <param name="index">
    /// Index of the item to be described.
    /// </param>
    public CollectionPropertyDescriptor([ItemCanBeNull] [NotNull] IList collection, int index) :
        this(collection.PassThroughNonNull(nameof(collection)), index, false) { }

    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="collection">
    /// Collection to create the property descriptor for.
    /// </param>
    /// <param name="index">
    /// Index of the item to be described.
    /// </param>
    /// <param name="readOnly">
    /// Value indicating whether the property is read-only even if the underlying collection is not.
    /// </param>
    public CollectionPropertyDescriptor([ItemCanBeNull] [NotNull] IList collection, int index, bool readOnly) :
        this(collection.PassThroughNonNull(nameof(collection)), index, null, readOnly) { }

    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="collection">
    /// Collection to create the property descriptor for.
    /// </param>
    /// <param name="index">
    /// Index of the item to be described.
    /// </param>
    /// <param name="attributes">
    /// An array of <see cref="Attribute"/> descendants to add to
    /// this member's existing attributes.
    /// </param>
    /// <param name="readOnly">
    /// Value indicating whether the property is read-only even if the underlying collection is not.
    /// </param>
    public CollectionPropertyDescriptor([ItemCanBeNull] [NotNull] IList collection, int index,
        [CanBeNull] [ItemNotNull] Attribute[] attributes, bool readOnly) :
        base(CreateName(index), attributes.PassThroughNullOrAllNonNull(nameof(attributes)))
    {
        // The list is held by reference; later inserts or removals shift which item this
        // descriptor sees.
        Collection = collection;
        Index = index;
        ReadOnly = readOnly;
    }

    [NotNull]
    private static string CreateName(int index)
    {
        // Name is the bracketed index in the current culture, e.g. index 3 gives "[3]".
        return string.Format(CultureInfo.CurrentCulture, "[{0}]", index);
    }

    /// <summary>
    /// Collection this property descriptor is for.
    /// </summary>
    [ItemCanBeNull]
    [NotNull]
    public IList Collection { get; }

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
        get
        {
            // Type follows the current item, so it can change between calls as the item is
            // replaced; a null item reports object.
            var item = Collection[Index];
            return item is not null ? item.GetType() : typeof(object);
        }
    }

    /// <summary>
    /// Gets a value indicating whether the property is read-only even if the underlying collection is not.
    /// </summary>
    /// <returns>
    /// true if the property is read-only; false if the property is read/write.
    /// </returns>
    public bool ReadOnly { get; private set; }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether resetting the component will
    /// change the value of the component.
    /// </summary>
    /// <returns>
    /// <c>true</c> if resetting the component changes its value; otherwise, <c>false</c>.
    /// </returns>
    public override bool CanResetValue(object component)
    {
        // Items have no default, so reset is never offered.
        return false;
    }

    /// <summary>
    /// When overridden in a derived class, gets the type of the component this property is bound to.
    /// </summary>
    [CanBeNull]
    public override Type? ComponentType
    {
        // Not bound to a component type; the component argument is ignored throughout.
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
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((CollectionPropertyDescriptor) obj);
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
        // Includes the collection, index and read-only flag so equal descriptors hash alike per
        // Equals.
        return base.GetHashCode() ^ Collection.GetHashCode() ^ Index.GetHashCode() ^ ReadOnly.GetHashCode() ^ 0;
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
        // Ignores the component; an index past Count throws from the list indexer.
        return Collection[Index];
    }

    /// <summary>
    /// Gets a value indicating whether this property is read-only.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the property is read-only; otherwise, <c>false</c>.
    /// </returns>
    public override bool IsReadOnly
    {
        // Only the stored flag is reported; a fixed-size or read-only list is not detected here.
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
    public override void SetValue([NotNull] object component, [CanBeNull] object value)
    {
        // Writes even when ReadOnly is set and raises no ValueChanged.
        Collection[Index] = value;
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
        // Persisted whenever the collection is non-empty, independent of this item's value.
        return Collection.Count != 0;
    }

    /// <summary>
    /// Determines whether the specified <see cref="CollectionPropertyDescriptor"/> is equal to the current
    /// <see cref="CollectionPropertyDescriptor"/>.
    /// </summary>
    /// <param name="other">
    /// The <see cref="CollectionPropertyDescriptor"/> to compare with the current <see cref="CollectionPropertyDescriptor"/>.
    /// </param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="CollectionPropertyDescriptor"/> is equal to the current
    /// <see cref="CollectionPropertyDescriptor"/>; otherwise, <c>false</c>.
    /// </returns>
    protected bool Equals([NotNull] CollectionPropertyDescriptor other)
    {
        // Collection equality uses the list's own Equals, usually reference identity.
        return base.Equals(other) && Collection.Equals(other.Collection) && Index.Equals(other.Index) &&
            ReadOnly == other.ReadOnly;
    }
}
