using System;
using System.ComponentModel;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNexBaseLibAnnotations = BriviNex.BaseLib.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Converts the <see cref="ResourceDescriptor"/> type to and from various other representations, and provides additional
/// capabilities for the type (such as expandable listing of property values in Visual Studio environment).
/// </summary>
/// <remarks>
/// THIS FILE IS SHARED BETWEEN MANY LIBRARIES. UPDATE THE .PROJ FILE OF EACH PROJECT (.csproj or .vbproj)
/// TO CONTAIN &gt;Compile Include="..\BaseLib\Sa_Internal\ResourceDescriptorConverter.cs" Link="Internal\...-->
/// </remarks>
[Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
class ResourceDescriptorConverter : ExpandableObjectConverter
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
[MLA.Ignore]
public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
{
    // Only the exact empty string is treated specially. Null, whitespace and any non-empty text
    // pass to the base converter, which throws a NotSupportedException for string input.
    if (value is string s)
    {
        // An empty string yields a new ResourceDescriptor made by its parameterless constructor,
        // so clearing the value produces an instance instead of an exception.
        if (s == "")
            return new ResourceDescriptor();
    }
    return base.ConvertFrom(context, culture, value);
}

}

} // namespace BriviNex.BaseLib.Internal
