using System;
using System.ComponentModel;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Utilities;

// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable RedundantOverriddenMember

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Type converter for UAStatusCode: parses a code bits name or an unsigned number; conversion
    /// to other types is left to the base converter.
    /// </summary>
    internal class UAStatusCodeTypeConverter : System.ComponentModel.ExpandableObjectConverter
    {
        #region Class Invariant

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion

        /// <summary>
        /// One shared UInt32Converter parses numeric status code text for every instance.
        /// </summary>
        [NotNull] private static readonly UInt32Converter UInt32Converter = new();
        
        /// <summary>
        /// Overrides the CanConvertFrom method of TypeConverter.
        /// The ITypeDescriptorContext interface provides the context for the
        /// conversion. Typically, this interface is used at design time to
        /// provide information about the design-time container.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="sourceType">Source type.</param>
        /// <returns>
        /// True if the converter can convert from the source to the specified destination type.
        /// False otherwise.
        /// </returns>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, Type sourceType)
        {
            // Strings are accepted whatever the base converter says, so property editors allow
            // typing a status code.
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Tells whether the converter can convert a source type to the specified destination type.
        /// </summary>
        /// <param name="context">Type descriptor context.</param>
        /// <param name="destinationType">Destination type.</param>
        /// <returns>
        /// True if the converter can convert from the source to the specified destination type.
        /// False otherwise.
        /// </returns>
        public override bool CanConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext? context, Type destinationType)
        {
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Convert from string.
        /// </summary>
        /// <param name="context">Type descriptor context.</param>
        /// <param name="culture"><see cref="CultureInfo"/> in case culture related conversions are needed.</param>
        /// <param name="value">Object to convert.</param>
        /// <returns>Converted object.</returns>
        public override object? ConvertFrom(System.ComponentModel.ITypeDescriptorContext? context, CultureInfo? culture, object? value)
        {
            var stringValue = value as string;
            if (stringValue is not null)
            {
                // For empty string, use the null object.
                if (stringValue.IsEmpty())
                {
                    // The empty string maps to the default status code.
                    return new UAStatusCode();
                }

                // A code bits name is tried first, so text matching a name never reaches numeric
                // parsing; the sub-code bits are set to 0.
                if (UACodeBitsUtilities.FindCodeBits(stringValue, out UACodeBits codeBits))
                {
                    return new UAStatusCode(codeBits, 0);
                }

                // Text that is neither empty nor a code bits name is parsed as a 32-bit unsigned
                // number; text that fails to parse throws from the UInt32Converter.
                return new UAStatusCode((uint)UInt32Converter.ConvertFrom(context, culture, value)!);
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Convert to a specified destination type.
        /// </summary>
        /// <param name="context">Type descriptor context.</param>
        /// <param name="culture"><see cref="CultureInfo"/> in case culture related conversions are needed.</param>
        /// <param name="value">Object to convert.</param>
        /// <param name="destinationType">Destination type to convert to.</param>
        /// <returns>Converted object.</returns>
        public override object? ConvertTo([CanBeNull] System.ComponentModel.ITypeDescriptorContext? context, [CanBeNull] CultureInfo? culture, [CanBeNull] object? value, Type? destinationType)
        {
            return base.ConvertTo(context, culture, value, destinationType!);
        }
    }
}
