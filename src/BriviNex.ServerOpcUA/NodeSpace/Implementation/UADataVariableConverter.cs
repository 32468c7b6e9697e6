/*
 * Type converter for data variables that lets designers and serializers describe an instance as a
 * constructor call. It reports InstanceDescriptor as a target, turns an empty string into a
 * default variable, and otherwise defers to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.NodeSpace.Implementation
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A type converter for UADataVariable.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

internal class UADataVariableConverter : ExpandableObjectConverter
{
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof (InstanceDescriptor))
            return true;
        return base.CanConvertTo(context, destinationType);
    }


    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Only an empty string matches here. A null value is not a string, so it falls through to
        // the base converter like any other input.
        if (value is string stringValue && string.IsNullOrEmpty(stringValue))
            return new UADataVariable();
        return base.ConvertFrom(context, culture, value);
    }


    [SecuritySafeCritical]
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
        [CanBeNull] object value, Type destinationType)
    {
        var dataVariable = value as UADataVariable;
        // The type check runs before the destination check, so a value of the wrong type throws
        // whatever the target type is.
        if (value is not null && dataVariable is null)
            throw new ArgumentException(
                $"The value passed to a type converter is not a UAServerVariable, but a '{value.GetType()}'.", nameof(value))
                .SetErrorId("BriviNex.{D30DF743}");
        if (destinationType == typeof (InstanceDescriptor))
        {
            // A null value yields an empty string rather than a descriptor.
            if (value is null)
                return string.Empty;
            // An unnamed variable maps to the parameterless constructor. A variable named Temp
            // maps to the string constructor with the argument Temp, that is, new
            // UADataVariable("Temp").
            if (string.IsNullOrEmpty(dataVariable.Name))
            {
                return new InstanceDescriptor(typeof (UADataVariable).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
            }
            return new InstanceDescriptor(typeof (UADataVariable).GetConstructor(new[] {typeof (string)}), new object[] {dataVariable.Name});
        }
        return base.ConvertTo(context, culture, value, destinationType);
    }
}

}
