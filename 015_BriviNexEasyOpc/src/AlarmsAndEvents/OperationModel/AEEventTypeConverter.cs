/*
 * Type converter for AEEventType that maps the string "All" to a default instance and supports
 * conversion to InstanceDescriptor. For an "All" value the descriptor uses the parameterless
 * constructor; otherwise it uses the constructor taking a long, with the numerical value. Other
 * conversions go to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{

/// <summary>
/// The converter for <see cref="AEEventType"/> objects.
/// </summary>
/// <exclude/>
internal class AEEventTypeConverter : ExpandableObjectConverter
{

    /// <summary></summary>
    public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
    {
        // Adds InstanceDescriptor as a target, alongside what the base supports.
        if (destinationType == typeof(InstanceDescriptor))
        {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary></summary>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        // Check for string conversion
        var valueAsString = value as string;
        // The comparison is exact and case-sensitive, so "all" goes to the base converter.
        if ((valueAsString != null) && (valueAsString == "All"))
        {
            return new AEEventType();
        }

        // Base
        return base.ConvertFrom(context, culture, value);
    }

    /// <summary></summary>
    [SecuritySafeCritical]
    public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
    {
        // Pre-check
        var aeEventType = value as AEEventType;
        // Null passes this check, but any non-null object of another type throws
        // ArgumentException.
        if (value != null && aeEventType == null)
        {
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                Resource1.AEEventTypeConverter_ConvertTo_NotAEEventType, value.GetType()), nameof(value));
        }

        // Check InstanceDescriptor conversion
        if (destinationType == typeof(InstanceDescriptor))
        {
            // A null value produces an empty string rather than a descriptor.
            if (value == null)
            {
                return string.Empty;
            }
            // Uses the parameterless constructor for "All", the same instance ConvertFrom builds
            // for "All".
            if (aeEventType.InternalValue == AEEventTypes.All)
            {
                var constructorInfo = typeof(AEEventType).GetConstructor(Type.EmptyTypes);
                return new InstanceDescriptor(constructorInfo, Array.Empty<object>());
            }
            else
            {
                // Any other value is rebuilt from its numerical value through the long
                // constructor.
                var constructorInfo = typeof(AEEventType).GetConstructor(new[] { typeof(long) });
                return new InstanceDescriptor(constructorInfo, new object[] { aeEventType.NumericalValue });
            }
        }

        // Base
        return base.ConvertTo(context, culture, value, destinationType);
    }
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
