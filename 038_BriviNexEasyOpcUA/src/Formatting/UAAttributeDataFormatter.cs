/*
 * Formats UAAttributeData objects through format strings. The constructor maps each standard
 * one-letter format to a pattern and registers custom specifiers, each of which renders one
 * property of the data. SelectSection then picks which semicolon-separated section of a pattern is
 * used, based on whether the data carries a value.
 */
using System;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.UA.Formatting
{
    /// <summary>
    /// A formatter for objects of type `UAAttributeData`.
    /// </summary>
    internal class UAAttributeDataFormatter : CommonFormatter<UAAttributeData>
    {
        /// <summary>
        /// Default date-time pattern for the timestamp specifiers: year-month-day, a literal T,
        /// then time with milliseconds, e.g. 2000-01-02T03:04:05.678.
        /// </summary>
        private const string DateTimeDefaultPattern = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.fff";

        public UAAttributeDataFormatter()
        {
            DefaultFormat = "G";

            // Patterns with two sections keep the value in the first and drop it in the second.
            // SelectSection picks the second when the data has no value.
            DefineStandardFormat("B", "V {Vt} @O\\; S;@O\\; S");
            DefineStandardFormat("b", "V @O\\; S;@O\\; S");
            DefineStandardFormat("F", @"V {Vt} @O @@R\; S");
            DefineStandardFormat("f", @"V @O @@R\; S");
            DefineStandardFormat("G", @"V {Vt} @O @@R\; S;@O @@R\; S");
            DefineStandardFormat("g", @"V @O @@R\; S;@O @@R\; S");

            DefineCustomSpecifier("Hbs", (arg, formatProvider) => arg.HasBadStatus.ToString(formatProvider));
            DefineCustomSpecifier("Hgs", (arg, formatProvider) => arg.HasGoodStatus.ToString(formatProvider));
            DefineCustomSpecifier("Hus", (arg, formatProvider) => arg.HasUncertainStatus.ToString(formatProvider));
            DefineCustomSpecifier("Hv", (arg, formatProvider) => arg.HasValue.ToString(formatProvider));
            // The pattern in parentheses is this specifier's default parameter, so timestamps use
            // it when no other is given. S() and V() below have empty parentheses.
            DefineCustomSpecifier("O(" + DateTimeDefaultPattern + ")", (arg, parameter, formatProvider) => arg.SourceTimestamp.ToString(parameter, formatProvider));
            DefineCustomSpecifier("Ol(" + DateTimeDefaultPattern + ")", (arg, parameter, formatProvider) => arg.SourceTimestampLocal.ToString(parameter, formatProvider));
            DefineCustomSpecifier("R(" + DateTimeDefaultPattern + ")", (arg, parameter, formatProvider) => arg.ServerTimestamp.ToString(parameter, formatProvider));
            DefineCustomSpecifier("Rl(" + DateTimeDefaultPattern + ")", (arg, parameter, formatProvider) => arg.ServerTimestampLocal.ToString(parameter, formatProvider));
            DefineCustomSpecifier("S()", (arg, parameter, formatProvider) => arg.StatusCode.ToString(parameter, formatProvider));
            // Passes the parameter and provider to FormatValue, so value formatting follows the
            // caller's parameter.
            DefineCustomSpecifier("V()", (arg, parameter, formatProvider) => StringUtilities.FormatValue(formatProvider, parameter, arg.Value));
            DefineCustomSpecifier("Vt", (arg, formatProvider) => StringUtilities.FormatObject(formatProvider, null, arg.ValueType));
        }

        protected override int SelectSection(int count, UAAttributeData arg)
        {
            Predicate<UAAttributeData> predicate = delegate(UAAttributeData attributeData) { return !attributeData.HasValue; };
            int sectionIndex = new[] { predicate }.FindIndexOrCount(x => x(arg));
            // Counts sections from the front. With two sections and no value, the index is 0,
            // giving 2-0-1=1, the second section. Going by its name, FindIndexOrCount returns 1
            // when the data has a value, giving 0. With one section, Math.Max keeps the result at
            // 0.
            return Math.Max(0, count - sectionIndex - 1);
        }
    }
}
