using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Reflection;
using System.Security;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// The design-time implementation of a type converter for the <see cref="DAItemPointReadParameters"/> class.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class DAItemPointReadParametersTypeConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Determines whether this converter can convert an object to the specified type.
        /// </summary>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="destinationType"/> is a null reference.</exception>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is what designer code serialization asks for to write out a
            // constructor call for this object.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }


        /// <summary>
        /// Converts from the specified value object to an instance of the class that this type converter is designed for.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. </param>
        /// <param name="culture">The culture to use. If a null reference, defaults to <see cref="CultureInfo.CurrentCulture"/>. </param>
        /// <param name="value">The object value to convert. If a null reference and if your converter deals with reference types, then the null reference is returned.</param>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string valueAsString = value as string;
            // An empty string from the designer maps to default parameters, matching the
            // parameterless constructor that ConvertTo emits.
            if (valueAsString != null && valueAsString == "")
            {
                return new DAItemPointReadParameters();
            }

            // Any non-empty string or other source type goes to the base converter, which throws
            // for sources it cannot handle.
            return base.ConvertFrom(context, culture, value);
        }


        /// <summary>
        /// Converts from an object to a specified class.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context. </param>
        /// <param name="culture">The culture to use. If a null reference, defaults to <see cref="CultureInfo.CurrentCulture"/>. </param>
        /// <param name="value">The object to convert.</param>
        /// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert the value to.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </returns>
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            DAItemPointReadParameters valueAsTyped = value as DAItemPointReadParameters;
            // The type check comes before the destination check, so a wrong value type throws for
            // every destination.
            if (value != null && valueAsTyped == null)
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.DAItemPointReadParametersTypeConverter_ConvertTo_DAItemPointReadParameters, value.GetType()), nameof(value));

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value gives an empty string instead of a descriptor or null, so callers
                // asking for an InstanceDescriptor must expect a string here.
                if (value == null)
                    return string.Empty;
                // The descriptor always names the parameterless constructor with no arguments, so
                // no property values of the instance are put into it.
                ConstructorInfo constructorInfo = typeof(DAItemPointReadParameters).GetConstructor(Type.EmptyTypes);
                // Passing false marks the descriptor as incomplete, so the serializer also writes
                // out the object's properties after the constructor call.
                return new InstanceDescriptor(constructorInfo, new object[0], false);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
