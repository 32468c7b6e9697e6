/*
 * Formats DAQuality values. The constructor sets G as the default, defines four standard formats
 * from custom specifiers, and registers each specifier to read one property of the quality. For
 * formats with several sections, SelectSection tests the quality against an ordered list of
 * conditions to pick the section. The first section, which leaves out the limit field, is used
 * only when none of those conditions holds.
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
    /// Formatter of <see cref="DAQuality"/> values.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class DAQualityFormatter : CommonFormatter<DAQuality>
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="DAQualityFormatter"/> class.
        /// </summary>
        [ContractVerification(false)]
        public DAQualityFormatter()
        {
            // .NET formatting patterns
            this.DefaultFormat = "G";

            // F and f have a single section, so SelectSection always returns 0 for them. With
            // count 1 it computes Math.Max(0, -index), which is 0 for any index.
            DefineStandardFormat("F", "C S L (N)");
            DefineStandardFormat("f", "C S L");
            // The five sections match the four predicates in SelectSection. Section 0 has only
            // status and numerical value and is used when no predicate holds; sections 1 to 4 add
            // the limit field.
            DefineStandardFormat("G", "S (N);S L (N);S L (N);S L (N);S L (N)");
            // Has the same five-way split as G but without the numerical value.
            DefineStandardFormat("g", "S;S L;S L;S L;S L");

            //  Custom specifiers

            // Values related to the "Quality Choice" bit field:
            DefineCustomSpecifier("C()", delegate(DAQuality arg, string parameter, IFormatProvider formatProvider)
                {
                    // The text between the parentheses goes to the bit field's ToString as its
                    // format. The n variants below format the numerical form of the same field,
                    // also using the format provider.
                    return arg.QualityChoiceBitField.ToString(parameter);
                });
            DefineCustomSpecifier("Cn()", delegate(DAQuality arg, string parameter, IFormatProvider formatProvider)
                {
                    return arg.QualityChoiceBitFieldNumerical.ToString(parameter, formatProvider);
                });

            // Classification bitfield:
            DefineCustomSpecifier("Ib", delegate(DAQuality arg, IFormatProvider formatProvider)
                {
                    return arg.IsBad.ToString(formatProvider);
                });
            DefineCustomSpecifier("Ig", delegate(DAQuality arg, IFormatProvider formatProvider)
                {
                    return arg.IsGood.ToString(formatProvider);
                });
            DefineCustomSpecifier("Iu", delegate(DAQuality arg, IFormatProvider formatProvider)
                {
                    return arg.IsUncertain.ToString(formatProvider);
                });

            // Limit bit field:
            DefineCustomSpecifier("L()", delegate(DAQuality arg, string parameter, IFormatProvider formatProvider)
                {
                    // The limit bit field is formatted the same way as the quality-choice field
                    // above.
                    return arg.LimitBitField.ToString(parameter);
                });
            DefineCustomSpecifier("Ln()", delegate(DAQuality arg, string parameter, IFormatProvider formatProvider)
                {
                    return arg.LimitBitFieldNumerical.ToString(parameter, formatProvider);
                });

            // Numerical value
            DefineCustomSpecifier("N()", delegate(DAQuality arg, string parameter, IFormatProvider formatProvider)
                {
                    // Writes the whole quality as one number, using the parameter as a numeric
                    // format string.
                    return arg.NumericalValue.ToString(parameter, formatProvider);
                });

            // Values related to the "Status" special bit field:
            DefineCustomSpecifier("S()", delegate(DAQuality arg, string parameter, IFormatProvider formatProvider)
                {
                    return arg.StatusBitField.ToString(parameter);
                });
            DefineCustomSpecifier("Sn()", delegate(DAQuality arg, string parameter, IFormatProvider formatProvider)
                {
                    return arg.StatusBitFieldNumerical.ToString(parameter, formatProvider);
                });

            // Status info:
            DefineCustomSpecifier("Z()", delegate(DAQuality arg, string parameter, IFormatProvider formatProvider)
                {
                    // Writes the StatusInfo, formatted with the parameter.
                    return arg.StatusInfo.ToString(parameter);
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
        protected override int SelectSection(int count, DAQuality arg)
        {
            // The predicates are ordered from most to least serious: bad, not good, a good quality
            // whose status is not GoodNonspecific, then a limit other than LimitOk. A later
            // predicate decides the section only when every earlier one is false.
            Predicate<DAQuality>[] predicates =
            {
                delegate(DAQuality quality) { return quality.IsBad; },
                delegate(DAQuality quality) { return ! quality.IsGood; },
                delegate(DAQuality quality) { return quality.StatusBitField != DAStatusChoice.GoodNonspecific; },
                delegate(DAQuality quality) { return quality.LimitBitField != DALimitChoice.LimitOk; },
            };
            // index is the position of the first predicate that holds for arg, or 4 when none
            // does.
            int index = predicates.FindIndexOrCount(
                delegate(Predicate<DAQuality> predicate) { return predicate(arg); });
            // Math.Max keeps the result at 0 or more when a format has fewer sections than
            // predicates. For the five-section G: a bad quality gives index 0 and section 4. A
            // good GoodNonspecific quality with LimitOk gives index 4 and section 0. A good
            // quality with another status gives index 2 and section 2.
            return Math.Max(0, count - index - 1);
        }
        #endregion
    }
}
