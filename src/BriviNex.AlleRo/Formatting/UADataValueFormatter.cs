/*
 * Turns a UADataValue into text on top of CommonFormatter: the constructor registers standard
 * format strings together with the custom specifiers those strings are built from, each specifier
 * reading one member of the data value. SelectSection then picks which section of a multi-section
 * format applies, depending on whether the value is present.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Formatting
{
    /// <summary>
    /// Data value formatter.
    /// </summary>
    internal class UADataValueFormatter : BriviNex.BaseLib.Formatting.CommonFormatter<UADataValue>
    {
        /// <summary>
        /// Concatenated into all four timestamp specifier names below, so changing it changes the
        /// default pattern of each of them at once.
        /// </summary>
        internal const string DateTimeDefaultPattern = "!yyyy'-'MM'-'dd'T'HH':'mm':'ss.fff";

        public UADataValueFormatter()
        {
            DefaultFormat = "G";

            // Lowercase variants drop the {Vt...} part, and B/b leave out the @@R part that F/f
            // and G/g carry. B, b, G and g also have a second section after an unescaped
            // semicolon, and SelectSection chooses that section for values without HasValue.
            DefineStandardFormat("B", "V {Vt(N)} @O\\; S;@O\\; S");
            DefineStandardFormat("b", "V @O\\; S;@O\\; S");
            DefineStandardFormat("F", "V {Vt} @O @@R\\; S");
            DefineStandardFormat("f", "V @O @@R\\; S");
            DefineStandardFormat("G", "V {Vt(N)} @O @@R\\; S;@O @@R\\; S");
            DefineStandardFormat("g", "V @O @@R\\; S;@O @@R\\; S");

            DefineCustomSpecifier("Hbs", (arg, formatProvider) => arg.HasBadStatus.ToString(formatProvider));
            DefineCustomSpecifier("Hgs", (arg, formatProvider) => arg.HasGoodStatus.ToString(formatProvider));
            DefineCustomSpecifier("Hus", (arg, formatProvider) => arg.HasUncertainStatus.ToString(formatProvider));
            DefineCustomSpecifier("Hv", (arg, formatProvider) => arg.HasValue.ToString(formatProvider));

            DefineCustomSpecifier("O(" + DateTimeDefaultPattern + ")", (arg, parameter, formatProvider) => DateTimeExtension.ToString2(arg.SourceTimestamp, parameter, formatProvider));
            DefineCustomSpecifier("Ol(" + DateTimeDefaultPattern + ")", (arg, parameter, formatProvider) => DateTimeExtension.ToString2(arg.SourceTimestampLocal, parameter, formatProvider));
            DefineCustomSpecifier("R(" + DateTimeDefaultPattern + ")", (arg, parameter, formatProvider) => DateTimeExtension.ToString2(arg.ServerTimestamp, parameter, formatProvider));
            DefineCustomSpecifier("Rl(" + DateTimeDefaultPattern + ")", (arg, parameter, formatProvider) => DateTimeExtension.ToString2(arg.ServerTimestampLocal, parameter, formatProvider));

            DefineCustomSpecifier("S()", (arg, parameter, formatProvider) => (arg.StatusCode.ToString(parameter, formatProvider)));
            DefineCustomSpecifier("V()", (arg, parameter, formatProvider) =>
                    (BriviNex.BaseLib.Utilities.Internal.StringUtilities.FormatValue(formatProvider, parameter, arg.Value)));
            // Yields an empty string rather than null when ValueType is null or when its Format
            // returns null.
            DefineCustomSpecifier("Vt()", (arg, parameter, _) =>
                    ((arg.ValueType == null) ? null : arg.ValueType.Format(parameter)) ?? ""
                );
        }

        /// <summary>
        /// The one predicate matches a data value lacking a value. With the match read as index 0
        /// and no match as the array length 1, two sections give 2-0-1 = 1 for a missing value and
        /// 2-1-1 = 0 otherwise. A single-section format gives Math.Max(0, -1) or 0, so section 0
        /// either way.
        /// </summary>
        protected override int SelectSection(int count, UADataValue arg)
        {
            var sectionIndex =
                new[]
                {
                    new Predicate<UADataValue>(dataValue => (!dataValue.HasValue)),
                }
                .FindIndexOrCount(predicate => predicate(arg));
            return Math.Max(0, (count - sectionIndex - 1));
        }
    }
}
