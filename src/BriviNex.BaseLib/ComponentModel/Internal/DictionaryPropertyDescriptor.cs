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
/// Represents a <see cref="PropertyDescriptor"/> for a value in a <see cref="System.Collections.IDictionary"/> collection.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class DictionaryPropertyDescriptor : PropertyDescriptor
{
    /// <summary>
    /// Name used to represent empty key name.
    /// </summary>
    /// <remarks>
    /// Note that the empty string cannot be used; it would prevent the CreateProperties method to substitute its
    /// own default name because the value returned from the DictionaryPropertyDescriptor would not be null.
    /// The value must not be a valid XML object name, since Xml serialization would fail.
    /// </remarks>
    public const string EmptyKeyName = "\0";

    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="dictionary">
    /// Dictionary to create the property descriptor for.
    /// </param>
    /// <param name="key">
    /// Key of the item to be described.
    /// </param>
    public DictionaryPropertyDescriptor([ItemCanBeNull] [NotNull] IDictionary dictionary, [NotNull] object key) :
        this(dictionary.PassThroughNonNull(nameof(dictionary)), key.PassThroughNonNull(nameof(key)), false) { }

    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="dictionary">
    /// Dictionary to create the property descriptor for.
    /// </param>
    /// <param name="key">
    /// Key of the item to be described.
    /// </param>
    /// <param name="readOnly">
    /// Value indicating whether the property is read-only, even if the underlying dictionary is not.
    /// </param>
    public DictionaryPropertyDescriptor([ItemCanBeNull] [NotNull] IDictionary dictionary, [NotNull] object key, bool readOnly) :
        this(dictionary.PassThroughNonNull(nameof(dictionary)), key.PassThroughNonNull(nameof(key)), null, readOnly) { }

    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="dictionary">
    /// Dictionary to create the property descriptor for.
    /// </param>
    /// <param name="key">
    /// Key of the item to be described.
    /// </param>
    /// <param name="attributes">
    /// An array of <see cref="Attribute"/> descendants to add to
    /// this member's existing attributes.
    /// </param>
    /// <param name="readOnly">
    /// Value indicating whether the property is read-only, even if the underlying dictionary is not.
    /// </param>
    public DictionaryPropertyDescriptor([ItemCanBeNull] [NotNull] IDictionary dictionary, [NotNull] object key,
        [CanBeNull] [ItemNotNull] Attribute[] attributes, bool readOnly) :
        base(CreateName(key.PassThroughNonNull(nameof(key))), attributes.PassThroughNullOrAllNonNull(nameof(attributes)))
    {
        // The dictionary is held by reference; values are read live on each access.
        Dictionary = dictionary;
        // The key is fixed; if it is removed from the dictionary, reads depend on that
        // dictionary's indexer.
        Key = key;
        ReadOnly = readOnly;
    }

    [NotNull]
    private static string CreateName([NotNull] object key)
    {
        // The key's text becomes the name, e.g. key 42 gives "42".
        var keyAsString = key.ToString();
        // An empty or null key text is replaced by EmptyKeyName, per the remarks on that constant.
        if (string.IsNullOrEmpty(keyAsString))
            keyAsString = EmptyKeyName;
        return keyAsString;
    }

    /// <summary>
    /// Dictionary this property descriptor is for.
    /// </summary>
    [ItemCanBeNull]
    [NotNull]
    public IDictionary Dictionary { get; }

    /// <summary>
    /// Key of the item this property descriptor is for.
    /// </summary>
    [NotNull]
    public object Key { get; }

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
            // Type follows the current value; a null or missing value reports object.
            var item = Dictionary[Key];
            return item is not null ? item.GetType() : typeof(object);
        }
    }

    /// <summary>
    /// Gets a value indicating whether the property is read-only, even if the underlying dictionary is not.
    /// </summary>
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
        // Entries have no default, so reset is never offered.
        return false;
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
    /// When overridden in a derived class, gets the name that can be displayed in a window, such as a Properties window.
    /// </summary>
    /// <returns>
    /// The name to display for the member.
    /// </returns>
    [NotNull]
    public override string DisplayName
    {
        // Maps the placeholder name back to an empty display name, so the placeholder never
        // appears in the grid.
        get { return base.DisplayName == EmptyKeyName ? "" : base.DisplayName ?? ""; }
    }

    /// <summary>
    /// Determines whether an object instance is equal to the current object instance.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with the current object.
    /// </param>
    /// <returns>
    /// <c>true</c> if the object instance is equal to the current object instance; otherwise, <c>false</c>.
    /// </returns>
    [MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        // Null never matches; the exact type check keeps subclasses from matching.
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((DictionaryPropertyDescriptor) obj);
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
        // Key hash must agree with Key.Equals used in Equals.
        return base.GetHashCode() ^ Dictionary.GetHashCode() ^ Key.GetHashCode() ^ ReadOnly.GetHashCode() ^ 0;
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
    public override object? GetValue(object component)
    {
        // Reads by key and ignores the component.
        return Dictionary[Key];
    }

    /// <summary>
    /// Gets a value indicating whether this property is read-only.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the property is read-only; otherwise, <c>false</c>.
    /// </returns>
    public override bool IsReadOnly
    {
        // Only the stored flag is reported; a read-only dictionary is not detected here.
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
    public override void SetValue([NotNull] object component, [CanBeNull] object? value)
    {
        // Writes even when ReadOnly is set; the indexer adds the key if it is absent.
        Dictionary[Key] = value;
    }

    /// <summary>
    /// When overridden in a derived class, determines a value indicating whether the value of this property should be persisted.
    /// </summary>
    /// <param name="component">
    /// The component with the property to be examined for persistence.
    /// </param>
    /// <returns>
    /// <c>true</c> if the property should be persisted; otherwise, <c>false</c>.
    /// </returns>
    public override bool ShouldSerializeValue(object component)
    {
        // A null value is not persisted.
        return Dictionary[Key] != null;
    }

    /// <summary>
    /// Determines whether the specified <see cref="DictionaryPropertyDescriptor"/> is equal to the current
    /// <see cref="DictionaryPropertyDescriptor"/>.
    /// </summary>
    /// <param name="other">
    /// The <see cref="DictionaryPropertyDescriptor"/> to compare with the current <see cref="DictionaryPropertyDescriptor"/>.
    /// </param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="DictionaryPropertyDescriptor"/> is equal to the current
    /// <see cref="DictionaryPropertyDescriptor"/>; otherwise, <c>false</c>.
    /// </returns>
    protected bool Equals([NotNull] DictionaryPropertyDescriptor other)
    {
        // Key equality uses the key's own Equals.
        return base.Equals(other) && Dictionary.Equals(other.Dictionary) && Key.Equals(other.Key) &&
            ReadOnly == other.ReadOnly;
    }
}
