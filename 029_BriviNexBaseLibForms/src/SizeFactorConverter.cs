using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// A custom type converter for type <see cref="T:System.Drawing.SizeF"/> that can convert the values
    /// to strings getting better values defined by members of the <see cref="T:BriviNex.BaseLib.Forms.SizeFactors"/>
    /// static class.
    /// </summary>
    [ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class SizeFactorConverter : SizeFConverter
    {
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">
        /// A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="destinationType">
        /// A <see cref="T:System.Type"/> that represents the type you want to convert to.
        /// </param>
        /// <returns>
        /// <b>true</b> if this converter can perform the conversion; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Only string is claimed directly; every other target type, including
            // InstanceDescriptor, is left to the SizeF converter's own rules.
            if (destinationType == typeof(string))
                return true;

            // For other target types, call base class.
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">
        /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
        /// </param>
        /// <param name="culture">
        /// A <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.
        /// </param>
        /// <param name="value">
        /// The <see cref="T:System.Object"/> to convert.
        /// </param>
        /// <param name="destinationType">
        /// The <see cref="T:System.Type"/> to convert the value parameter to.
        /// </param>
        /// <returns><para>
        /// An <see cref="T:System.Object"/> that represents the converted value.
        /// </para></returns>
        /// <exception cref="T:System.ArgumentException"><para>
        /// The <paramref name="value"/> parameter is not <c>null</c> and is not a valid value for this type.
        /// </para></exception>
        [SecuritySafeCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            // A null value is accepted and passes through, so the check only rejects non-null
            // values of another type; an unboxing cast below would otherwise fail with a less
            // helpful exception.
            if ((value != null) && !(value is SizeF))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "The value passed to a type converter is not a SizeF, but a '{0}'.", value.GetType()), nameof(value));
            }

            // The nullable cast keeps a null value as an empty SizeF? instead of throwing, which
            // is why null is tested before Value is read.
            SizeF? sizeF = (SizeF?) value;

            if (destinationType == typeof(string))
            {
                // Null maps to an empty string, so an unset size shows as a blank cell instead of
                // an exception.
                if (value == null)
                {
                    // Return empty string in this case.
                    return string.Empty;
                }
                else
                {
                    // Find a less scary representation of the given size, when possible.
                    string stringRepresentation;
                    // A matching named factor wins over the numeric text; only when no name
                    // matches does the plain SizeF.ToString form appear.
                    if (SizeFactors.NamedValues.FindName(sizeF.Value, out stringRepresentation))
                        return stringRepresentation;

                    // No, we have to use the standard representation.
                    return sizeF.Value.ToString();
                }
            }
            else
            {
                // For other destination types, call base class.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
