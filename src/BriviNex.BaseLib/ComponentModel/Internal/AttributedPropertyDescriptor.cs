using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNexBaseLibAnnotations = BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Provides custom implementation of <see cref="PropertyDescriptor" />.
/// </summary>
/// <remarks>
/// This implementation is unrestricted: allows setting any attribute, regardless of being <see cref="Sealed" /> or not.
/// It also allows setting other aspects of the property, such as category, converter etc. through the use of
/// appropriate method overrides.
/// Another advantage is that more then one attribute of the same type belonging to the same target can be
/// set, whereas the <see cref="AttributeProviderPropertyDescriptor" /> and
/// <see cref="AttributeProviderPropertyDescriptor" /> allows only one new attribute per owner,
/// and no extra attributes per base object attributed if also an attribute for this type was defined.
/// </remarks>
class AttributedPropertyDescriptor : DerivedPropertyDescriptor
{
/// <summary>
/// Initializes a new instance of the <see cref="AttributedPropertyDescriptor" /> class.
/// </summary>
/// <param name="propertyDescriptor">The base property descriptor.</param>
/// <param name="newAttributes">Attributes to replace in the new property descriptor.</param>
/// <param name="valueProvider">The value provider.</param>
public AttributedPropertyDescriptor([NotNull] PropertyDescriptor propertyDescriptor, [CanBeNull, BriviNexBaseLibAnnotations.ElementsNotNull] Attribute[]? newAttributes, [NotNull] Func<object?> valueProvider)
    : this(Check.PassThroughNonNull(propertyDescriptor), Check.PassThroughNullOrAllNonNull(newAttributes),
        null, Check.PassThroughNonNull(valueProvider))
{
}

/// <summary>
/// Initializes a new instance of the <see cref="AttributedPropertyDescriptor" /> class.
/// </summary>
/// <param name="propertyDescriptor">The base property descriptor.</param>
/// <param name="newAttributesProvider">The new attributes provider.</param>
/// <param name="valueProvider">The value provider.</param>
public AttributedPropertyDescriptor([NotNull] PropertyDescriptor propertyDescriptor, [CanBeNull] IAttributeProvider newAttributesProvider, [NotNull] Func<object?> valueProvider)
    : this(Check.PassThroughNonNull(propertyDescriptor), null, newAttributesProvider, Check.PassThroughNonNull(valueProvider))
{
}

/// <summary>
/// Initializes a new instance of the <see cref="AttributedPropertyDescriptor" /> class.
/// </summary>
/// <param name="propertyDescriptor">The base property descriptor.</param>
/// <param name="newAttributes">Attributes to replace in the new property descriptor.</param>
/// <param name="newAttributesProvider">The new attributes provider.</param>
/// <param name="valueProvider">The value provider.</param>
public AttributedPropertyDescriptor([NotNull] PropertyDescriptor propertyDescriptor, [CanBeNull, BriviNexBaseLibAnnotations.ElementsNotNull] Attribute[]? newAttributes, [CanBeNull] IAttributeProvider? newAttributesProvider, [NotNull] Func<object?> valueProvider)
    : base(Check.PassThroughNonNull(propertyDescriptor))
{
    // The array and the providers are stored as given. Later changes to the caller's array show up
    // in NewAttributes and Attributes.
    _newAttributes = newAttributes;
    _newAttributesProvider = newAttributesProvider;
    _valueProvider = valueProvider;
}

/// <summary>
/// Initializes a new instance of the <see cref="AttributedPropertyDescriptor" /> class.
/// </summary>
/// <param name="attributedPropertyDescriptor">The attributed property descriptor.</param>
// Argument checking delegated to the Check.PassThroughNonNull just below; but _newAttributes could be null
[MLA.CheckNotNullArgument("attributedPropertyDescriptor", @"BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(attributedPropertyDescriptor, nameof(attributedPropertyDescriptor)).OriginalPropertyDescriptor")]
[MLA.CheckNotNullArgument("attributedPropertyDescriptor", @"BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(attributedPropertyDescriptor, nameof(attributedPropertyDescriptor)).Attributes")]
[MLA.CheckNotNullArgument("attributedPropertyDescriptor", @"BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(attributedPropertyDescriptor, nameof(attributedPropertyDescriptor))._valueProvider")]
public AttributedPropertyDescriptor([NotNull] AttributedPropertyDescriptor attributedPropertyDescriptor)
    : this(Check.PassThroughNonNull(attributedPropertyDescriptor).OriginalPropertyDescriptor,
        Check.PassThroughNonNull(attributedPropertyDescriptor)._newAttributes,
        Check.PassThroughNonNull(attributedPropertyDescriptor)._newAttributesProvider,
        Check.PassThroughNonNull(attributedPropertyDescriptor)._valueProvider)
{
}

/// <summary>
/// Remembers the value in a newly created object of this class.
/// </summary>
/// <returns>The remembered value.</returns>
[CanBeNull]
public object? RememberValue()
{
    // After this call GetValue uses the stored snapshot and no longer calls the provider. The
    // snapshot also takes part in Equals.
    _value = new VersionedValue(_valueProvider());
    return _value.Value;
}

/// <summary>
/// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
/// </summary>
/// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
/// <returns>
///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
/// </returns>
public override bool Equals(object obj)
{
    if (obj == null)
        return false;
    if (ReferenceEquals(this, obj))
        return true;
    // The types must match exactly, so a subclass instance never equals a base instance and the
    // check stays symmetric.
    if (obj.GetType() != this.GetType())
        return false;
    return this.Equals((AttributedPropertyDescriptor)obj);
}

/// <summary>
/// Serves as a hash function for a particular type.
/// </summary>
/// <returns>
/// A hash code for the current <see cref="System.Object"/>.
/// </returns>
// Forced to Suppress by CodeContracts Static Checker
[System.Diagnostics.CodeAnalysis.SuppressMessage("Gendarme.Rules.Correctness", "EnsureLocalDisposalRule")]
public override int GetHashCode()
{
    // Only the base hash is used. Equals only adds conditions on top of base.Equals, so instances
    // that are equal still hash equally.
    return base.GetHashCode();
}

/// <summary>
/// Gets a collection of attributes.
/// </summary>
/// <remarks>
/// Warning: this returns an <i>independent</i> collection of attributes: changing it has no effect on the original property yet.
/// </remarks>
// We violate the removal from the intermediate wrapper, by using _newAttributesProvider member instead of the Attributes property.
[MLA.SuppressMessage("Gendarme.Rules.Design", "DoNotUsePropertiesRule", Justification = "We violate the removal from the intermediate wrapper, by using _newAttributesProvider member instead of the Attributes property.")]
[BriviNexBaseLibAnnotations.ElementsNotNull]
public override AttributeCollection Attributes
{
    // Will violate the rule removal, by using the _newAttributesProvider member instead of itself.
    get
    {
        // With no overrides, the base collection is returned as is. Otherwise a new collection is
        // built on every read from the provider attributes, the fixed array and the base
        // attributes, in that order. This means the provider is asked again each time with the
        // current value.
        if (_newAttributes == null && _newAttributesProvider == null)
            return base.Attributes;
        return new AttributeCollection(
            AttributeStore.MergeAttributes(
                _newAttributesProvider?.GetAttributes(GetValue()),
                _newAttributes,
                base.Attributes.Cast<Attribute>().ToArray()));
    }
}

/// <summary>
/// Gets the name of the category to which the member belongs, as specified in the <see cref="CategoryAttribute" />.
/// </summary>
public override string Category
{
    get
    {
        // The category is cached after the first read, so later provider results no longer change
        // it. Converter and Description are cached the same way. DisplayName, IsBrowsable,
        // IsLocalizable, IsReadOnly and DesignTimeOnly are looked up again on every read.
        if (_category == null)
            _category = (AttributeStore.FindAttribute(NewAttributes, typeof(CategoryAttribute)) as CategoryAttribute)?.Category ?? base.Category;
        return _category;
    }
}

/// <summary>
/// Gets the type converter for this property.
/// </summary>
public override TypeConverter Converter
{
    get
    {
        if (_converter == null)
        {
            var attribute = AttributeStore.FindAttribute(NewAttributes, typeof(TypeConverterAttribute)) as TypeConverterAttribute;
            // An empty or unresolvable name, or a type that is not a TypeConverter, is ignored,
            // and the base converter is used instead.
            if (attribute != null && !string.IsNullOrEmpty(attribute.ConverterTypeName))
            {
                Type? converterType = GetTypeFromName(attribute.ConverterTypeName);
                if (converterType != null && typeof(TypeConverter).IsAssignableFrom(converterType))
                    _converter = (TypeConverter)CreateInstance(converterType);
            }
            if (_converter == null)
                _converter = base.Converter;
        }
        return _converter;
    }
}

/// <summary>
/// Gets the description of the member, as specified in the <see cref="DescriptionAttribute" />.
/// </summary>
public override string Description
{
    get
    {
        // The description is cached on first read, like Category, so later provider changes do not
        // reach it.
        if (_description == null)
            _description = (AttributeStore.FindAttribute(NewAttributes, typeof(DescriptionAttribute)) as DescriptionAttribute)?.Description ?? base.Description;
        return _description;
    }
}

/// <summary>
/// Gets whether this <see cref="PropertyDescriptor" /> belongs to a class that has been decorated with the
/// <see cref="DesignOnlyAttribute" /> set to <c>true</c>.
/// </summary>
public override bool DesignTimeOnly
{
    get
    {
        // FWIW, it looks like there is no way to express two separate attributes on the output of this method.
        if (AttributeStore.FindAttribute(NewAttributes, typeof(DesignOnlyAttribute)) is DesignOnlyAttribute attribute)
            return Equals(DesignOnlyAttribute.Yes, attribute);
        return base.DesignTimeOnly;
    }
}

/// <summary>
/// Gets the name that is displayed in a property grid.
/// </summary>
public override string DisplayName
{
    get
    {
        // The display name is not cached, so a provider can supply a different one for each value.
        DisplayNameAttribute? attribute = AttributeStore.FindAttribute(NewAttributes, typeof(DisplayNameAttribute)) as DisplayNameAttribute;
        return attribute?.DisplayName ?? base.DisplayName;
    }
}

/// <summary>
/// Gets a value indicating whether this property should be browsable by setting the <see cref="BrowsableAttribute" />.
/// </summary>
public override bool IsBrowsable
{
    get
    {
        var attribute = AttributeStore.FindAttribute(NewAttributes, typeof(BrowsableAttribute)) as BrowsableAttribute;
        return attribute?.Browsable ?? base.IsBrowsable;
    }
}

/// <summary>
/// Gets a value indicating whether the value of this property needs localization.
/// </summary>
public override bool IsLocalizable
{
    get
    {
        // Comparing with the Yes instance compares the flag value, so any
        // LocalizableAttribute(true) counts, not only that shared instance.
        if (AttributeStore.FindAttribute(NewAttributes, typeof(LocalizableAttribute)) is LocalizableAttribute attribute)
            return Equals(LocalizableAttribute.Yes, attribute);
        return base.IsLocalizable;
    }
}

/// <summary>
/// Gets a value indicating whether this property is read-only, by setting the <see cref="ReadOnlyAttribute" />.
/// </summary>
public override bool IsReadOnly
{
    get
    {
        // This follows the same rule as IsLocalizable: any ReadOnlyAttribute carrying true makes
        // the property read-only.
        if (AttributeStore.FindAttribute(NewAttributes, typeof(ReadOnlyAttribute)) is ReadOnlyAttribute attribute)
            return Equals(ReadOnlyAttribute.Yes, attribute);
        return base.IsReadOnly;
    }
}

/// <summary>
/// Gets an editor of a given type.
/// </summary>
/// <param name="editorBaseType">The base type of the requested editor.</param>
/// <returns>
/// An instance of an editor of the requested type, or <c>null</c> if not found.
/// </returns>
public override object? GetEditor(Type editorBaseType)
{
    object? editor = null;

    // Find the array element
    if (_editorTypes != null)
    {
        // The two arrays form a parallel cache: slot i of _editors holds the result for the base
        // type in slot i of _editorTypes. A cached null is returned as well, so a lookup that
        // found nothing is not repeated.
        for (int index = 0; index < _editorCount; index++)
        {
            if (_editorTypes[index] == editorBaseType)
                return _editors![index];
        }
    }

    // Iterate all the attributes
    foreach (Attribute attribute in NewAttributes)
    {
        // Find the EditorAttribute
        if (attribute is EditorAttribute editorAttribute)
        {
            // Only the EditorAttributes among NewAttributes are scanned here. The first one with a
            // matching base type and a resolvable editor type wins; base attributes are reached
            // through base.GetEditor.
            Type? editorAttributeTypeObject = GetTypeFromName(editorAttribute.EditorBaseTypeName);
            // Type of EditableAttribute is the same as editorBaseType
            if (editorBaseType == editorAttributeTypeObject)
            {
                Type? editorTypeObject = GetTypeFromName(editorAttribute.EditorTypeName);
                if (editorTypeObject != null)
                {
                    editor = CreateInstance(editorTypeObject);
                    break;
                }
            }
        }
    }

    // If nothing found, delegate to the base class
    if (editor == null)
        editor = base.GetEditor(editorBaseType);

    // The cache is allocated on first use, with room for five entries.
    if (_editorTypes == null)
    {
        _editorTypes = new Type[5];
        _editors = new object[5];
    }

    // Both arrays double together (5, 10, 20, ...), which keeps their indexes aligned.
    if (_editorCount >= _editorTypes.Length)
    {
        Type[] newEditorTypes = new Type[_editorTypes.Length * 2];
        object[] newEditors = new object[_editors!.Length * 2];
        Array.Copy(_editorTypes, newEditorTypes, _editorTypes.Length);
        Array.Copy(_editors, newEditors, _editors.Length);
        _editorTypes = newEditorTypes;
        _editors = newEditors;
    }

    _editorTypes[_editorCount] = editorBaseType;
    // The count is incremented after storing, so _editorCount is always the number of filled slots
    // in both arrays.
    _editors[_editorCount++] = editor; // Can be null here, which is perfectly fine.

    return editor;
}

/// <summary>
/// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
/// </summary>
/// <param name="other">The <see cref="System.Object" /> to compare with this instance.</param>
/// <returns>
///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
/// </returns>
protected bool Equals([NotNull] AttributedPropertyDescriptor other)
{
    // No need to compare _category, _converter, _description, _editorCount, _editors or _editorTypes, because they are temporary, lazy-loaded fields only.

    return base.Equals(other)
            // Compare these fields as arrays
            && Equals(_newAttributes, other._newAttributes)
            // Compare these fields as objects
            && ReferenceEquals(_newAttributesProvider, other._newAttributesProvider)
            && ReferenceEquals(_valueProvider, other._valueProvider)
            && Equals(_value, other._value);
}

/// <summary>
/// Gets an array of new attributes.
/// </summary>
[NotNull]
[BriviNexBaseLibAnnotations.ElementsNotNull]
protected virtual Attribute[] NewAttributes
{
    get
    {
        // An empty array is returned rather than null, so lookups and foreach loops need no null
        // check.
        if (_newAttributesProvider == null && _newAttributes == null)
            return Array.Empty<Attribute>();
        // Base attributes are left out here. Each property getter falls back to the base value
        // itself when no override is found.
        return AttributeStore.MergeAttributes(_newAttributesProvider?.GetAttributes(GetValue()), _newAttributes, null);
    }
}

/// <summary>
/// Gets the value of the wrapped component handled by this object.
/// </summary>
/// <returns>May return <c>null</c>, which is a perfectly valid value.</returns>
[CanBeNull]
private object? GetValue()
{
    // The provider is called on every read until RememberValue stores a snapshot.
    return _value != null ? _value.Value : _valueProvider();
}

// See notes in the DerivedPropertyDescriptor class as for equality checking and member sealing.

[CanBeNull]
private readonly IAttributeProvider? _newAttributesProvider;

/// <summary>
/// _category, _converter, _description and the editor cache are lazy caches and are not compared in
/// Equals.
/// </summary>
[CanBeNull]
private string? _category;

[CanBeNull]
private TypeConverter? _converter;

[CanBeNull]
private string? _description;

[CanBeNull, BriviNexBaseLibAnnotations.ElementsCanBeNull]
private object?[]? _editors;

[CanBeNull, BriviNexBaseLibAnnotations.ElementsCanBeNull]
private Type[]? _editorTypes;

/// <summary>
/// This is the number of filled slots, shared by _editorTypes and _editors.
/// </summary>
private int _editorCount;

[CanBeNull, BriviNexBaseLibAnnotations.ElementsNotNull]
private readonly Attribute[]? _newAttributes;

[NotNull]
private readonly Func<object?> _valueProvider;

/// <summary>
/// This stays null until RememberValue is called.
/// </summary>
[CanBeNull]
private VersionedValue? _value;

}

} // namespace BriviNex.BaseLib.ComponentModel.Internal
