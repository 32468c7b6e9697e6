using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// A type converter which allows item properties to be shown as if they were properties of the collection object;
/// the property editor will not request the number sign (#) in front of the collection item.
/// </summary>
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ExpandableCollectionConverter : CollectionConverter
{
    /// <summary>
    /// Returns a collection of properties for the type of array specified by the value parameter,
    /// using the specified context and attributes.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="value">An <see cref="Object"/> that specifies the type of array for which to get properties.</param>
    /// <param name="attributes">An array of type <see cref="Attribute" /> that is used as a filter.</param>
    [ItemNotNull]
    public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
        Always.RequiresNotNull(value, nameof(value));

        // The descriptor comes from the value's own provider, so per-instance providers are
        // honoured. The wrapper then exposes the items as properties.
        ICustomTypeDescriptor descriptor = TypeDescriptor.GetProvider(value).GetTypeDescriptor(value);
        if (descriptor != null)
            return new ExpandableCollectionTypeDescriptor(descriptor, value).GetProperties(attributes);
        // With no descriptor there is nothing to expand, so no sub-items are shown.
        return PropertyDescriptorCollection.Empty;
    }

    /// <summary>
    /// Gets a value indicating whether this object supports properties.
    /// </summary>
    /// <param name="context"></param>
    /// <returns><b>true</b> if <see cref="TypeConverter.GetProperties(Object)" /> should be called to find the properties of this object; otherwise, <b>false</b>.</returns>
    public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
    {
        // Always true, so the grid offers expansion even for an empty collection.
        return true;
    }
}
}
