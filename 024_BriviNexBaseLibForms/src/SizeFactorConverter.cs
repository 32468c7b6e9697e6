using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.UnitTestLib.Testers;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Provides a type converter to converter between <see cref="SizeF"/> and its alternative representation.
    /// </summary>
    [Tester(typeof(DefaultCtorTester))]
    [ComVisible(false)]
    public class SizeFactorConverter : SizeFConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object to the given destination type using the context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="destinationType">The type to convert to.</param>
        /// <returns>
        /// <b>True</b> if this converter can perform the conversion; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Work
            // ReSharper disable once ExcessiveIndentation
            if (destinationType == typeof (string))
                return true;

            // Otherwise, call the base class and return
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="value">The value.</param>
        /// <param name="destinationType">The destination type.</param>
        /// <returns>
        /// The converted value.
        /// </returns>
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // Check input value
            if (value != null && !(value is SizeF))
            {
                // Non-SizeF input is rejected before the destination type is looked at, so this
                // also throws for non-string destinations that the base converter might otherwise
                // handle.
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "The value passed to a type converter is not a SizeF, but a '{0}'.", value.GetType()),
                    // ReSharper disable once LocalizableElement
                    "value");
            }

            // Handle destination type of string
            if (destinationType == typeof (string))
            {
                // Handle null value
                if (value == null)
                    return string.Empty;

                // The unboxing here is guaranteed to succeed because null and non-SizeF values
                // have already been handled above.
                SizeF sizeFValue = (SizeF) value;

                // Find the name in the array of the standard sizes
                string namedSizeFactor;
                // A value that matches one of the standard factors is shown by its name rather
                // than by its numbers.
                bool found = SizeFactors.NamedValues.FindName(sizeFValue,
                    out namedSizeFactor);
                // Anything else falls back to SizeF.ToString, which ignores the culture argument
                // and gives text such as "{Width=1.5, Height=2}".
                if (found)
                    return namedSizeFactor;

                // Return the number
                return sizeFValue.ToString();
            }

            // Otherwise, call the base class and return
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
