using System.Collections;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Presents a dictionary to a property grid: each entry is shown as a property named by its key.
/// </summary>
[ComVisible(false)]
public class DictionaryPropertyGridAdapter : ICustomTypeDescriptor
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DictionaryPropertyGridAdapter"/> class.
	/// </summary>
	/// <param name="dictionary">The dictionary. Its entries are read and written live.</param>
	public DictionaryPropertyGridAdapter([NotNull, ItemCanBeNull] IDictionary dictionary)
	{
		Dictionary = Always.PassThroughNonNull(dictionary, nameof(dictionary));
	}

	/// <summary>
	/// Gets the dictionary presented.
	/// </summary>
	[NotNull, ItemCanBeNull]
	public IDictionary Dictionary { get; }

	/// <summary>
	/// Gets or sets whether the entries are shown read-only.
	/// </summary>
	public bool ReadOnly { get; set; }

	/// <inheritdoc />
	public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);

	/// <inheritdoc />
	public string GetClassName() => TypeDescriptor.GetClassName(Dictionary, true);

	/// <inheritdoc />
	public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);

	/// <inheritdoc />
	public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);

	/// <inheritdoc />
	public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);

	/// <inheritdoc />
	public PropertyDescriptor? GetDefaultProperty() => null;

	/// <inheritdoc />
	public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);

	/// <inheritdoc />
	public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);

	/// <inheritdoc />
	public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);

	/// <inheritdoc />
	public PropertyDescriptorCollection GetProperties() => GetProperties(null);

	/// <inheritdoc />
	public PropertyDescriptorCollection GetProperties(Attribute[]? attributes)
	{
		var properties = new List<PropertyDescriptor>();
		foreach (DictionaryEntry entry in Dictionary)
			properties.Add(new DictionaryPropertyDescriptor(Dictionary, entry.Key, ReadOnly));
		return new PropertyDescriptorCollection(properties.ToArray());
	}

	/// <inheritdoc />
	public object GetPropertyOwner(PropertyDescriptor pd) => Dictionary;
}
