/*
 * Renders a UAStatusCode as the text for its code bits, appending the flag bits in hex only when
 * any are set. The format argument does not change the output.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using BriviNex.BaseLib.Formatting;

namespace BriviNex.EasyOpc.UA.Formatting
{
    internal class UAStatusCodeFormatter : CommonFormatter<UAStatusCode>
    {
        public UAStatusCodeFormatter()
        {
            DefaultFormat = "G";
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Naming", "CA1719:ParameterNamesShouldNotMatchMemberNames", MessageId = "0#")]
        public override string Format(string format, UAStatusCode arg, IFormatProvider formatProvider)
        {
            string codeBitsString = UACodeBits.MakeString(arg.CodeBits);
            int flagBits = arg.FlagBits;
            if (flagBits == 0)
            {
                return codeBitsString;
            }
            // X4 pads to four hex digits, e.g. flag bits 0x400 add "[0x0400]" after the code-bits
            // text.
            return String.Format(CultureInfo.CurrentCulture, "{0}[0x{1:X4}]", codeBitsString, flagBits);
        }
    }
}
