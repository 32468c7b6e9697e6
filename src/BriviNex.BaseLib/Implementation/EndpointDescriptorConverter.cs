using System.ComponentModel;
using System.Globalization;

namespace BriviNex.BaseLib.Implementation
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Endpoint descriptor converter.
/// </summary>
/// <threadsafety static="true" instance="true" />
////////////////////////////////////////////////////////////////////////////////////////////////////

internal class EndpointDescriptorConverter : ExpandableObjectConverter
{
    // ExpandableObjectConverter overrides

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture,
        object value)
    {
        // An empty string yields a fresh EndpointDescriptor instead of reaching the base conversion.
        if (value is string { Length: 0 })
            return new EndpointDescriptor();
        return base.ConvertFrom(context, culture, value);
    }
}

}
