using System.Collections;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

#region Class ExpandableDictionaryTypeDescriptor

/// <summary>
/// The expandable dictionary type descriptor.
/// </summary>
internal class ExpandableDictionaryTypeDescriptor : CustomTypeDescriptor
{

#region Construction

/// <summary>
/// Initializes a new instance of the <see cref="ExpandableDictionaryTypeDescriptor"/> class.
/// </summary>
/// <param name="parent"> The parent. </param>
/// <param name="instance"> The instance. </param>
public ExpandableDictionaryTypeDescriptor([NotNull] ICustomTypeDescriptor parent, [CanBeNull] object instance)
    : base(Check.PassThroughNonNull(parent, nameof(parent)))
{
    // The parent is checked by the base call. A null or non-dictionary instance is allowed and
    // yields no entries.
    _parent = parent;
    _instance = instance;
}

#endregion // Construction

/// <summary>
/// Returns the property descriptors for the entries of the object represented by this instance.
/// </summary>
/// <returns>
/// An array of type <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> containing the descriptors
/// for the collection items.
/// </returns>
[CanBeNull]
[ItemNotNull]
public override PropertyDescriptorCollection GetProperties()
{
    return GetProperties(null);
}

/// <summary>
/// Returns the property descriptors for the entries of the object represented by this instance.
/// </summary>
/// <param name="attributes"> An array of attributes to use as a filter. This can be null.</param>
/// <returns>
/// An array of type <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> containing the descriptors
/// for the collection items.
/// </returns>
[CanBeNull]
[ItemNotNull]
public override PropertyDescriptorCollection GetProperties([CanBeNull, ItemNotNull] Attribute[] attributes)
{
    // Only IDictionary is expanded. A generic dictionary that does not implement the non-generic
    // IDictionary falls through to the empty collection.
    if (_instance is IDictionary dictionary)
    {
        var propertyDescriptorList = new ArrayList();
        // Each entry's key is captured now. The descriptors address entries by key, not by
        // position.
        foreach (DictionaryEntry dictionaryEntry in dictionary)
        {
            var key = dictionaryEntry.Key;
            var propertyDescriptor = new DictionaryPropertyDescriptor(dictionary, key, attributes: null, readOnly: false);
            propertyDescriptorList.Add(propertyDescriptor);
        }
        // The descriptors appear in the order the dictionary enumerates its entries.
        return new PropertyDescriptorCollection((PropertyDescriptor[])propertyDescriptorList.ToArray(typeof(PropertyDescriptor)));
    }

    // A null or non-dictionary instance yields no properties.
    return PropertyDescriptorCollection.Empty;
}

#region Private Fields

/// <summary>
/// The parent type descriptor.
/// </summary>
[NotNull]
private readonly ICustomTypeDescriptor? _parent;

/// <summary>
/// The instance being browsed.
/// </summary>
[CanBeNull]
private readonly object? _instance;

#endregion // Private Fields

#region Object Invariant

/// <summary>
/// Defines the object invariant.
/// </summary>
[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion // Object Invariant

}

#endregion // class ExpandableDictionaryTypeDescriptor

}
