using System;
using System.Globalization;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Extensions;

namespace BriviNex.EasyOpc.UA.Formatting
{
    /// <summary>
    /// Status code formatter.
    /// </summary>
    internal class UAStatusCodeFormatter : BriviNex.BaseLib.Formatting.CommonFormatter<UAStatusCode>
    {
        public UAStatusCodeFormatter()
        {
            DefaultFormat = "G";
        }

        /// <summary>
        /// The format string and provider are not used; the output is always the code text plus any
        /// flag bits.
        /// </summary>
        public override string Format(string format, UAStatusCode arg, IFormatProvider formatProvider)
        {
            // Get string describing the basic code
            var codeString = arg.CodeBits.MakeString();

            // If there are no flag bits, return the code string
            var flagBits = arg.FlagBits;
            // Example: a code with flag bits 0x0400 prints as its code text followed by
            // "[0x0400]"; with no flag bits only the code text is returned.
            if (flagBits == 0)
                return codeString;

            // If there are flag bits, append them after the code string; so far, we don't know any flag bits by names, therefore, always use hexadecimal representation
            return string.Format(CultureInfo.CurrentCulture, "{0}[0x{1:X4}]", codeString, flagBits);
        }
    }
}
