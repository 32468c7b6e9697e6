using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// A base type converter that first tries to convert using an enumeration of other converters, before using the base converter.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CompositeConverter : TypeConverter
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseConverter">Base type converter, to use if the other converters cannot convert.</param>
        /// <param name="converters">Other converters to use before using the base converter.</param>
        public CompositeConverter([NotNull] TypeConverter baseConverter, [NotNull] IEnumerable<TypeConverter> converters)
        {
            // The converters sequence is kept as given and enumerated again on every
            // CanConvertFrom and ConvertFrom call. Its order is the order in which conversions are
            // attempted.
            Contract.Requires<ArgumentNullException>(baseConverter != null, "baseConverter");
            Contract.Requires<ArgumentNullException>(converters != null, "converters");

            _baseConverter = baseConverter;
            _converters = converters;
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // Conversion to other types uses only the base converter; the other converters are
            // never consulted for it.
            return _baseConverter.ConvertTo(context, culture, value, destinationType);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            return _baseConverter.CanConvertTo(context, destinationType);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "1#")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // This is true as soon as any converter accepts the source type; otherwise the
            // base converter answer is used.
            foreach (TypeConverter converter in _converters)
            {
                if (converter.CanConvertFrom(context, sourceType))
                    return true;
            }

            return _baseConverter.CanConvertFrom(context, sourceType);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "0#")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            foreach (TypeConverter converter in _converters)
            {
                try
                {
                    // The first converter that does not throw wins, even if it returns null. An
                    // exception of any type moves on to the next converter.
                    object resultValue = converter.ConvertFrom(context, culture, value);
                    return resultValue;
                }
                catch (Exception)
                {
                    // Try next converter...
                }
            }

            // This runs when every converter threw or none were given. The base converter
            // then handles the value.
            return _baseConverter.ConvertFrom(context, culture, value);
        }

        // ReSharper disable NotAccessedField.Local
        [NotNull]
        private readonly TypeConverter _baseConverter;
        [NotNull]
        private readonly IEnumerable<TypeConverter> _converters;
        // ReSharper restore NotAccessedField.Local
    }
}
