using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel.Implementation;

/// <summary>
/// A type converter for <see cref="UAMonitoredItemArguments"/>.
/// </summary>
/// <remarks>
/// This has to be used in order for the design-time to be able to serialize empty <see cref="UAMonitoredItemArguments"/>.
/// </remarks>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UAMonitoredItemArgumentsConverter : ExpandableObjectConverter
{
    /// <summary>
    /// See <see cref="TypeConverter.CanConvertTo(ITypeDescriptorContext, Type)"/> for details.
    /// </summary>
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type destinationType)
    {
        // InstanceDescriptor support lets design-time code serialization emit a constructor call
        // for this type.
        if (destinationType == typeof(InstanceDescriptor))
        {
            return true;
        }

        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// See <see cref="TypeConverter.ConvertFrom(ITypeDescriptorContext,CultureInfo,object)"/> for details.  
    /// </summary>
    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
    {
        if (value is string text)
        {
            // Only the empty string is handled here. Any other text goes to the base converter.
            if (text == "")
            {
                return new UAMonitoredItemArguments();
            }
        }

        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// See <see cref="TypeConverter.ConvertTo(ITypeDescriptorContext,CultureInfo,object,Type)" /> for details.
    /// </summary>
    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value,
        Type destinationType)
    {
        var typedValue = value as UAMonitoredItemArguments;
        // Null is allowed to continue, but any other type is rejected before conversion.
        if ((value != null) && (typedValue == null))
        {
            throw new ArgumentException(
                $"The value passed to a type converter is not a {nameof(UAMonitoredItemArguments)}, but a '{value.GetType()}'.",
                nameof(value)).SetErrorId("BriviNex.{CD7630A6}");
        }

        if (destinationType == typeof(InstanceDescriptor))
        {
            if (value == null)
            {
                // A null value is written as an empty string, which ConvertFrom turns back into a
                // default instance.
                return string.Empty;
            }

            // Every non-null value is described as a call to the parameterless constructor, with
            // no arguments. The serialized form does not carry any property values.
            return new InstanceDescriptor(typeof(UAMonitoredItemArguments).GetConstructor(Type.EmptyTypes), Array.Empty<object>(), false);
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
}
