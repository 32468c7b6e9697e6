/*
 * Formats SparkplugData values through standard formats that expand into custom specifiers for
 * value, value type, flags and timestamp, with "G" as the default. Each standard format has two
 * ";"-separated sections: the first adds "@T" for the timestamp, the second omits it.
 * SelectSection chooses the section for each value.
 */
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasySparkplug.Formatting
{
    /// <summary>
    /// An object that formats the <see cref="SparkplugData"/> class.
    /// </summary>
    internal class SparkplugDataFormatter : CommonFormatter<SparkplugData>
    {
        internal const string DateTimeDefaultPattern = "!yyyy'-'MM'-'dd'T'HH':'mm':'ss.fff";

        public SparkplugDataFormatter()
        {
            DefaultFormat = "G";
            DefineStandardFormat("F", "V {Vt} @T;V {Vt}");
            DefineStandardFormat("G", "V {Vt(N)} @T;V {Vt(N)}");
            DefineStandardFormat("g", "V @T;V");

            DefineCustomSpecifier("Ht",
                (arg, formatProvider) => arg.HasTimestamp.ToString(formatProvider));
            DefineCustomSpecifier("It",
                (arg, formatProvider) => arg.IsTransient.ToString(formatProvider));
            DefineCustomSpecifier($"T({DateTimeDefaultPattern})",
                (arg, parameter, formatProvider) => arg.Timestamp.ToString2(parameter, formatProvider));
            DefineCustomSpecifier($"Tl({DateTimeDefaultPattern})",
                (arg, parameter, formatProvider) => arg.TimestampLocal.ToString2(parameter, formatProvider));
            DefineCustomSpecifier("V()",
                (arg, parameter, formatProvider) => StringUtilities.FormatValue(formatProvider, parameter, arg.Value));
            DefineCustomSpecifier("Vt()",
                (arg, parameter, formatProvider) => arg.ValueType?.Format(parameter)??"");
        }

        protected override int SelectSection(int count, SparkplugData arg)
        {
            // The single predicate matches data without a timestamp, giving index 0; with count 2
            // that selects section 1, which has no timestamp. Data with a timestamp gives index 1,
            // so count 2 selects section 0. Math.Max keeps single-section formats at section 0.
            int timestampIndex = new[]
            {
                new global::System.Predicate<SparkplugData>(dataValue => !dataValue.HasTimestamp),
            }.FindIndexOrCount(predicate => predicate(arg));
            return global::System.Math.Max(0, count - timestampIndex - 1);
        }
    }
}
