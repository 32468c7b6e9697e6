using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /////////////////////////////////////////////////////s/////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Provides a type converter to convert <see cref="DAItemPointSubscribeParameters"/> objects to and from various other
    /// representations.
    /// </summary>
    ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    internal class DAItemPointSubscribeParametersTypeConverter: ExpandableObjectConverter
    {
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Returns whether this converter can convert the value to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="destinationType">
        /// A <see cref="Type"/> that represents the type you want to convert to.
        /// </param>
        /// <returns>
        /// <b>true</b> if this converter can perform the conversion; otherwise, <b>false</b>.
        /// </returns>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Claiming InstanceDescriptor is what lets the designer serializer ask ConvertTo for a
            // constructor call, so the object can be emitted as code.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            // All other destination types fall back to ExpandableObjectConverter, which also lets
            // the properties expand in a property grid.
            return base.CanConvertTo(context, destinationType);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="culture">
        /// A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed.
        /// </param>
        /// <param name="value">
        /// The <see cref="Object"/> to convert.
        /// </param>
        /// <returns>
        /// An <see cref="Object"/> that represents the converted value.
        /// </returns>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The empty string is the only text form this converter parses itself. It yields a
            // default instance, matching the empty string that ConvertTo returns for a null value.
            var valueString = value as string;
            if ((valueString != null) && (valueString == ""))
                return new DAItemPointSubscribeParameters();
            // Any non-empty string and any other source type go to the base converter. The base
            // converter throws NotSupportedException for input it cannot convert.
            return base.ConvertFrom(context, culture, value);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Converts the given object to the specified type, using the specified context and culture.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="culture">
        /// A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed.
        /// </param>
        /// <param name="value">
        /// The <see cref="Object"/> to convert.
        /// </param>
        /// <param name="destinationType">
        /// The <see cref="Type"/> to convert the value parameter to.
        /// </param>
        /// <returns>
        /// An <see cref="Object"/> that represents the converted value.
        /// </returns>
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // A null value is allowed and handled below. A non-null value of any other type is
            // rejected here, before the destination type is checked.
            var asDAItemPointSubscribeParameters = value as DAItemPointSubscribeParameters;
            // ReSharper disable once RedundantCast
            if ((value != null) && (asDAItemPointSubscribeParameters == null))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.DAItemPointSubscribeParametersTypeConverter_ConvertTo_DAItemPointSubscribeParameters,
                    value.GetType()), nameof(value));

            // The InstanceDescriptor branch works on the cast result, so it never sees a value of
            // a foreign type.
            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null value has no constructor to describe, so the empty string stands in for
                // it. ConvertFrom turns that string back into a default instance.
                if (asDAItemPointSubscribeParameters == null)
                    return string.Empty;
                else
                {
                    // The descriptor uses only the parameterless constructor and passes no
                    // arguments. Property values are not carried in the descriptor.
                    var constructorInfo = typeof(DAItemPointSubscribeParameters).GetConstructor(Type.EmptyTypes);
                    // Passing false for isComplete tells the serializer the constructor alone does
                    // not restore the object, so it also writes the remaining properties.
                    return new InstanceDescriptor(constructorInfo, new object[0], false);
                }
            }
            // Other destination types, including string, go to the base converter after the type
            // check above has passed.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
}
