/*
 * Provides designer and property-grid conversion for DAItemPoint. Converting from a string the
 * IsEmpty extension treats as empty creates a default point. Converting to InstanceDescriptor
 * reproduces an instance through its parameterless constructor with no arguments, and everything
 * else is delegated to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc;

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
#pragma warning disable 0436
    internal class DAItemPointTypeConverter: ExpandableObjectConverter
    {
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // The base TypeConverter reports only string as a target, so without this check
            // serializers would never reach the InstanceDescriptor branch in ConvertTo.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string stringValue && stringValue.IsEmpty())
                return new DAItemPoint();

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            DAItemPoint itemPointValue = value as DAItemPoint;
            // For example, passing a string with any destination throws here, since it is non-null
            // yet not a DAItemPoint.
            if ((value != null) && (itemPointValue == null))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DAItemPointTypeConverter_ConvertTo_DAItemPoint, value.GetType()), nameof(value));

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    return string.Empty;
                }
                else
                {
                    // The descriptor is marked incomplete, so a serializer recreates a default
                    // point and then assigns the properties it finds.
                    return new InstanceDescriptor(typeof(DAItemPoint).GetConstructor(Type.EmptyTypes), 
                        Array.Empty<object>(), false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
