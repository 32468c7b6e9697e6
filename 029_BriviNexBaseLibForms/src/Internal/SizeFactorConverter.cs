using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Drawing;

namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// Represents converter for <see cref="SizeF"/> values used used in
    /// factor properties that substitute for <see cref="Size"/> properties.
    /// </summary>
    [ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
    public
#pragma warning restore 1591 // Missing XML comment for publicly visible type or member
        class SizeFactorConverter : SizeFConverter
    {
        /// <summary>
        /// Determines whether this converter can convert an object to a specified type.
        /// </summary>
        /// <param name="context"><note type="important">Not used.</note></param>
        /// <param name="destinationType">The type to which the value of this converter is being converted.</param>
        /// <returns>
        /// <c>true</c> if this converter can perform the conversion;
        /// otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // String is claimed here so that ConvertTo's named-factor display is always reachable,
            // whatever the base converter reports.
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts a specified value to a specified type.
        /// </summary>
        /// <param name="context"><note type="important">Not used.</note></param>
        /// <param name="culture"><note type="important">Not used.</note></param>
        /// <param name="value">The value to be converted.</param>
        /// <param name="destinationType">The type to which to convert the value.</param>
        /// <returns>An object representing the converted value.</returns>
        /// The <paramref name="value"/> parameter actually represents a value of type
        /// <see cref="SizeF"/>, just the declared type of the parameter is only
        /// <see cref="object"/> for compatibility with .NET base class.
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context,
            [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // A boxed SizeF unboxes to a SizeF? here; any other non-null type gives null, which
            // the next check turns into an ArgumentException.
            var valueSizeF = value as SizeF?;

            if ((value != null) && (valueSizeF == null))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    "The value passed to a type converter is not a SizeF, but a '{0}'.", value.GetType()), "value");

            if (destinationType == typeof(string))
            {
                // A null value shows as an empty string rather than failing, so a cleared property
                // displays blank.
                if (value == null)
                    return string.Empty;
                var sizeF = valueSizeF.GetValueOrDefault();
                // A size that matches a named factor is shown by its name; any other size falls
                // back to SizeFConverter, which formats it with the culture argument.
                if (SizeFactors.NamedValues.FindName(sizeF, out string name))
                    return name;
                return base.ConvertTo(context, culture, value, destinationType);
            }
            // Non-string destinations go to SizeFConverter, which receives the original value and
            // culture.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
