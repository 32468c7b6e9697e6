using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// Type converter for <see cref="UAPublisherId"/>.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UAPublisherIdConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert the object to the specified type.
    /// </summary>
    /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
    /// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
    /// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
    public override bool CanConvertTo (ITypeDescriptorContext? context, Type? destinationType)
    {
        // Reporting InstanceDescriptor support lets the designer generate code that calls a static
        // property or factory method of UAPublisherId.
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
        // Inbound conversion is left entirely to the base converter.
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
        // The type check runs first, so a wrong value type throws for every destination type.
        var original = value as UAPublisherId;
        if (value is not null && original is null)
            throw new ArgumentException(
                $"The value passed to a type converter is not a {nameof(UAPublisherId)}, but a '{value.GetType()}'.", nameof(value))
                .SetErrorId("BriviNex.{6F6DB119}");

        if (destinationType == typeof(InstanceDescriptor))
        {
            // A null value yields an empty string, not a descriptor.
            if (value is null)
                return string.Empty;

            // Each case casts InternalValue to the CLR type that matches PublisherIdType. If the
            // stored object is of another type, the unboxing cast throws InvalidCastException. A
            // type that has no case here drops through to the base converter.
            switch (original!.PublisherIdType)
            {
                case UAPublisherIdType.None:
                    // An id of type None maps to the static Null property and gets no arguments.
                    return new InstanceDescriptor(typeof(UAPublisherId).GetProperty("Null", BindingFlags.Public | BindingFlags.Static)!, null);
                case UAPublisherIdType.Byte:
                    // The factory is looked up by name through reflection, so renaming CreateByte
                    // or making it non-public makes GetMethod return null, and the descriptor
                    // fails at run time.
                    return new InstanceDescriptor(
                        typeof(UAPublisherId).GetMethod("CreateByte", BindingFlags.Public | BindingFlags.Static)!,
                        new object[] { (byte) original.InternalValue! });
                case UAPublisherIdType.UInt16:
                    return new InstanceDescriptor(
                        typeof(UAPublisherId).GetMethod("CreateUInt16", BindingFlags.Public | BindingFlags.Static)!,
                        new object[] { (UInt16) original.InternalValue! });
                case UAPublisherIdType.UInt32:
                    return new InstanceDescriptor(
                        typeof(UAPublisherId).GetMethod("CreateUInt32", BindingFlags.Public | BindingFlags.Static)!,
                        new object[] { (UInt32) original.InternalValue! });
                case UAPublisherIdType.UInt64:
                    return new InstanceDescriptor(
                        typeof(UAPublisherId).GetMethod("CreateUInt64", BindingFlags.Public | BindingFlags.Static)!,
                        new object[] { (UInt64) original.InternalValue! });
                case UAPublisherIdType.String:
                    // Named lookups here tie the generated code to the exact public static names
                    // CreateUInt16 through CreateString.
                    return new InstanceDescriptor(
                        typeof(UAPublisherId).GetMethod("CreateString", BindingFlags.Public | BindingFlags.Static)!,
                        new object[] { (string) original.InternalValue! });
            }
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

} // class UAPublisherIdConverter
