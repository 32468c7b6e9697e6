using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net;
using BriviNexBaseLibAnnotations = BriviNex.BaseLib.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Converts the <see cref="BriviNex.BaseLib.Net.EndpointDescriptor"/> type to and from various other representations, and provides additional
/// capabilities for the type (such as expandable listing of property values in Visual Studio environment).
/// </summary>
class EndpointDescriptorConverter : ExpandableObjectConverter
{

/// <summary>
/// Converts the given object to the type of this converter, using the specified context and culture information.
/// </summary>
/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
/// <param name="culture">The <see cref="T:System.Globalization.CultureInfo" /> to use as the current culture.</param>
/// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
/// <returns>
/// The converted object. If <paramref name="culture" /> is null, the
/// <see cref="T:System.Globalization.CultureInfo" /> that is being used by the thread that calls
/// this method is used.
/// </returns>
/// <exception cref="System.NotSupportedException">The conversion cannot be performed.</exception>
[MLA.Ignore]
public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
{
    // Only the exact empty string is handled here. Null, whitespace and any other text go to the
    // base converter, which rejects strings with a NotSupportedException.
    if (value is string s)
    {
        // An empty string produces a fresh EndpointDescriptor built with its default constructor
        // instead of an error.
        if (s == "")
            return new EndpointDescriptor();
    }
    return base.ConvertFrom(context, culture, value);
}

}

} // namespace BriviNex.BaseLib.Internal
