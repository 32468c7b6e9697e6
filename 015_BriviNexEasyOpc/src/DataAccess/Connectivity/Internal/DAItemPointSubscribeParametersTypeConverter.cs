/*
 * Handles type conversion of DAItemPointSubscribeParameters for the component model, such as a
 * property grid or generated designer code. ConvertFrom turns an empty string into a fresh default
 * instance, and ConvertTo turns an instance into an InstanceDescriptor for its parameterless
 * constructor. All remaining cases go to ExpandableObjectConverter.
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
    internal class DAItemPointSubscribeParametersTypeConverter: ExpandableObjectConverter
    {
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only a string exactly equal to "" is handled here; other strings and values of other
            // types are passed to the base converter.
            if (value is string stringValue && stringValue == "")
                return new DAItemPointSubscribeParameters();

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            DAItemPointSubscribeParameters itemPointValue = value as DAItemPointSubscribeParameters;
            // The type check runs before the destination is examined, so a wrong-typed value
            // throws even for destinations the base could handle.
            if ((value != null) && (itemPointValue == null))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DAItemPointSubscribeParametersTypeConverter_ConvertTo_DAItemPointSubscribeParameters, value.GetType()), nameof(value));

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    return string.Empty;
                }
                else
                {
                    // isComplete false marks the constructor call as only a partial description,
                    // leaving the properties to be serialized separately.
                    return new InstanceDescriptor(typeof(DAItemPointSubscribeParameters).GetConstructor(Type.EmptyTypes),
                        Array.Empty<object>(), false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
