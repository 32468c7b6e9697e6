#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.BaseLib.ObjectSpace.Internal
{
#region Internal class LeafFrontEndConverter

/// <summary>
/// Converts <see cref="LeafFrontEnd"/> objects from one representation to another.
/// </summary>
internal class LeafFrontEndConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert an object to the given destination type using the context.
    /// </summary>
    /// <param name="context">Description of the context.</param>
    /// <param name="destinationType">Type to convert to.</param>
    /// <returns>
    /// <b>true</b> if this converter can perform the conversion; otherwise, <b>false</b>.
    /// </returns>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        // Reporting InstanceDescriptor support lets the designer generate constructor code for a
        // leaf instead of serializing its properties.
        if (destinationType == typeof(InstanceDescriptor))
        {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture
    /// information.
    /// </summary>
    /// <param name="context">Description of the context.</param>
    /// <param name="culture">Culture information.</param>
    /// <param name="value">Value to be converted.</param>
    /// <returns>
    /// Converted value (object).
    /// </returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // If the value can be treated as a string, and is null or empty, we consider it an empty object.
        var valueAsString = value as string;
        // Only an empty string gives a new unnamed leaf; a null value is not a string here and
        // goes to the base converter.
        if (valueAsString != null && String.IsNullOrEmpty(valueAsString))
        {
            // Return an empty object in this case...
            return new LeafFrontEnd();
        }

        // Non-empty strings and other types use the base behaviour, which does not parse a name
        // from text.
        return base.ConvertFrom(context, culture, value);

    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture
    /// information.
    /// </summary>
    /// <param name="context">Description of the context.</param>
    /// <param name="culture">Culture information.</param>
    /// <param name="value">Value to be converted.</param>
    /// <param name="destinationType">Destination type.</param>
    /// <returns>
    /// Converted value (object).
    /// </returns>
    [System.Security.SecuritySafeCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override object ConvertTo(
        [CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
        Type destinationType)
    {
        // Incoming value can be null, which should be handled by the destination type being a string.

        // Can use 'as' in this case.
        var leafFrontEnd = value as LeafFrontEnd;

        // Make sure we are dealing with the correct type.
        if (value != null && leafFrontEnd == null)
        {
            // Any non-null value that is not a leaf is rejected before the destination type is
            // considered.
            throw new ArgumentException(
                String.Format(CultureInfo.CurrentCulture,
                    Resource1.LeafFrontEndConverter_ConvertTo_NotALeafFrontEnd, value.GetType()),
                "value");
        }

        // If destination type is InstanceDescriptor, ...
        if (destinationType == typeof(InstanceDescriptor))
        {
            // Verify the value...
            if (value == null)
            {
                // Only valid destination type is a string in this case
                return String.Empty;
            }

            // Return the code of the constructor, however, need to ignore serialized name...
            if (String.IsNullOrEmpty(leafFrontEnd.Name))
            {
                // An empty name maps to the parameterless constructor, so the generated code is
                // new LeafFrontEnd() and carries no back-end.
                ConstructorInfo constructorInfo = typeof(LeafFrontEnd).GetConstructor(Type.EmptyTypes);
                return new InstanceDescriptor(constructorInfo, new object[0]);
            }
            else
            {
                // A named leaf is rebuilt through the string constructor, for example name "Item"
                // gives new LeafFrontEnd("Item"); the back-end is not part of the generated code.
                ConstructorInfo constructorInfo =
                    typeof(LeafFrontEnd).GetConstructor(new[] { typeof(string) });
                return new InstanceDescriptor(constructorInfo, new object[] { leafFrontEnd.Name });
            }

        }

        // ... otherwise, let the base class handle it...
        return base.ConvertTo(context, culture, value, destinationType);

    }

}

#endregion // Internal class LeafFrontEndConverter

}
