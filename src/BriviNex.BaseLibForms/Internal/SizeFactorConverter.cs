using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// TypeConvert class for SizeF.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class SizeFactorConverter : SizeFConverter
    {
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">Provide a <see cref="ITypeDescriptorContext"/> as context information.</param>
        /// <param name="destinationType">The destination type.</param>
        /// <returns>Whether the conversion is possible.</returns>
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // A null destination type throws before base is consulted.
            Always.RequiresNotNull(destinationType, nameof(destinationType));

            // String is always reported as convertible, whatever the base converter would answer.
            if (destinationType == typeof(String))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">Provided a <see cref="ITypeDescriptorContext"/> for additional context information.</param>
        /// <param name="culture">A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="Object"/> to convert.</param>
        /// <param name="destinationType">The target type.</param>
        /// <returns>An <see cref="Object"/> that represents the converted value.</returns>
        [SecuritySafeCritical] // i.e. not security critical
        public override Object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo? culture, [CanBeNull] Object value, Type destinationType)
        {
            Always.RequiresNotNull(destinationType, nameof(destinationType));

            // See what the object is
            SizeF? sizeFValue = value as SizeF?;
            // Null passes through to the branches below, but any non-null value that is not a
            // SizeF throws ArgumentException.
            if (value != null && !sizeFValue.HasValue)
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "The value passed to a type converter is not a SizeF, but a '{0}'.", value.GetType()), nameof(value)).SetErrorId("BriviNex.{4EF81458}");
            }

            // Attempt conversion into the requested type
            if (destinationType == typeof(string))
            {
                // A null value becomes an empty string instead of being handed to the base
                // converter.
                if (value == null)
                {
                    return String.Empty;
                }
                var sizeF = sizeFValue!.Value;
                // A factor that matches a named entry is shown by that name. Any other factor
                // falls back to SizeFConverter, which formats it with the culture argument.
                if (SizeFactors.NamedValues.FindName(sizeF, out string name))
                {
                    return name;
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            // Every other destination type, InstanceDescriptor included, is left to
            // SizeFConverter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
