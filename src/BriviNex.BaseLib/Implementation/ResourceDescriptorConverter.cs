/*
 * Type converter for ResourceDescriptor that adds conversion to InstanceDescriptor, so a
 * descriptor can be rebuilt from a constructor call, and that maps an empty string to a new
 * ResourceDescriptor. A descriptor whose IsNull is set is described by the parameterless
 * constructor, and any other by the string constructor with its UrlString. The remaining
 * conversions fall back to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Implementation
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Resource descriptor converter.
/// </summary>
/// <threadsafety static="true" instance="true" />
////////////////////////////////////////////////////////////////////////////////////////////////////

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + VersionInformation.Value + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class ResourceDescriptorConverter : ExpandableObjectConverter
{
    // ExpandableObjectConverter overrides

    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        // Advertising InstanceDescriptor is what lets callers request the constructor-based form
        // from ConvertTo.
        if (destinationType == typeof(InstanceDescriptor))
            return true;

        return base.CanConvertTo(context, destinationType);
    }

    public override object? ConvertFrom(ITypeDescriptorContext context, CultureInfo culture,
        object value)
    {
        if (value is string { Length: 0 })
            return new ResourceDescriptor();
        return base.ConvertFrom(context, culture, value);
    }

    public override object? ConvertTo([CanBeNull] ITypeDescriptorContext context,
        [CanBeNull] CultureInfo culture, [CanBeNull] object? value, Type destinationType)
    {
        // Only null or a ResourceDescriptor is accepted. Any other value is rejected with an
        // ArgumentException carrying an error id, before the destination type is looked at.
        var resourceDescriptor = value as ResourceDescriptor;
        if ((value != null) && (resourceDescriptor == null))
            throw new ArgumentException(
                $"The value passed to a type converter is not a {nameof(ResourceDescriptor)}, but a '{value.GetType()}'.", nameof(value))
                .SetErrorId("BriviNex.{A11EE3DE}");

        if (destinationType == typeof(InstanceDescriptor))
        {
            if (value == null)
                return string.Empty;

            // A descriptor whose IsNull is set maps to the parameterless constructor, called with
            // no arguments.
            if (resourceDescriptor.IsNull)
            {
                ConstructorInfo constructorInfo = typeof(ResourceDescriptor).GetConstructor(Array.Empty<Type>())!;
                return new InstanceDescriptor(constructorInfo, null);
            }

            // The null-forgiving operator takes for granted that ResourceDescriptor has a public
            // constructor taking one string; GetConstructor returns null when no such constructor
            // exists.
            ConstructorInfo constructorInfoSimple = typeof(ResourceDescriptor).GetConstructor(new[] { typeof(string) })!;
            // UrlString is the single constructor argument, so rebuilding amounts to new
            // ResourceDescriptor(UrlString).
            return new InstanceDescriptor(constructorInfoSimple, new[] { resourceDescriptor.UrlString });
        }

        // Other destination types, such as string, use the base conversion with the already
        // validated value.
        return base.ConvertTo(context!, culture, value, destinationType);
    }
}

}
