/*
 * Converts DAItemPointReadParameters for designers and serializers. An empty string converts into
 * a new default instance. An instance converts to an InstanceDescriptor that names the
 * parameterless constructor with no arguments, so generated code recreates the object with a plain
 * constructor call. All other conversions go to ExpandableObjectConverter, which also lets
 * property grids expand the object's members.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
    /// <summary>
    /// Type converter for the OPC data access operation parameters.
    /// </summary>
    internal class DAItemPointReadParametersTypeConverter
        : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the specified type.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor support is reported whatever the context, so code serializers
            // will ask ConvertTo for a descriptor of this type.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        ///  Converts the given object to the object's native type.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string stringValue = (value as string);
            // Only exactly "" maps to a new instance; whitespace or any other string goes to the
            // base conversion.
            if ((stringValue != null) && (stringValue == ""))
                return new DAItemPointReadParameters();

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        ///  Converts the given value object to the specified type, using the arguments.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            DAItemPointReadParameters o = (value as DAItemPointReadParameters);
            // A null value passes this check, while any other type is rejected before the
            // destination type is considered.
            if ((value != null) && (o == null))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.DAItemPointReadParametersTypeConverter_ConvertTo_DAItemPointReadParameters, value.GetType()),
                    "value");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // For null, an empty string is returned instead of a descriptor; ConvertFrom turns
                // that empty string into a new instance.
                if (value == null)
                    return string.Empty;
                ConstructorInfo constructor = typeof(DAItemPointReadParameters).GetConstructor(Type.EmptyTypes);
                // Passing false marks the descriptor as incomplete, so serializers also emit
                // property values after construction.
                return new InstanceDescriptor(constructor, new object[] { }, false);
            }

            // Other destination types, such as string, use the base converter's behavior.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
