using System.Collections;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

#region Class ExpandableCollectionTypeDescriptor

/// <summary>
/// The expandable collection type descriptor.
/// </summary>
internal class ExpandableCollectionTypeDescriptor : CustomTypeDescriptor
{

#region Construction

/// <summary>
/// Initializes a new instance of the <see cref="ExpandableCollectionTypeDescriptor"/> class.
/// </summary>
/// <param name="parent"> The parent. </param>
/// <param name="instance"> The instance. </param>
public ExpandableCollectionTypeDescriptor([NotNull] ICustomTypeDescriptor parent, [CanBeNull] object instance)
    : base(Check.PassThroughNonNull(parent, nameof(parent)))
{
    // The parent is non-null after the check in the base call. The instance may be null, which
    // produces an empty collection.
    _parent = parent;
    _instance = instance;
}

#endregion // Construction

/// <summary>
/// Returns the property descriptors for the items of the object represented by this instance.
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
/// Returns the property descriptors for the items of the object represented by this instance.
/// </summary>
/// <param name="attributes"> An array of attributes to use as a filter. This can be null.</param>
/// <returns>
/// An array of type <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> containing the descriptors
/// for the collection items.
/// </returns>
[CanBeNull]
[ItemNotNull]
public override PropertyDescriptorCollection GetProperties([CanBeNull, ItemNotNull] Attribute[]? attributes)
{
    // Descriptors are built from the instance as it is at call time. Items added or removed later
    // are not reflected until this is called again.
    switch (_instance)
    {
        // Must precede the IList case. A multidimensional Array also implements IList, but its
        // single-int indexer throws for rank above 1.
        case Array array
        when array.Rank > 1:
            var propertyDescriptorList = new ArrayList();
            // Each index is a long array holding one entry per dimension, so one descriptor is
            // created for every element.
            foreach (long[] index in array.LongSequenceOfIndices())
            {
                var propertyDescriptor = new ArrayPropertyDescriptor(array, index, attributes: null, readOnly: false);
                propertyDescriptorList.Add(propertyDescriptor);
            }
            return new PropertyDescriptorCollection((PropertyDescriptor[])propertyDescriptorList.ToArray(typeof(PropertyDescriptor)));

        // One-dimensional arrays land here and are addressed by a single int position.
        case IList collection:
            var propertyDescriptorList1 = new ArrayList();
            // The count is read once. A list that changes size during the loop still yields the
            // original number of descriptors.
            int count = collection.Count;
            for (int index = 0; index < count; index++)
            {
                var propertyDescriptor = new CollectionPropertyDescriptor(collection, index, attributes: null, readOnly: false);
                propertyDescriptorList1.Add(propertyDescriptor);
            }
            return new PropertyDescriptorCollection((PropertyDescriptor[])propertyDescriptorList1.ToArray(typeof(PropertyDescriptor)));

        default:
            // Anything that is neither an array nor an IList has no expandable items.
            return PropertyDescriptorCollection.Empty;
    }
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

#endregion // class ExpandableCollectionTypeDescriptor

}
