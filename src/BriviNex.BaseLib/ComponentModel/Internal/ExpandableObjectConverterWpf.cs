using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
/// <summary>
/// A type converter to convert structured objects to and from string representation, appropriate for usage in WPF.
/// </summary>
/// <remarks>
/// <para>
/// Compared to Windows Forms property grid, WPF property grid interprets empty string differently (as an exception).
/// This converter modifies the conversion to return <b>null</b> instead.
/// </para>
/// </remarks>
[ComVisibleAttribute(false)]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ExpandableObjectConverterWpf : ExpandableObjectConverter
{
    /// <summary>
    /// Converts the given object to the type of this converter, using the specified context and culture information.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="culture"></param>
    /// <param name="value"></param>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Non-empty strings are returned unchanged rather than parsed. The base converter cannot
        // convert from string and would throw.
        string stringValue = value as string;
        if (stringValue != null)
        {
            if (stringValue == String.Empty)
                return null; // Property Grid for WPF interprets empty string as an exception; this allows a null value instead
            return stringValue;
        }

        // Non-string values go to the base, which accepts only InstanceDescriptor.
        return base.ConvertFrom(context, culture, value);
    }
}
}
