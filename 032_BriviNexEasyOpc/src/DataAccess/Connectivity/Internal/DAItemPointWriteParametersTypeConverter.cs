/*
 * Type converter for DAItemPointWriteParameters, built the same way as the subscribe-parameters
 * converter. An empty string converts to a new default instance. A request for an
 * InstanceDescriptor yields a call to the parameterless constructor. A value of the wrong type is
 * rejected before any conversion. Every other conversion goes to ExpandableObjectConverter, which
 * gives the expandable property view.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;
    using System.Security;
    using System.Diagnostics.CodeAnalysis;
    using JetBrains.Annotations;

    internal class DAItemPointWriteParametersTypeConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is claimed here because ConvertTo below handles that destination.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string stringValue = value as string;
            // Only the exact empty string creates an instance. Null, " " and any non-string value
            // are passed to the base converter.
            if ((stringValue != null) && (stringValue == ""))
                return new DAItemPointWriteParameters();
            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            DAItemPointWriteParameters descriptor = value as DAItemPointWriteParameters;
            // Null is allowed through. A non-null value of another type throws ArgumentException
            // naming that type.
            if ((value != null) && (descriptor == null))
            {
                throw new ArgumentException(string.Format(
                    CultureInfo.CurrentCulture,
                    Resource1.DAItemPointWriteParametersTypeConverter_ConvertTo_DAItemPointWriteParameters,
                    value.GetType()), "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value yields string.Empty instead of an InstanceDescriptor.
                if (value == null)
                    return string.Empty;

                var ctor = typeof(DAItemPointWriteParameters).GetConstructor(Type.EmptyTypes);
                // The descriptor calls the constructor with an empty argument array. isComplete
                // false means it doesn't capture the object's state, so property values are
                // serialized separately.
                return new InstanceDescriptor(ctor, new object[] { }, false);
            }

            // All other destination types and values are handled by the base converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
