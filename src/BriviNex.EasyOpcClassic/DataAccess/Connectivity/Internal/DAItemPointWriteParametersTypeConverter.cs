/*
 * Lets the component model convert DAItemPointWriteParameters. ConvertFrom maps the exact empty
 * string to a new default instance, and ConvertTo maps an instance to an InstanceDescriptor for
 * the parameterless constructor. Both fall back to ExpandableObjectConverter for any other input,
 * which exposes the parameters' properties as expandable children.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.EasyOpc;

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
#pragma warning disable 0436
    internal class DAItemPointWriteParametersTypeConverter: ExpandableObjectConverter
    {
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A plain comparison with "" is used, so whitespace or any other text reaches the base
            // converter unchanged.
            if (value is string stringValue && stringValue == "")
                return new DAItemPointWriteParameters();

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            DAItemPointWriteParameters itemPointValue = value as DAItemPointWriteParameters;
            // The resource message is formatted in the current culture with the offending value's
            // type, and the parameter is reported as value.
            if ((value != null) && (itemPointValue == null))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DAItemPointWriteParametersTypeConverter_ConvertTo_DAItemPointWriteParameters, value.GetType()), nameof(value));

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    return string.Empty;
                }
                else
                {
                    // GetConstructor(Type.EmptyTypes) selects the public parameterless
                    // constructor, which matches the empty argument array.
                    return new InstanceDescriptor(typeof(DAItemPointWriteParameters).GetConstructor(Type.EmptyTypes),
                        Array.Empty<object>(), false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
