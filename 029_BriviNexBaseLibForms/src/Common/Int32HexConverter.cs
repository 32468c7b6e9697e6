/*
 * Extends the standard Int32 converter so integers display as decimal plus hex, as in "255
 * (0xff)", and can be typed back in that form. ConvertTo builds the combined text. ConvertFrom
 * splits the text into tokens and parses each one with the base converter. It then compares each
 * result with the value currently held by the grid item or property to pick the token the user
 * changed. CanConvertFrom and CanConvertTo add string to the types the base converter already
 * accepts.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class Int32HexConverter : Int32Converter
{

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
{
    return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
}

[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
{
    var stringValue = value as string;
    if (stringValue != null)
    {
        // The separators drop the parentheses, so "255 (0xff)" yields the tokens "255" and "0xff".
        // RemoveEmptyEntries discards the empty pieces left by repeated spaces.
        var valueStrings = stringValue.Split(new[] { ' ', '(', ')', }, StringSplitOptions.RemoveEmptyEntries);
        bool wasError = true;
        object convertedValue = null;
        // The current value comes from the grid item when the context is one, otherwise from the
        // property descriptor. With no context it stays null, and the first parsed token wins.
        var gridItem = context as GridItem;
        if (gridItem != null)
            convertedValue = gridItem.Value;
        else
        {
            if (context != null && context.PropertyDescriptor != null)
                convertedValue = context.PropertyDescriptor.GetValue(context.Instance ?? new object());
        }

        object selectedValue = null;

        foreach (string valueString in valueStrings)
        {
            wasError = true;
            try
            {
                // Each token must parse to an int through the base converter, which also accepts
                // the 0x hex form. A failed parse or a non-int result breaks out with wasError
                // set, and the whole original string is then handed to the base converter below.
                object newValue = base.ConvertFrom(context, culture, valueString);
                if (newValue is int)
                {
                    if (selectedValue == null)
                    {
                        // The first token that differs from the current value is kept. Example:
                        // the current value is 255 and the text is "255 (0x100)". "255" equals it
                        // and is skipped, "0x100" gives 256, so 256 is returned. If every token
                        // equals the current value, selectedValue stays null and null is returned.
                        if (convertedValue == null || !convertedValue.Equals(newValue))
                        {
                            selectedValue = newValue;
                        }
                    }
                    wasError = false;
                    continue;
                }
            }

            catch (Exception)
            {
                wasError = true;
            }
            break;
        }

        // An empty or all-separator string never enters the loop and leaves wasError true, so it
        // also falls through to the base conversion.
        if (!wasError)
        {
            return selectedValue;
        }
    }
    return base.ConvertFrom(context, culture, value);
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
{
    return (destinationType == typeof(string)) || base.CanConvertTo(context, destinationType);
}

[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
    [CanBeNull] object value, Type destinationType)
{
    if (value is int && destinationType == typeof(string))
    {
        // The {0:x} form of an int is two's complement, so 255 gives "255 (0xff)" and -1 gives "-1
        // (0xffffffff)".
        return string.Format(CultureInfo.CurrentCulture, "{0} (0x{0:x})", value);
    }
    return base.ConvertTo(context, culture, value, destinationType);
}

}

}
