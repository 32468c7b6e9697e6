/*
 * Supports component-model conversion of DAPropertyPoint values. A string judged empty by the
 * IsEmpty extension yields a new DAPropertyPoint, and an instance is described for code
 * serialization as a call to its parameterless constructor. Other conversions are left to
 * ExpandableObjectConverter so the point's properties can be expanded in a grid.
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
    internal class DAPropertyPointTypeConverter: ExpandableObjectConverter
    {
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Returning true here makes InstanceDescriptor a supported target regardless of the
            // context.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string stringValue && stringValue.IsEmpty())
                return new DAPropertyPoint();

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // The as cast yields null for a foreign type, so the following test separates a null
            // input from a wrong-typed one.
            DAPropertyPoint propertyPointValue = value as DAPropertyPoint;
            if ((value != null) && (propertyPointValue == null))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DAPropertyPointTypeConverter_ConvertTo_DAPropertyPoint, value.GetType()), nameof(value));

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    // A null value gives an empty string rather than a descriptor; a non-null
                    // point always gets the descriptor.
                    return string.Empty;
                }
                else
                {
                    return new InstanceDescriptor(typeof(DAPropertyPoint).GetConstructor(Type.EmptyTypes),
                        Array.Empty<object>(), false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
