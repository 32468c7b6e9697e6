using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Converts <see cref="int"/> value with the extension that the value can also be in hexadecimal format
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class Int32HexConverter : Int32Converter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return
                (sourceType == typeof(string)) ||
                base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only strings get the token parsing below. Any other value goes straight to the base
            // conversion.
            string argString = value as string;
            if (argString != null)
            {
                // Split string by character "(" and ")" in case the user changed the string return value by this converter
                string[] stringArray = argString.Split(new[] { ' ', '(', ')' }, StringSplitOptions.RemoveEmptyEntries);

                // Starts true so that a blank string, which yields no tokens, falls back to the
                // base conversion of the whole text.
                bool wasException = true;

                // The current value is read so that a token still equal to it can be passed over.
                // This lets an edit to either the decimal or the hex part win: with 12 shown as
                // "12 (0xc)", editing it to "12 (0x20)" yields 32.
                object originalValue = null;
                {
                    var gridItem = context as GridItem;
                    if (gridItem != null)
                    {
                        originalValue = gridItem.Value;
                    }
                    else if (context != null && context.PropertyDescriptor != null)
                    {
                        // GetValue is always given a non-null instance, even when the context has
                        // none.
                        originalValue = context.PropertyDescriptor.GetValue(context.Instance ?? new object());
                    }
                }

                object convertedValue = null;
                foreach (var item in stringArray)
                {
                    wasException = true;

                    try
                    {
                        // The base converter reads a "0x"-prefixed token as hexadecimal and a
                        // plain token as decimal.
                        var itemValue = base.ConvertFrom(context, culture, item);
                        var intValue = itemValue as int?; // This is not ambiguous this way
                        if (intValue != null)
                        {
                            // Only the first token that differs from the current value is kept.
                            // The later tokens still have to parse.
                            if (convertedValue == null)
                            {
                                if (originalValue == null || !originalValue.Equals(itemValue))
                                {
                                    convertedValue = itemValue;
                                }
                            }
                            wasException = false;
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                        wasException = true;
                    }
                    // Reached when a token fails to parse. The whole string then goes to the base
                    // conversion, which decides the result.
                    break;
                }

                if (!wasException)
                {
                    return convertedValue ?? originalValue;
                }
            }

            // default conversion
            return
                base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type destinationType)
        {
            return
                (destinationType == typeof(string)) ||
                base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value,
            Type destinationType)
        {
            if (value is int && destinationType == typeof(string))
            {
                // The index written as 00000000 is still argument 0 with format x. So 255 gives
                // "255 (0xff)" and -1 gives "-1 (0xffffffff)", the form ConvertFrom splits and
                // reads back.
                return string.Format(CultureInfo.CurrentCulture, "{0} (0x{00000000:x})", value);
            }

            // default conversion
            return
                base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
