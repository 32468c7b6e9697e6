using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// Type converter for <see cref="UAWriterGroupDescriptor"/>.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UAWriterGroupDescriptorConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert the object to the specified type.
    /// </summary>
    /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
    /// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
    /// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
    public override bool CanConvertTo (ITypeDescriptorContext? context, Type? destinationType)
    {
        // InstanceDescriptor support allows designer code generation through constructors or the
        // static Null property.
        if (destinationType == typeof(InstanceDescriptor))
            return true;

        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Converts the given value to the type of this converter.
    /// </summary>
    /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
    /// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
    /// <param name="value">The <see cref="object"/> to convert.</param>
    /// <returns>An <see cref="Object"/> that represents the converted value.</returns>
    public override object? ConvertFrom (ITypeDescriptorContext? context, CultureInfo? culture, object? value)
    {
        // Inbound conversion is left unchanged to the base converter.
        return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
    /// <param name="culture">A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed.</param>
    /// <param name="value">The <see cref="object"/> to convert.</param>
    /// <param name="destinationType">The <see cref="Type"/> to convert the <i>value</i> parameter to.</param>
    /// <returns>An <see cref="Object"/> that represents the converted value.</returns>
    public override object? ConvertTo (ITypeDescriptorContext? context, CultureInfo? culture, object? value,
        Type? destinationType)
    {
        // A non-null value of the wrong type throws before any destination handling.
        var original = value as UAWriterGroupDescriptor;
        if (value is not null && original is null)
            throw new ArgumentException(
                $"The value passed to a type converter is not a {nameof(UAWriterGroupDescriptor)}, but a '{value.GetType()}'.", nameof(value))
                .SetErrorId("BriviNex.{2020F450}");

        if (destinationType == typeof(InstanceDescriptor))
        {
            // A null value yields an empty string, not a descriptor.
            if (value is null)
                return string.Empty;

            // The null descriptor is emitted as the static Null property with no arguments.
            if (original!.IsNull)
            {
                return new InstanceDescriptor(typeof(UAWriterGroupDescriptor).GetProperty("Null", BindingFlags.Public | BindingFlags.Static)!, null);
            }
            // The descriptor counts as complete only when there are no custom properties.
            // Otherwise the serializer also writes the custom property dictionary after the
            // constructor call.
            var isCustomPropertyValueDictionaryExpandable = !original.HasCustomProperties;

            // Constructor choice follows which of name and writer group id are set. Neither set
            // selects the parameterless constructor.
            if ((!original.HasName) && (!original.HasWriterGroupId))
            {
                return new InstanceDescriptor(typeof(UAWriterGroupDescriptor).GetConstructor(Type.EmptyTypes)!, null,
                    isCustomPropertyValueDictionaryExpandable);
            }
            // Only the name set selects the string constructor.
            if ((original.HasName) && (!original.HasWriterGroupId))
            {
                return new InstanceDescriptor(typeof(UAWriterGroupDescriptor).GetConstructor(new[] { typeof(string) })!,
                    new[] { original.Name }, isCustomPropertyValueDictionaryExpandable);
            }
            // Only the id set selects the int constructor.
            if ((!original.HasName) && (original.HasWriterGroupId))
            {
                return new InstanceDescriptor(typeof(UAWriterGroupDescriptor).GetConstructor(new[] { typeof(int) })!,
                    new object[] { original.WriterGroupId }, isCustomPropertyValueDictionaryExpandable);
            }
            // Both set selects the (string, int) constructor.
            return new InstanceDescriptor(typeof(UAWriterGroupDescriptor).GetConstructor(new[] { typeof(string), typeof(int) })!,
                new object[] { original.Name, original.WriterGroupId }, isCustomPropertyValueDictionaryExpandable);
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

} // class UAWriterGroupDescriptorConverter
