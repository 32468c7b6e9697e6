/*
 * Wraps an existing property descriptor and lets extra attributes override its metadata. The extra
 * attributes come from a fixed array, from an IAttributeProvider that is queried with the
 * property's current value, or from both. That value comes from the valueProvider delegate, or
 * from the snapshot taken by RememberValue once it has been called. Category, Description,
 * DisplayName, Converter, editors and the browsable, read-only, localizable and design-only flags
 * are looked up first in NewAttributes, and the wrapped descriptor is used when no matching
 * attribute is found. Category, Description and Converter are cached once they resolve to a value,
 * and editors are cached per base type; the other members query the attributes again on every
 * read.
 */
using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// DerivedPropertyDescriptor with replaceable attributes.
/// </summary>
internal class AttributeBasedPropertyDescriptor : DerivedPropertyDescriptor
{
	public AttributeBasedPropertyDescriptor([NotNull] PropertyDescriptor propertyDescriptor,
		[CanBeNull] [ItemNotNull] Attribute[] newAttributes, [NotNull] Func<object> valueProvider)
		: this(Check.PassThroughNonNull(propertyDescriptor),
			Check.PassThroughNullOrAllNonNull(newAttributes), null, Check.PassThroughNonNull(valueProvider))
	{
	}

	public AttributeBasedPropertyDescriptor([NotNull] PropertyDescriptor propertyDescriptor,
		[CanBeNull] IAttributeProvider newAttributesProvider, [NotNull] Func<object> valueProvider)
		: this(Check.PassThroughNonNull(propertyDescriptor), null, newAttributesProvider,
			Check.PassThroughNonNull(valueProvider))
	{
	}

	/// <summary>
	/// Both attribute sources may be null, and then Attributes and NewAttributes add nothing to the
	/// wrapped descriptor's metadata.
	/// </summary>
	public AttributeBasedPropertyDescriptor([NotNull] PropertyDescriptor propertyDescriptor,
		[CanBeNull] [ItemNotNull] Attribute[] newAttributes, [CanBeNull] IAttributeProvider newAttributesProvider,
		[NotNull] Func<object> valueProvider)
		: base(Check.PassThroughNonNull(propertyDescriptor))
	{
		_newAttributes = newAttributes;
		_newAttributesProvider = newAttributesProvider;
		_valueProvider = valueProvider;
	}

	/// <summary>
	/// Converter.
	/// </summary>
	public AttributeBasedPropertyDescriptor([NotNull] AttributeBasedPropertyDescriptor attributeBasedPropertyDescriptor)
		: this(Check.PassThroughNonNull(attributeBasedPropertyDescriptor).OriginalPropertyDescriptor,
			Check.PassThroughNonNull(attributeBasedPropertyDescriptor)._newAttributes,
			Check.PassThroughNonNull(attributeBasedPropertyDescriptor)._newAttributesProvider,
			Check.PassThroughNonNull(attributeBasedPropertyDescriptor)._valueProvider)
	{
	}

	[CanBeNull] [ItemNotNull] private readonly Attribute[] _newAttributes;
	[CanBeNull] private readonly IAttributeProvider _newAttributesProvider;

	[NotNull]
	private readonly Func<object> _valueProvider;

	/// <summary>
	/// This stays null until RememberValue runs, and while it is null every attribute lookup calls
	/// the value delegate again.
	/// </summary>
	[CanBeNull]
	private VersionedValue _value;

	/// <summary>
	/// Remember the current value.
	/// </summary>
	[CanBeNull]
	public object RememberValue()
	{
		// A second call replaces the snapshot, so the provider then sees the newly read value;
		// nothing here switches back to reading the live value.
		_value = new VersionedValue(_valueProvider());
		return _value.Value;
	}

	public override bool Equals(object obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != this.GetType())
			return false;
		return Equals((AttributeBasedPropertyDescriptor)obj);
	}

	/// <summary>
	/// Only the base part goes into the hash, and Equals also requires the base parts to be equal.
	/// </summary>
	public override int GetHashCode() => base.GetHashCode();

	/// <summary>
	/// An attribute table for the component.
	/// </summary>
	[ItemNotNull]
	public override AttributeCollection Attributes
	{
		get
		{
			if ((_newAttributes is null) && (_newAttributesProvider is null))
				return base.Attributes;
			// A new collection is built on every read from the provider's attributes, the fixed
			// array and the wrapped descriptor's attributes, so the provider is queried each time.
			return new AttributeCollection(AttributeStore.MergeAttributes(_newAttributesProvider?.GetAttributes(GetValue()), _newAttributes,
				base.Attributes.Cast<Attribute>().ToArray()));
		}
	}

	/// <summary>
	/// The category name of this member.
	/// </summary>
	public override string Category
	{
		get
		{
			// ??= stores only a non-null result, so if neither the new attributes nor the base
			// supply a category, the lookup runs again on the next read.
			return _category
				   ??= (AttributeStore.FindAttribute(NewAttributes, typeof(CategoryAttribute)) as CategoryAttribute)
					   ?.Category ?? base.Category;
		}
	}

	[CanBeNull]
	private string _category;


	/// <summary>
	/// The converter class for this property.
	/// </summary>
	public override TypeConverter Converter
	{
		get
		{
			if (_converter is null)
			{
				var converterAttribute =
					AttributeStore.FindAttribute(NewAttributes, typeof(TypeConverterAttribute)) as
						TypeConverterAttribute;
				if (converterAttribute is not null)
				{
					string converterTypeName = converterAttribute.ConverterTypeName;

					if (!string.IsNullOrEmpty(converterTypeName))
					{
						// The type is instantiated only when it resolves and derives from
						// TypeConverter; a type that does not resolve or does not derive from it
						// falls through to the base converter.
						var type = GetTypeFromName(converterTypeName);
						if ((type is not null) && typeof(TypeConverter).IsAssignableFrom(type))
							_converter = (TypeConverter)CreateInstance(type);
					}
				}

				_converter ??= base.Converter;
			}

			return _converter;
		}
	}

	[CanBeNull]
	private TypeConverter _converter;

	/// <summary>
	/// A description of the member.
	/// </summary>
	public override string Description
	{
		get
		{
			return _description
				   ??= (AttributeStore.FindAttribute(NewAttributes, typeof(DescriptionAttribute)) as DescriptionAttribute)
					   ?.Description ?? base.Description;
		}
	}

	[CanBeNull]
	private string _description;

	/// <summary>
	/// Indicates whether this member should only be set at design time.
	/// </summary>
	public override bool DesignTimeOnly
	{
		get
		{
			var attribute =
				AttributeStore.FindAttribute(NewAttributes, typeof(DesignOnlyAttribute)) as DesignOnlyAttribute;
			// Comparing with Yes gives true for a design-only attribute and false for
			// DesignOnlyAttribute.No.
			return attribute is not null ? DesignOnlyAttribute.Yes.Equals(attribute) : base.DesignTimeOnly;
		}
	}

	/// <summary>
	/// The friendly name of the member.
	/// </summary>
	public override string DisplayName
	{
		get
		{
			return (AttributeStore.FindAttribute(NewAttributes, typeof(DisplayNameAttribute)) as DisplayNameAttribute)
				?.DisplayName ?? base.DisplayName;
		}
	}

	/// <summary>
	/// Indicates whether this member is browsable.
	/// </summary>
	public override bool IsBrowsable
	{
		get
		{
			// Browsable is null-propagated to bool?, so when the attribute is missing the base
			// value is used.
			return (AttributeStore.FindAttribute(NewAttributes, typeof(BrowsableAttribute)) as BrowsableAttribute)
				?.Browsable is bool value
				? value
				: base.IsBrowsable;
		}
	}

	/// <summary>
	/// Indicates whether this property's value is localizable.
	/// </summary>
	public override bool IsLocalizable
	{
		get
		{
			var attribute =
				AttributeStore.FindAttribute(NewAttributes, typeof(LocalizableAttribute)) as LocalizableAttribute;
			return attribute is not null
				? LocalizableAttribute.Yes.Equals(attribute)
				: base.IsLocalizable;
		}
	}

	/// <summary>
	/// Indicates whether this member is read-only.
	/// </summary>
	public override bool IsReadOnly
	{
		get
		{
			var attribute =
				AttributeStore.FindAttribute(NewAttributes, typeof(ReadOnlyAttribute)) as ReadOnlyAttribute;
			return attribute is not null ? ReadOnlyAttribute.Yes.Equals(attribute) : base.IsReadOnly;
		}
	}

	/// <summary>
	/// Gets an editor of the specified type.
	/// </summary>
	public override object GetEditor(Type editorBaseType)
	{
		// Editors are cached in two parallel arrays that are searched linearly. A hit returns the
		// stored entry, even a null one, without scanning the attributes again.
		object found = null;

		// Cache Lookup
		if (_editorTypes is not null)
			for (int i = 0; i < _editorCount; i++)
				if (_editorTypes[i] == editorBaseType)
					return _editors[i];

		// Scan the attributes
		foreach (var attribute in NewAttributes)
			if (attribute is EditorAttribute editorAttribute)
			{
				// Only the first EditorAttribute whose base type matches and whose editor type
				// resolves is instantiated; any later ones are ignored.
				var type = GetTypeFromName(editorAttribute.EditorBaseTypeName);
				if (editorBaseType == type)
				{
					var editorType = GetTypeFromName(editorAttribute.EditorTypeName);
					if (editorType is not null)
					{
						found = CreateInstance(editorType);
						break;
					}
				}
			}

		found ??= base.GetEditor(editorBaseType);

		#region Save in cache

		// Grow the cache if it's undersized
		_editorTypes ??= new Type[5];
		_editors ??= new object[5];

		// The arrays start with 5 slots and double when full, so caching a sixth base type grows
		// them to 10.
		if (_editorCount >= _editorTypes.Length)
		{
			var newEditorTypes = new Type[_editorTypes.Length * 2];
			var newEditors = new object[_editors.Length * 2];
			Array.Copy(_editorTypes, newEditorTypes, _editorTypes.Length);
			Array.Copy(_editors, newEditors, _editors.Length);
			_editorTypes = newEditorTypes;
			_editors = newEditors;
		}

		// Add to the cache
		_editorTypes[_editorCount] = editorBaseType;
		_editors[_editorCount++] = found;

		#endregion

		return found;
	}

	[CanBeNull]
	[ItemCanBeNull]
	private Type[] _editorTypes;

	[CanBeNull]
	[ItemCanBeNull]
	private object[] _editors;

	private int _editorCount;

	/// <summary>
	/// The attribute arrays, the provider and the value delegate must be the same instances or both
	/// null. A copy made with the converting constructor has no remembered value, so it equals its
	/// source only while the source has none either.
	/// </summary>
	protected bool Equals([NotNull] AttributeBasedPropertyDescriptor other)
	{
		return base.Equals(other)
		       && Equals(_newAttributes, other._newAttributes)
		       && ReferenceEquals(_newAttributesProvider, other._newAttributesProvider)
		       && ReferenceEquals(_valueProvider, other._valueProvider)
		       && Equals(_value, other._value);
	}

	/// <summary>
	/// New attribute collection
	/// </summary>
	[NotNull]
	[ItemNotNull]
	protected virtual Attribute[] NewAttributes
	{
		get
		{
			if ((_newAttributesProvider is null) && (_newAttributes is null))
				return Array.Empty<Attribute>();

			// Unlike Attributes, this leaves out the wrapped descriptor's attributes, which is
			// what lets each override above fall back to the base member.
			return AttributeStore.MergeAttributes(_newAttributesProvider?.GetAttributes(GetValue()), _newAttributes, null);
		}
	}

	[CanBeNull]
	private object GetValue() => _value is not null ? _value.Value : _valueProvider();
}
