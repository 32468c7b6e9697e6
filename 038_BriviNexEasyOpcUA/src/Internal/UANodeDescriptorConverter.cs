/*
 * Converts an empty string into a default UANodeDescriptor for TypeDescriptor-based editing. Every
 * other value is passed to ExpandableObjectConverter's standard conversion.
 */
namespace BriviNex.EasyOpc.UA.Internal
{

#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using BriviNex.BaseLib.Testing;

#pragma warning restore 1591

#endregion

/// <summary>
/// Type converter for <see cref="UANodeDescriptor"/>.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class UANodeDescriptorConverter : ExpandableObjectConverter
{
    /// <summary></summary>
    [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
        var text = value as string;
        if (text != null)
        {
            // Only the exact empty string is handled here; any other string, including whitespace,
            // goes on to the base conversion.
            if (text == "")
            {
                return new UANodeDescriptor();
            }
        }
        return base.ConvertFrom(context, culture, value);
    }
}
}
