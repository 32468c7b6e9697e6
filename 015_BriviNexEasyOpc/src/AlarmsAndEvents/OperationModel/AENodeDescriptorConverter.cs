/*
 * Type converter for AENodeDescriptor that turns an empty string into a new default descriptor and
 * hands every other input to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{

/// <summary>
/// The converter for AENodeDescriptor object.
/// </summary>
/// <exclude/>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class AENodeDescriptorConverter : ExpandableObjectConverter
{
    /// <summary></summary>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Check for string conversion
        var valueAsString = value as string;
        // Only the exact empty string matches; whitespace and any non-string value go to the base
        // converter.
        if ((valueAsString != null) && (valueAsString == ""))
        {
            return new AENodeDescriptor();
        }

        // Base
        return base.ConvertFrom(context, culture, value);
    }
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
