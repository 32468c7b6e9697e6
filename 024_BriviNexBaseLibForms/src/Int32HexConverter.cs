using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// <see cref="System.ComponentModel.TypeConverter" /> for <see cref="System.Int32" /> that converts to/from hexadecimal representation.
    /// </summary>
    //
    // Using a compositing converter (e.g. with StringConverter for exception management) does not seem to work well.
    //
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class Int32HexConverter : Int32Converter
    {
        #region TypeConverter Overrides

        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
        /// <param name="sourceType">A <see cref="T:System.Type"></see> that represents the type you want to convert from.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires",
            MessageId = "1#")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are always accepted, so the user can type either the decimal or the
            // hexadecimal form.
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given value object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"></see> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object"></see> to convert.</param>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted value.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Check for string first. (We cannot check for value != null, as it would cause ambiguous match to other CLR type).
            if (value is string valueString)
            {
                // "255 (0xff)" splits into "255" and "0xff"; spaces and parentheses only separate
                // items. Empty or blank text gives no items, leaves failed true and goes to the
                // inherited parser.
                string[] items = valueString.Split(new[] { ' ', '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
                bool failed = true;

                // The current value is used to decide which part of the typed text the user
                // changed.
                object original = null;
                if (context is GridItem gridItem)
                {
                    // It is a grid item in a PropertyGrid, take the value from there.
                    original = gridItem.Value;
                }
                else if ((context != null) && (context.PropertyDescriptor != null))
                {
                    // It is not a grid item, but we have the PropertyDescriptor (e.g. when using VisualStudio2005View).
                    // Take the current value of the property from there.
                    original = context.PropertyDescriptor.GetValue(context.Instance ?? new object());
                    // Some PropertyDescriptors (e.g. SimpleByteArrayPropertyDescriptor) return a value not based on context.Instance,
                    // so we make sure it does not throw exceptions on null values by constructing a non-null object here
                    // (for better or for worse :-)...
                }

                // Every item must convert to an int. The first item that throws or yields another
                // type stops the loop with failed set, and the whole string then goes to the
                // inherited parser.
                object result = null;
                foreach (string item in items)
                {
                    failed = true;
                    try
                    {
                        object resultItem = base.ConvertFrom(context, culture, item);
                        if (resultItem is int)
                        {
                            // Only one result, that is different from the original value, is acceptable.
                            // (This test allows for both bitness value (e.g. "1") and combined hex+bitness value (e.g. "0x00000001 (1))").
                            if (result == null)
                                if ((original == null) || (!original.Equals(resultItem)))
                                {
                                    // The first item that differs from the current value is kept;
                                    // the inherited Int32Converter reads "0x"-prefixed items as
                                    // hexadecimal. With a current value of 255, both "0x10 (255)"
                                    // and "255 (0x10)" give 16.
                                    result = resultItem;
                                }

                            failed = false;
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                        failed = true;
                    }

                    break;
                }

                if (!failed)
                {
                    return result ?? original;
                }
            }

            // Non-string values, and strings that did not split into valid integers, get plain
            // Int32Converter parsing.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Determines whether this converter can convert an object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="T:System.Type"></see> that represents the type you want to convert to.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // Conversion to string is always offered.
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"></see>. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object"></see> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type"></see> to convert the value parameter to.</param>
        /// <exception cref="T:System.ArgumentNullException">The destinationType parameter is null. </exception>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed. </exception>
        /// <returns>
        /// An <see cref="T:System.Object"></see> that represents the converted value.
        /// </returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override object ConvertTo(
            [CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // Do not test against non-null, as type ascription always returns null, but has the right type (string).
            if ((value is int) && (destinationType == typeof(string)))
            {
                // Both placeholders refer to argument 0, and the leading zeros in the index do not
                // pad the output. So 255 gives "255 (0xff)" and -1 gives "-1 (0xffffffff)". The
                // decimal part uses CurrentCulture, not the culture argument.
                return String.Format(CultureInfo.CurrentCulture, "{0} (0x{00000000:x})", value);
            }
            else
            {
                // Non-int values and other target types keep the Int32Converter behaviour.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        #endregion
    }
}
