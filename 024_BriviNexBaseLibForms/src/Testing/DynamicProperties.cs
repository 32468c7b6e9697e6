using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{

[TypeConverter(typeof(ExpandableObjectConverter))]
internal class DynamicProperties : ICustomTypeDescriptor
{
	[NotNull]
	private readonly List<PropertyDescriptor> _properties = new List<PropertyDescriptor>();

	///<summary>
	/// Gets the number of properties. This property is read-only.
	///</summary>
	public int Count
	{
		get { return _properties.Count; }
	}

	///<summary>
	/// Associated component.
	///</summary>
	[CanBeNull]
	public object Component {get; set;}

	///<summary>
	/// Gets or sets the displayed value.
	/// Property <see cref="DisplayValueAsPropertyList">DisplayValueAsPropertyList</see> must be set to False in order
	/// to have the value used by method <see cref="ToString">ToString</see>.
	///</summary>
	[CanBeNull]
	public string DisplayValue {get; set;}

	///<summary>
	/// Whether the values of the properties should be listed instead of using property <see cref="DisplayValue">DisplayValue</see>.
	/// </summary>
	public bool DisplayValueAsPropertyList {get; set;}

	///<summary>
	/// Adds a property.
	///</summary>
	///<param name="property">
	/// A PropertyDescriptor.
	///</param>
	///<returns>
	/// The added PropertyDescriptor.
	///</returns>
	[NotNull]
	public PropertyDescriptor AddProperty([NotNull] PropertyDescriptor property)
	{
		if (property == null)
			throw new ArgumentNullException("property");
		_properties.Add(property);
		return property;
	}

	///<summary>
	/// Adds multiple properties.
	///</summary>
	///<param name="properties">
	/// A collection of PropertyDescriptors to be added.
	///</param>
	public void AddProperties([NotNull] IEnumerable<PropertyDescriptor> properties)
	{
		if (properties == null)
			throw new ArgumentNullException("properties");
		// No duplicate or null check is made here, unlike AddProperty, so null entries in the
		// sequence are stored as given.
		_properties.AddRange(properties);
	}

	///<summary>
	/// Removes all properties.
	///</summary>
	public void RemoveAllProperties()
	{
		_properties.Clear();
	}

	///<summary>
	/// Removes a property specified by its name.
	///</summary>
	///<param name="name">
	/// A string specifying the name of the property.
	///</param>
	///<returns>
	/// Whether the property was found and removed.
	///</returns>
	public bool RemoveProperty([NotNull, LocalizationRequired(false)] string name)
	{
		if (name == null)
			throw new ArgumentNullException("name");
		PropertyDescriptor property = FindProperty(name);
		// Only the first property with the given name is removed; a missing name returns false
		// without throwing.
		return (property != null) ? _properties.Remove(property) : false;
	}

	///<summary>
	/// Removes the first property.
	///</summary>
	///<remarks>
	///<note type="caution">
	/// If the Property Browser attempts to view the selected component after this method is called,
	/// an exception will be thrown. Use this method only on objects whose component list is fixed.
	///</note>
	///</remarks>
	public void RemoveFirstProperty()
	{
		// Throws ArgumentOutOfRangeException when no property is left; callers must check Count
		// first.
		_properties.RemoveAt(0);
	}

	///<summary>
	/// Finds a property specified by its name.
	///</summary>
	///<param name="name">
	/// A string specifying the name of the property.
	///</param>
	///<returns>
	/// The PropertyDescriptor if found; 'null' otherwise.
	///</returns>
	[CanBeNull]
	public PropertyDescriptor FindProperty([NotNull, LocalizationRequired(false)] string name)
	{
		if (name == null)
			throw new ArgumentNullException("name");
		foreach (PropertyDescriptor property in _properties)
		{
			Contract.Assert(property != null);
			// Ordinal, case-sensitive match; with duplicate names only the first added descriptor
			// is found.
			if (string.Equals(property.Name, name))
				return property;
		}
		return null;
	}

	///<summary>
	/// Returns a string that represents this object.
	///</summary>
	///<returns>
	/// A string that represents this object.
	///</returns>
	public override string ToString()
	{
		// ReSharper disable BadBracesSpaces
		if (DisplayValueAsPropertyList)
		{
			// Builds a comma-separated list of values in insertion order; with no properties the
			// result is an empty string, not DisplayValue.
			string text = "";
			foreach (PropertyDescriptor property in _properties)
			{
				Contract.Assert(property != null);
				// Values are read from Component when set, otherwise from this instance, which is
				// the owner that GetPropertyOwner reports.
				object value = property.GetValue(Component ?? this);
				string description = (value == null) ? "null" : value.ToString();
				if (text.Length == 0)
					text = description;
				else
					text += ", " + description;
			}
			return text;
		}
		else
			return DisplayValue ?? base.ToString();
		// ReSharper restore BadBracesSpaces
	}

	#region ICustomTypeDescriptor Members

	[NotNull]
	public AttributeCollection GetAttributes()
	{
		// The true argument bypasses this custom descriptor, so only the static type metadata is
		// returned, which avoids recursing into this class.
		return TypeDescriptor.GetAttributes(this, true);
	}

	[NotNull]
	public string GetClassName()
	{
		return TypeDescriptor.GetClassName(this, true);
	}

	[NotNull]
	public string GetComponentName()
	{
		return TypeDescriptor.GetComponentName(this, true);
	}

	[NotNull]
	public TypeConverter GetConverter()
	{
		return TypeDescriptor.GetConverter(this, true);
	}

	public EventDescriptor GetDefaultEvent()
	{
		return TypeDescriptor.GetDefaultEvent(this, true);
	}

	public PropertyDescriptor GetDefaultProperty()
	{
		// No default property, so the grid selects nothing by default.
		return null;
	}

	[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
	[CanBeNull]
	public object GetEditor(Type editorBaseType)
	{
		return TypeDescriptor.GetEditor(this, editorBaseType, true);
	}

	[NotNull]
	public EventDescriptorCollection GetEvents()
	{
		return TypeDescriptor.GetEvents(this, true);
	}

	[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId="0#")]
	[NotNull]
	public EventDescriptorCollection GetEvents(Attribute[] attributes)
	{
		return TypeDescriptor.GetEvents(this, attributes, true);
	}

	[CanBeNull]
	public PropertyDescriptorCollection GetProperties()
	{
		// An empty filter is passed, and the overload ignores filters anyway, so every stored
		// descriptor is always listed.
		return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
	}

	[NotNull]
	public PropertyDescriptorCollection GetProperties([CanBeNull] Attribute[] attributes)
	{
		// A snapshot array is taken, so later adds or removes do not change a collection already
		// handed out.
		return new PropertyDescriptorCollection(_properties.ToArray());
	}

	[NotNull]
	public object GetPropertyOwner([CanBeNull] PropertyDescriptor pd)
	{
		return this;
	}

	#endregion

	[ContractInvariantMethod]
	private void ObjectInvariant()
	{
		Contract.Invariant(_properties != null);
	}
}
}
