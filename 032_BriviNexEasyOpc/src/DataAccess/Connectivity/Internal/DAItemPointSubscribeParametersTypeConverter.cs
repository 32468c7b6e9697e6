/*
 * Type converter for DAItemPointSubscribeParameters. Designers can expand it into its properties
 * and serialize it as a call to its parameterless constructor. ConvertFrom turns an empty string
 * into a fresh instance. ConvertTo first rejects objects of other types, then builds an
 * InstanceDescriptor when one is requested. Every other conversion is left to
 * ExpandableObjectConverter.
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

    internal class DAItemPointSubscribeParametersTypeConverter : ExpandableObjectConverter
    {
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is reported as supported because ConvertTo handles that target
            // itself.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string stringValue = value as string;
            // Only the exact empty string maps to a new instance. Null, whitespace such as " " and
            // any other value go to the base converter.
            if ((stringValue != null) && (stringValue == ""))
                return new DAItemPointSubscribeParameters();
            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            DAItemPointSubscribeParameters descriptor = value as DAItemPointSubscribeParameters;
            // A null value passes this check. An object of any other type, a string for example,
            // throws ArgumentException with a message formatted from that type.
            if ((value != null) && (descriptor == null))
            {
                throw new ArgumentException(string.Format(
                    CultureInfo.CurrentCulture,
                    Resource1.DAItemPointSubscribeParametersTypeConverter_ConvertTo_DAItemPointSubscribeParameters,
                    value.GetType()), "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // With no value, the result is string.Empty rather than a descriptor.
                if (value == null)
                    return string.Empty;

                var ctor = typeof(DAItemPointSubscribeParameters).GetConstructor(Type.EmptyTypes);
                // isComplete is false, so the descriptor only recreates the object with no
                // arguments, and a serializer is expected to also emit its property values.
                return new InstanceDescriptor(ctor, new object[] { }, false);
            }

            // Targets other than InstanceDescriptor, and valid or null values, fall through to
            // ExpandableObjectConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
