using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// Type converter for <see cref="UAPubSubResolverDescriptor"/>.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class UAPubSubResolverDescriptorConverter : ExpandableObjectConverter
{
    /// <summary>
    /// Returns whether this converter can convert the object to the specified type.
    /// </summary>
    /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
    /// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
    /// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
    public override bool CanConvertTo (ITypeDescriptorContext? context, Type? destinationType)
    {
        // InstanceDescriptor support lets designers serialize the descriptor as a constructor or
        // static-property expression.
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
        // A non-null value of the wrong type throws before any destination check.
        var original = value as UAPubSubResolverDescriptor;
        if (value is not null && original is null)
            throw new ArgumentException(
                $"The value passed to a type converter is not a {nameof(UAPubSubResolverDescriptor)}, but a '{value.GetType()}'.", nameof(value))
                .SetErrorId("BriviNex.{EFD11877}");

        if (destinationType == typeof(InstanceDescriptor))
        {
            // A null value yields an empty string instead of a descriptor.
            if (value is null)
                return string.Empty;

            // The null descriptor is emitted as the static Null property, so the generated code
            // does not rebuild an equivalent object by construction.
            if (original!.IsNull)
            {
                return new InstanceDescriptor(typeof(UAPubSubResolverDescriptor).GetProperty("Null", BindingFlags.Public | BindingFlags.Static)!, null);
            }

            // For the two single-source kinds, isComplete is true only when the other, unused
            // descriptor is null. The one-argument constructor then captures the whole state;
            // otherwise remaining properties are still written.
            switch (original.ResolverKind)
            {
                case UAPubSubResolverKind.PublisherEndpoint:
                    return new InstanceDescriptor(typeof(UAPubSubResolverDescriptor).GetConstructor(new[] { typeof(UAEndpointDescriptor) })!,
                        new[] { original.PublisherEndpointDescriptor }, original.PublisherFileResourceDescriptor.IsNull);
                case UAPubSubResolverKind.PublisherFile:
                    // The file kind mirrors the endpoint kind: the file resource goes into the
                    // constructor, and completeness depends on the endpoint descriptor being null.
                    return new InstanceDescriptor(typeof(UAPubSubResolverDescriptor).GetConstructor(new[] { typeof(ResourceDescriptor) })!,
                        new[] { original.PublisherFileResourceDescriptor }, original.PublisherEndpointDescriptor.IsNull);
                default:
                    // Any other kind uses the three-argument constructor with kind and both
                    // descriptors. The call omits isComplete, so the InstanceDescriptor default
                    // applies.
                    return new InstanceDescriptor(typeof(UAPubSubResolverDescriptor).GetConstructor(
                        new[] { typeof(UAPubSubResolverKind), typeof(UAEndpointDescriptor), typeof(ResourceDescriptor) })!,
                        new object[] { original.ResolverKind, original.PublisherEndpointDescriptor, original.PublisherFileResourceDescriptor });
            }
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }

} // class UAPubSubResolverDescriptorConverter
