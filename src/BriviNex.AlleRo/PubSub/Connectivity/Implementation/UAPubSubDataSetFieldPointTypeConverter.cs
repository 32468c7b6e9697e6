using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Implementation
{
    /// <summary>
    /// Converts the value of an <see cref="UAPubSubDataSetFieldPoint"/> object.
    /// </summary>
    internal class UAPubSubDataSetFieldPointTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Determines whether an object can be converted to a specified type.
        /// </summary>
        /// <param name="context">Type descriptor context.</param>
        /// <param name="destinationType">Destination type.</param>
        /// <returns>True if the conversion is possible; false otherwise.</returns>
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // An InstanceDescriptor lets a designer serialize the point as a constructor call.
            if (destinationType == typeof (InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts a string to an <see cref="UAPubSubDataSetFieldPoint"/> object.
        /// </summary>
        /// <param name="context">Type descriptor context.</param>
        /// <param name="culture">Character culture.</param>
        /// <param name="value">Value to convert.</param>
        /// <returns>The resulting <see cref="UAPubSubDataSetFieldPoint"/> object.</returns>
        public override object ConvertFrom(
            ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // An empty string gives a default point; any other string falls to the base converter.
            if (value is string s)
            {
                // See if empty
                if (s.IsEmpty())
                    return new UAPubSubDataSetFieldPoint();
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts an <see cref="UAPubSubDataSetFieldPoint"/> object to another type.
        /// </summary>
        /// <param name="context">Type descriptor context.</param>
        /// <param name="culture">Character culture.</param>
        /// <param name="value">All arguments being converted for.</param>
        /// <param name="destinationType">Destination type.</param>
        /// <returns>The result of the conversion.</returns>
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // Argument validation
            var uaPubSubDataSetFieldPoint = value as UAPubSubDataSetFieldPoint;
            // Null passes this check, so callers can convert a missing value.
            if ((value != null) && (uaPubSubDataSetFieldPoint == null))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "The value passed to a type converter is not UAPubSubDataSetFieldPoint, but a '{0}'.", value.GetType()),
                    nameof(value)).SetErrorId("BriviNex.{4727CF1D}");

            // Determine which type to convert to - when destination should be InstanceDescriptor...
            if (destinationType == typeof (InstanceDescriptor))
            {
                // If no value, return empty
                if (value == null)
                    return string.Empty;

                // Constructs...
                if (uaPubSubDataSetFieldPoint == new UAPubSubDataSetFieldPoint())
                {
                    // A point equal to the default is written as a call to the parameterless
                    // constructor.
                    return new InstanceDescriptor(typeof (UAPubSubDataSetFieldPoint).GetConstructor(Type.EmptyTypes), new object[] {});
                }
                else
                {
                    // Otherwise only the field descriptor is passed to the constructor; the
                    // descriptor is marked as not fully describing the instance.
                    return new InstanceDescriptor(typeof (UAPubSubDataSetFieldPoint).GetConstructor(
                        new[] {typeof (UADataSetFieldDescriptor)}),
                        new object[] {uaPubSubDataSetFieldPoint.DataSetFieldDescriptor}, false);
                }
            }

            // Other destination types, such as string, are handled by the expandable object
            // converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
