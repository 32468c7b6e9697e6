/*
 * Formats DAVtq values. The constructor sets G as the default and defines four standard formats
 * built from custom specifiers for value, value type, timestamp and quality. SelectSection picks
 * the second section of a two-section format when the VTQ has no value, so the value and its type
 * are left out of the text.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Formatting
{
    /// <summary>
    /// <see cref="DAVtq"/> formatter.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ContractVerification(false)]
    public class DAVtqFormatter : CommonFormatter<DAVtq>
    {
        /// <summary>
        /// Quoting the separators makes them literal, so they do not change with the date and time
        /// separators of the format provider's culture. fff adds milliseconds to the time.
        /// </summary>
        private const string DateTimeDefaultPattern = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.fff";

        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="DAVtqFormatter"/> class.
        /// </summary>
        public DAVtqFormatter()
        {
            // .NET formatting patterns
            this.DefaultFormat = "G";

            // The escaped semicolon is written as text; only a bare semicolon starts a new
            // section, so F and f each have a single section.
            DefineStandardFormat("F", "V {Vt} @T" + @"\;" + " Q");
            DefineStandardFormat("f", "V @T" + @"\;" + " Q");
            // G has two sections: the first has value, type, timestamp and quality, the second
            // only timestamp and quality.
            DefineStandardFormat("G", "V {Vt} @T" + @"\;" + " Q;@T" + @"\;" + " Q");
            DefineStandardFormat("g", "V @T" + @"\;" + " Q;@T" + @"\;" + " Q");

            //  Custom specifiers

            // Has value
            DefineCustomSpecifier("Hv", delegate(DAVtq arg, IFormatProvider formatProvider)
                {
                    // Hv takes no parameter and writes whether the VTQ holds a value.
                    return arg.HasValue.ToString(formatProvider);
                });


            // Quality
            DefineCustomSpecifier("Q()", delegate(DAVtq arg, string parameter, IFormatProvider formatProvider)
                {
                    // The parameter and the format provider pass straight to the quality's own
                    // ToString.
                    return arg.Quality.ToString(parameter, formatProvider);
                });

            // Timestamp
            DefineCustomSpecifier("T(" + DateTimeDefaultPattern + ")",
                delegate(DAVtq arg, string parameter, IFormatProvider formatProvider)
                    {
                        // The default pattern sits inside the parentheses of the registration,
                        // which gives T a parameter when a format, such as the standard ones here,
                        // writes T alone.
                        return arg.Timestamp.ToString(parameter, formatProvider);
                    });

            // Local timestamp
            DefineCustomSpecifier("Tl(" + DateTimeDefaultPattern + ")",
                delegate(DAVtq arg, string parameter, IFormatProvider formatProvider)
                {
                    // Tl works like T but writes the local-time form of the timestamp.
                    return arg.TimestampLocal.ToString(parameter, formatProvider);
                });

            // Value
            DefineCustomSpecifier("V()", delegate(DAVtq arg, string parameter, IFormatProvider formatProvider)
                {
                    // The parameter and the format provider go to StringUtilities.FormatValue
                    // together with the raw value.
                    return StringUtilities.FormatValue(formatProvider, parameter, arg.Value);
                });

            // Value type
            DefineCustomSpecifier("Vt", delegate(DAVtq arg, IFormatProvider formatProvider)
                {
                    // A null format is passed because Vt takes no parameter, so the type is
                    // formatted with the provider alone.
                    return StringUtilities.FormatObject(formatProvider, null, arg.ValueType);
                });
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Selects the section of compound formatting string to be evaluated.
        /// </summary>
        /// <param name="count">
        /// Count of sections in the formatting string.
        /// </param>
        /// <param name="arg">
        /// Object being formatted.
        /// </param>
        /// <returns>
        /// Index of section to be evaluated.
        /// </returns>
        protected override int SelectSection(int count, DAVtq arg)
        {
            // !HasValue is the only predicate, so index is 0 when there is no value and 1 when
            // there is one.
            Predicate<DAVtq>[] predicates =
            {
                delegate(DAVtq vtq) { return ! vtq.HasValue; },
            };
            int index = predicates.FindIndexOrCount(
                delegate(Predicate<DAVtq> predicate) { return predicate(arg); });
            // For the two-section G, a missing value gives 2 - 0 - 1 = 1, the
            // timestamp-and-quality section, and a present value gives 2 - 1 - 1 = 0, the full
            // section. The single-section F and f always get 0.
            return Math.Max(0, count - index - 1);
        }

        #endregion
    }
}
