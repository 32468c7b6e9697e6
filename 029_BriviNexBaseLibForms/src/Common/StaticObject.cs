/*
 * Lets a property grid, or anything else using the component-model type descriptor, show a set of
 * properties that is put together at run time. DynamicProperties implements ICustomTypeDescriptor
 * over a list of PropertyDescriptor objects, which are added and removed through its methods. When
 * properties are asked for, it answers with a copy of that list. It reports no attributes, no
 * events and no default property, and it reports itself as the owner of every property.
 * StaticObject derives from it and adds a constructor that takes a type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{
[TypeConverter(typeof(ExpandableObjectConverter))]
// ReSharper disable once UnusedMember.Local
internal class StaticObject : DynamicProperties
{
    #region Constructor

    /// <summary>
    /// Only checks that the type is not null.
    /// </summary>
    public StaticObject([NotNull] Type type)
    {
        ContractUtils.RequiresNotNull(type, "type");
    }
    #endregion
}

[TypeConverter(typeof(ExpandableObjectConverter))]
internal partial class DynamicProperties : ICustomTypeDescriptor
{
    /// <summary>
    /// Counts every descriptor in the list, including several with the same name, since AddProperty
    /// does not check names.
    /// </summary>
    public int Count
    {
        get
        {
            return _properties.Count;
        }
    }

    [CanBeNull]
    public object Component { get; set; }

    [CanBeNull]
    public string DisplayValue { get; set; }

    public bool DisplayValueAsPropertyList { get; set; }

    /// <summary>
    /// Appends without checking for duplicates. The same descriptor is returned so a caller can add
    /// it and keep using it in one expression.
    /// </summary>
    [NotNull]
    public PropertyDescriptor AddProperty([NotNull] PropertyDescriptor property)
    {
        ContractUtils.RequiresNotNull(property, "property");
        ContractUtils.EnsuresNotNullResult<PropertyDescriptor>();

        _properties.Add(property);
        return property;
    }

    /// <summary>
    /// Each item goes through AddProperty, so a null element fails that check after the earlier
    /// items have already been added.
    /// </summary>
    public void AddProperties([NotNull] IEnumerable<PropertyDescriptor> properties)
    {
        ContractUtils.RequiresNotNull(properties, "properties");

        foreach (var property in properties)
        {
            AddProperty(property);
        }
    }

    public void RemoveAllProperties()
    {
        _properties.Clear();
    }

    /// <summary>
    /// Removes only the entry at the index FindPropertyIndex returns; a -1 result means no match
    /// and gives false.
    /// </summary>
    public bool RemoveProperty([NotNull][LocalizationRequired(false)] string name)
    {
        ContractUtils.RequiresNotNull(name, "name");

        var index = FindPropertyIndex(name);
        if (index == -1)
        {
            return false;
        }
        _properties.RemoveAt(index);
        return true;
    }

    /// <summary>
    /// On an empty list, List.RemoveAt(0) throws ArgumentOutOfRangeException.
    /// </summary>
    public void RemoveFirstProperty()
    {
        _properties.RemoveAt(0);
    }

    /// <summary>
    /// Returns null instead of throwing when no property has the name.
    /// </summary>
    [CanBeNull]
    public PropertyDescriptor FindProperty([NotNull][LocalizationRequired(false)] string name)
    {
        ContractUtils.RequiresNotNull(name, "name");

        var propertyIndex = FindPropertyIndex(name);
        return (propertyIndex == -1 ? null : _properties[propertyIndex]);
    }

    [NotNull]
    public AttributeCollection GetAttributes()
    {
        ContractUtils.EnsuresNotNullResult<AttributeCollection>();
        return new AttributeCollection(new Attribute[] { });
    }

    [NotNull]
    public string GetClassName()
    {
        ContractUtils.EnsuresNotNullResult<string>();
        return "DynamicProperties";
    }

    [NotNull]
    public string GetComponentName()
    {
        ContractUtils.EnsuresNotNullResult<string>();
        return "DynamicProperties";
    }

    /// <summary>
    /// Passing true for noCustomTypeDesc makes TypeDescriptor ignore this ICustomTypeDescriptor
    /// implementation, so the lookup does not call back into this method.
    /// </summary>
    [NotNull]
    public TypeConverter GetConverter()
    {
        ContractUtils.EnsuresNotNullResult<TypeConverter>();
        return TypeDescriptor.GetConverter(this, true);
    }

    public EventDescriptor GetDefaultEvent()
    {
        return TypeDescriptor.GetDefaultEvent(this, true);
    }

    /// <summary>
    /// Null means no property is selected by default when the object is shown.
    /// </summary>
    public PropertyDescriptor GetDefaultProperty()
    {
        return null;
    }

    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
    [CanBeNull]
    public object GetEditor(Type editorBaseType)
    {
        return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    [NotNull]
    public EventDescriptorCollection GetEvents()
    {
        ContractUtils.EnsuresNotNullResult<EventDescriptorCollection>();
        return new EventDescriptorCollection(new EventDescriptor[] { });
    }

    /// <summary>
    /// The attribute filter is ignored and an empty collection is always returned.
    /// </summary>
    [NotNull]
    [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
        ContractUtils.EnsuresNotNullResult<EventDescriptorCollection>();
        return new EventDescriptorCollection(new EventDescriptor[] { });
    }

    [CanBeNull]
    public PropertyDescriptorCollection GetProperties()
    {
        return GetProperties(new Attribute[] {});
    }

    /// <summary>
    /// The attribute filter is ignored. ToArray copies the list, so adding or removing properties
    /// later does not change a collection that was already returned.
    /// </summary>
    [NotNull]
    public PropertyDescriptorCollection GetProperties([CanBeNull] Attribute[] attributes)
    {
        ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
        return new PropertyDescriptorCollection(_properties.ToArray());
    }

    /// <summary>
    /// Every descriptor, or null, maps to this object, so descriptors read and write values against
    /// it.
    /// </summary>
    [NotNull]
    public object GetPropertyOwner([CanBeNull] PropertyDescriptor pd)
    {
        ContractUtils.EnsuresNotNullResult<object>();
        return this;
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    private void ObjectInvariant()
    {
        Contract.Invariant(_properties != null);
    }

    [NotNull]
    private readonly List<PropertyDescriptor> _properties = new List<PropertyDescriptor>();
}

}
