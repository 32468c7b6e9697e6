using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// Type converter for <see cref="UAFieldMetaData"/>.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UAFieldMetaDataConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert the object to the specified type.
    /// </summary>
    /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
    /// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
    /// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
    public override bool CanConvertTo (ITypeDescriptorContext? context, Type? destinationType)
    {
        // Reporting InstanceDescriptor support lets designer code serialization emit a constructor
        // call for this type instead of a resource or property-by-property output.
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
        // No conversion from other types is added here; all inbound conversions are left to
        // ExpandableObjectConverter.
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
        // The type check comes before the destination test, so a wrong value type throws even when
        // the base converter could otherwise handle the destination.
        var original = value as UAFieldMetaData;
        if (value is not null && original is null)
            throw new ArgumentException(
                $"The value passed to a type converter is not a {nameof(UAFieldMetaData)}, but a '{value.GetType()}'.", nameof(value))
                .SetErrorId("BriviNex.{DCF9722D}");

        if (destinationType == typeof(InstanceDescriptor))
        {
            // A null value yields an empty string rather than a descriptor; callers asking for an
            // InstanceDescriptor must handle that result type.
            if (value is null)
                return string.Empty;

            // A value equal to a freshly constructed default is emitted as the parameterless
            // constructor, with no arguments and no later property assignments.
            if (original == new UAFieldMetaData())
            {
                return new InstanceDescriptor(typeof(UAFieldMetaData).GetConstructor(Type.EmptyTypes)!, null);
            }
            // With an empty field id only the name goes into the constructor. isComplete is false,
            // so the serializer still writes the remaining changed properties as assignments.
            if (original!.DataSetFieldId == Guid.Empty)
            {
                return new InstanceDescriptor(
                    typeof(UAFieldMetaData).GetConstructor(new[] { typeof(string) })!,
                    new[] { original.Name }, false);
            }
            // A non-empty field id is passed with the name to the two-argument constructor; other
            // properties still follow as assignments because isComplete is false.
            return new InstanceDescriptor(
                typeof(UAFieldMetaData).GetConstructor(new[] { typeof(string), typeof(Guid) })!,
                new object[] { original.Name, original.DataSetFieldId }, false);
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

} // class UAFieldMetaDataConverter
