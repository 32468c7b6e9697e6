using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Converts the <see cref="BriviNex.BaseLib.Net.ObjectDescriptor"/> type to and from various other representations, and provides additional
/// capabilities for the type (such as expandable listing of property values in Visual Studio environment).
/// </summary>
/// <remarks>
/// THIS FILE IS SHARED BETWEEN MANY LIBRARIES. UPDATE THE .PROJ FILE OF EACH PROJECT (.csproj or .vbproj)
/// TO CONTAIN &gt;Compile Include="..\BaseLib\Sa_Internal\ObjectDescriptorConverter.cs" Link="Internal\...-->
/// </remarks>
class ObjectDescriptorConverter : ExpandableObjectConverter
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
    // Only the exact empty string is special-cased. Null, whitespace and every other value go to
    // the base converter, which throws a NotSupportedException for strings.
    if (value is string s)
    {
        // An empty string turns into a new default ObjectDescriptor, so clearing the text produces
        // an instance rather than a conversion failure.
        if (s == "")
            return new ObjectDescriptor();
    }
    return base.ConvertFrom(context, culture, value);
}

}

} // namespace BriviNex.BaseLib.Internal
