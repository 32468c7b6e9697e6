using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// Represents a type converter that exposes public fields and properties of a structure as element properties
/// of that structure.
/// </summary>
/// <remarks>
/// The converter uses reflection to get all public fields and properties of a structure.
/// </remarks>
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[HostProtectionAttribute(SecurityAction.LinkDemand, SharedState = true)]
public class ExpandableStructConverter : TypeConverter
{
    /// <summary>
    /// Returns a collection of properties for the type of array specified by the value parameter,
    /// using the specified context and attributes.
    /// </summary>
    /// <param name="context">A type descriptor through which additional context can be provided.</param>
    /// <param name="value"> An <see cref="Object"/> that specifies the type of array for which to get properties.</param>
    /// <param name="attributes">An array of type <see cref="Attribute" /> that is used as a filter.</param>
    [ItemNotNull]
    public override PropertyDescriptorCollection GetProperties([CanBeNull] ITypeDescriptorContext context, object value, [ItemNotNull] Attribute[] attributes)
    {
        Always.RequiresNotNull(value, nameof(value));
        Always.RequiresAllNotNull(attributes, nameof(attributes));

        // Becomes true when the structure is the inspected object itself, or when its property
        // marks children editable; the negation is passed on.
        bool removeSpecial = false;
        if (context != null)
        {
            // This is a reference comparison, so a boxed structure matches only when it is the
            // very same box.
            if (context.Instance != null && context.Instance == value)
                removeSpecial = true;
            else
            {
                PropertyDescriptor propertyDescriptor = context.PropertyDescriptor;
                if (propertyDescriptor != null)
                {
                    // Only the first EditableChildPropertiesAttribute is considered.
                    EditableChildPropertiesAttribute editableChildPropertiesAttribute = propertyDescriptor.Attributes
                        .OfType<EditableChildPropertiesAttribute>().FirstOrDefault();
                    if (editableChildPropertiesAttribute != null)
                        if (editableChildPropertiesAttribute.ChildEditable)
                            removeSpecial = true;
                }
            }
        }

        // Members come from the value's runtime type, not from the property's declared type.
        return PropertyDescriptorUtilities.GetInstancePropertiesAndFields(value.GetType(), attributes, !removeSpecial);
    }

    /// <summary>
    /// Gets a value indicating whether this object supports properties.
    /// </summary>
    /// <param name="context"></param>
    /// <returns><b>true</b> if <see cref="TypeConverter.GetProperties(object)" /> should be called to find the properties of this object; otherwise, <b>false</b>.</returns>
    public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
    {
        // Without a context the structure is never expanded.
        if (context == null)
            return false;

        Type contextType = context.GetType();

        // Check for GridItem context
        if (contextType.GetProperty("GridItemType") != null)
        {
            // A grid item is recognised by reflection on a GridItemType property. For such an
            // item, no expansion is offered when its value is null or is itself a
            // PropertyDescriptor. Any other context always expands.
            object value = contextType.GetProperty("Value")?.GetValue(context);
            if (value == null)
                return false;
            if (value is PropertyDescriptor)
                return false;
        }
        return true;
    }
}
}
