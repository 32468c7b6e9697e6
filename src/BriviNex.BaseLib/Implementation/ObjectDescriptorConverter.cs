/*
 * Converts an empty string into a new ObjectDescriptor and hands all other input to the
 * ExpandableObjectConverter base conversion.
 */
using System.ComponentModel;
using System.Globalization;

namespace BriviNex.BaseLib.Implementation
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Object descriptor converter.
/// </summary>
/// <threadsafety static="true" instance="true" />
////////////////////////////////////////////////////////////////////////////////////////////////////

internal class ObjectDescriptorConverter : ExpandableObjectConverter
{
    // ExpandableObjectConverter overrides

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture,
        object value)
    {
        if (value is string { Length: 0 })
            return new ObjectDescriptor();
        // Any other value, including a non-empty string, goes to the base, which throws
        // NotSupportedException for input it cannot convert.
        return base.ConvertFrom(context, culture, value);
    }
}

}
