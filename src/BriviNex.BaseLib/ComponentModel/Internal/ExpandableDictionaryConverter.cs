using System;
using System.ComponentModel;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// A type converter which allows item properties to be shown as if they were properties of the dictionary object;
/// the property editor will not request the number sign (#) in front of the dictionary item.
/// </summary>
internal class ExpandableDictionaryConverter : CollectionConverter
{
    /// <summary>
    /// Returns a collection of properties for the type of object specified by the value parameter,
    /// using the specified context and attributes.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="value">An <see cref="Object"/> that specifies the type of object for which to get properties.</param>
    /// <param name="attributes">An array of type <see cref="Attribute" /> that is used as a filter.</param>
    [ItemNotNull]
    public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
        // The value is not checked here; TypeDescriptor.GetProvider throws ArgumentNullException
        // for null.
        ICustomTypeDescriptor descriptor = TypeDescriptor.GetProvider(value).GetTypeDescriptor(value);
        if (descriptor != null)
            return new ExpandableDictionaryTypeDescriptor(descriptor, value).GetProperties(attributes);
        return PropertyDescriptorCollection.Empty;
    }

    /// <summary>
    /// Gets a value indicating whether this object supports properties.
    /// </summary>
    /// <param name="context"></param>
    /// <returns><b>true</b> if <see cref="TypeConverter.GetProperties(object)" /> should be called to find the properties of this object; otherwise, <b>false</b>.</returns>
    public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
    {
        // Always true, so the grid offers expansion even for an empty dictionary.
        return true;
    }
}
}
