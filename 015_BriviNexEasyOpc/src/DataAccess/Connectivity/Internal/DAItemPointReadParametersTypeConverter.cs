/*
 * Converts DAItemPointReadParameters for property grids and designer code serialization. An empty
 * string converts into a default instance, and an instance converts into an InstanceDescriptor
 * built on the parameterless constructor. Every other conversion falls to
 * ExpandableObjectConverter, which lets the grid expand the object's properties.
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
    internal class DAItemPointReadParametersTypeConverter: ExpandableObjectConverter
    {
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting InstanceDescriptor as supported is what lets a code serializer request the
            // descriptor from ConvertTo.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string stringValue && stringValue == "")
                return new DAItemPointReadParameters();

            return base.ConvertFrom(context, culture, value);
        }

        [SecuritySafeCritical]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            DAItemPointReadParameters itemPointValue = value as DAItemPointReadParameters;
            // Null passes this guard, but any non-null value of another type throws an
            // ArgumentException naming its runtime type, whatever the destination.
            if ((value != null) && (itemPointValue == null))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DAItemPointReadParametersTypeConverter_ConvertTo_DAItemPointReadParameters, value.GetType()), nameof(value));

            if (destinationType == typeof(InstanceDescriptor))
            {
                if (value == null)
                {
                    return string.Empty;
                }
                else
                {
                    // With no arguments and isComplete false, the descriptor only recreates a
                    // default instance, so the serializer must still write the property values
                    // itself.
                    return new InstanceDescriptor(typeof(DAItemPointReadParameters).GetConstructor(Type.EmptyTypes),
                        Array.Empty<object>(), false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
