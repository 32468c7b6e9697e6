/*
 * Turns DAPropertyId values into InstanceDescriptor objects naming a constructor and its arguments
 * for designer code generation, and maps an empty string back to a default id. ConvertTo checks
 * the value's type, then emits the parameterless constructor for the null id and otherwise the
 * constructor taking the numeric value as a long. Other conversions go to
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    internal class DAPropertyIdConverter : System.ComponentModel.ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is reported as supported regardless of context; other targets are
            // left to the base converter.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            // Only the exact empty string yields a parameterless-constructed id; other strings and
            // values go to the base converter.
            if (value is string stringValue && stringValue == "")
            {
                return new DAPropertyId();
            }
            return base.ConvertFrom(context, culture, value);
        }

        [System.Security.SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext context, [CanBeNull] System.Globalization.CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // Verify the type of the value
            if (value != null)
            {
                // Runs before the destination test, so any non-DAPropertyId value throws
                // ArgumentException whatever the destination; null is allowed through.
                if (!(value is DAPropertyId))
                {
                    throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.DAPropertyIdConverter_ConvertTo_NotADAPropertyId,
                        value.GetType()), nameof(value));
                }
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    // A null value produces an empty string rather than an InstanceDescriptor.
                    return string.Empty;
                }

                var daPropertyId = (DAPropertyId)value;
                // An id whose internal value equals DAPropertyIds.Null is rebuilt with the
                // parameterless constructor instead of passing its number.
                if (daPropertyId.InternalValue == DAPropertyIds.Null)
                {
                    var constructorInfo = typeof(DAPropertyId).GetConstructor(Type.EmptyTypes);
                    return new InstanceDescriptor(constructorInfo, new object[] { });
                }
                {
                    // Every other id is recreated from NumericalValue through the long
                    // constructor.
                    var constructorInfo = typeof(DAPropertyId).GetConstructor(new Type[]
                    { typeof(long) });
                    return new InstanceDescriptor(constructorInfo, new object[]
                    { daPropertyId.NumericalValue });
                }
            }

            // Destinations other than InstanceDescriptor fall back to the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
