/*
 * Wraps an optional existing type-descriptor filter service so that chosen properties of a
 * component show up as read-only. Attribute and event filtering pass straight to the wrapped
 * service. FilterProperties first lets the wrapped service filter, then replaces descriptors in
 * the properties dictionary for each configured name. A null name list wraps the property in
 * ReadOnlyPropertyDescriptor, and a list wraps it in ReadOnlySubPropertiesPropertyDescriptor,
 * which passes the names to a ReadOnlyPropertiesTypeConverter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Design
{

internal class ReadOnlyPropertiesTypeDescriptorFilterService : System.ComponentModel.Design.ITypeDescriptorFilterService
{
    [CanBeNull]
    private readonly System.ComponentModel.Design.ITypeDescriptorFilterService _originalTypeDescriptorFilterService;

    /// <summary>
    /// Maps a property name to the names of its sub-properties to lock. A null value means the
    /// property itself is wrapped, rather than only its sub-properties.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    private readonly Dictionary<string, IEnumerable<string>> _propertyNamesWithReadOnlySubPropertyNames;

    public ReadOnlyPropertiesTypeDescriptorFilterService([CanBeNull] System.ComponentModel.Design.ITypeDescriptorFilterService originalTypeDescriptorFilterService, [ElementsCanBeNull] [NotNull] Dictionary<string, IEnumerable<string>> propertyNamesWithReadOnlySubPropertyNames)
    {
        _originalTypeDescriptorFilterService = originalTypeDescriptorFilterService;
        _propertyNamesWithReadOnlySubPropertyNames = propertyNamesWithReadOnlySubPropertyNames;
    }

    public bool FilterAttributes(IComponent component, System.Collections.IDictionary attributes)
    {
        // The default, if the original service is null, is to return "true".
        var result = _originalTypeDescriptorFilterService?.FilterAttributes(component, attributes) ?? true;

        return result;
    }

    public bool FilterEvents(IComponent component, System.Collections.IDictionary events)
    {
        // The default, if the original service is null, is to return "true".
        var result = _originalTypeDescriptorFilterService?.FilterEvents(component, events) ?? true;

        return result;
    }

    public bool FilterProperties(IComponent component, System.Collections.IDictionary properties)
    {
        // The default, if the original service is null, is to return "true".
        var result = _originalTypeDescriptorFilterService?.FilterProperties(component, properties) ?? true;

        // Without a "properties" dictionary there is nothing to filter
        if (properties == null)
            return result;

        // A configured name is skipped if it is not in the dictionary or its value is not a
        // PropertyDescriptor, so names of properties the component lacks do nothing.
        foreach (KeyValuePair<string, IEnumerable<string>> entry in _propertyNamesWithReadOnlySubPropertyNames)
        {
            // Key
            string propertyName = entry.Key;
            if (propertyName == null)
                continue;

            // Check whether such a property exists
            if (!(properties[propertyName] is PropertyDescriptor originalDescriptor))
                continue;
            
            IEnumerable<string> readOnlySubPropertyNames = entry.Value;
            if (readOnlySubPropertyNames == null)
                properties[propertyName] = new ReadOnlyPropertyDescriptor(originalDescriptor, component, null, true, false);
            else
                properties[propertyName] = new ReadOnlySubPropertiesPropertyDescriptor(originalDescriptor, readOnlySubPropertyNames);
        }
        
        // The returned flag comes only from the wrapped service, or is true when there is none;
        // the replacements made above never change it.
        return result;
    }
}

}
