using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.StatusCodes.ComponentModel.Design;


namespace BriviNex.EasyOpc.UA
{
    #region UAStatusCodeTypeConverter Class

    /// <summary>
    /// Type converter for <see cref="UAStatusCode"/>.
    /// </summary>
    class UAStatusCodeTypeConverter : ExpandableObjectConverter
    {
        #region Class Invariants

        /// <summary>
        /// Class invariants.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        // ReSharper disable once UnusedMember.Local
        private static void ClassInvariant()
        {
            // The shared converter instance is created once and is never replaced.
            Contract.Invariant(UInt32Converter != null);
        }
        #endregion
        #region Private Static Data

        /// <summary>
        /// Converter to use for numeric value.
        /// </summary>
        [NotNull]
        private static readonly UInt32Converter UInt32Converter = new UInt32Converter();
        #endregion
        #region TypeConverter Overrides

        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter,
        /// using the specified context.
        /// </summary>
        /// <param name="context">
        /// <para>An <see cref="ITypeDescriptorContext" /> that provides a format context.</para>
        /// </param>
        /// <param name="sourceType">
        /// <para>A <see cref="T:System.Type" /> that represents the type you want to convert from.</para></param>
        /// <returns>
        /// <para>
        /// <see langword="true" /> if this converter can perform the conversion; otherwise, <see langword="false" />.
        /// </para>
        /// </returns>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only string is added as a source type; all other source types follow the base rules.
            NoContract.RequiresNotNull(sourceType, "sourceType");
            if (sourceType == typeof (string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }


        /// <summary>
        /// Returns whether this converter can convert the object to the specified type,
        /// using the specified context.
        /// </summary>
        /// <param name="context">
        /// <para>An <see cref="ITypeDescriptorContext"/> that provides a format context.</para>
        /// </param>
        /// <param name="destinationType">
        /// <para>A <see cref="T:System.Type"/> that represents the type to which to convert the value.</para>
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "Argument 'destinationType' is never null.")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Fall to my base:
            return base.CanConvertTo(context, destinationType);
        }


        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <returns>
        /// <para>An <see cref="T:System.Object"/> that represents the converted value.</para>
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "Argument 'value' is optional and can be 'null'.")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Non-string values, including null, go to the base converter.
            var stringValue = value as string;
            if (stringValue != null)
            {
                // Empty
                if (stringValue.IsEmpty()) return new UAStatusCode();
                // Common value
                int resultCodeBits;
                // A recognised name maps to its code bits, with zero as the second constructor
                // argument.
                if (UACodeBits.FindCodeBits(stringValue, out resultCodeBits)) return new UAStatusCode(resultCodeBits, 0);
                // Numeric value
                var numericValue = (uint) UInt32Converter.ConvertFrom(context, culture, value);
                // Text that is neither empty nor a known name is parsed as an unsigned 32-bit
                // number in the given culture; text that does not parse makes UInt32Converter
                // throw.
                return new UAStatusCode(numericValue);
            }

            // Fall to my base:
            return base.ConvertFrom(context, culture, value);
        }


        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">
        /// <para>The <see cref="T:System.Globalization.CultureInfo" /> to use as the current culture.</para></param>
        /// <param name="value">
        /// <para>The <see cref="T:System.Object" /> to convert.</para></param>
        /// <param name="destinationType">
        /// <para>The <see cref="T:System.Type" /> to convert the <paramref name="value" /> parameter to.</para>
        /// </param>
        /// <returns>
        /// <para>An <see cref="T:System.Object" /> that represents the converted value.</para>
        /// </returns>
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            Justification = "Argument 'context' is optional and can be 'null'.")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value,
            Type destinationType)
        {
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
    #endregion
}
