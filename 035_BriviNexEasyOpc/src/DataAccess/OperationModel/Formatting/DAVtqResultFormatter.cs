/*
 * Builds a formatter for DAVtqResult values. The constructor sets G as the default format, defines
 * four standard formats as semicolon-separated sections, and registers V and Z as custom
 * specifiers that read the result's Vtq and StatusInfo. All of this setup is done in the
 * constructor, so the formats and specifiers are in place before any instance is used.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.Formatting
{
    /// <summary>
    /// Formatter of <see cref="DAVtqResult"/> values.
    /// </summary>
    [ComVisible(false)]
    public class DAVtqResultFormatter : OperationResultFormatter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAVtqResultFormatter"/> class.
        /// </summary>
        [ContractVerification(false)]
        public DAVtqResultFormatter()
        {
            // .NET formatting patterns
            this.DefaultFormat = "G";

            // An escaped semicolon (\;) is written as literal text, while a bare semicolon starts
            // a new section. F therefore has three sections: the first starts with Success, the
            // other two with *** Failure, and each ends in V.
            DefineStandardFormat("F",
                       "Success C (0xC(X8)): Mb (Dc diagnostics)" +
                       @"\;" + " V" +
                       ";*** Failure: C (0xC(X8)): Mb (Dc diagnostics)" +
                       @"\;" + " V" +
                       ";*** Failure: C (0xC(X8)): Mb (Dc diagnostics)" +
                       @"\;" + " V",
                       includeStandardSpecifiers: true);
            // Has the same shape as F but leaves out the 0x hexadecimal part. V(g) passes g as the
            // parameter for formatting the Vtq.
            DefineStandardFormat("f",
                                 "Success C: Mb (Dc diagnostics)" +
                                 @"\;" + " V(g)" +
                                 ";*** Failure: C: Mb (Dc diagnostics)" +
                                 @"\;" + " V(g)" +
                                 ";*** Failure: C: Mb (Dc diagnostics)" +
                                 @"\;" + " V(g)",
                                 includeStandardSpecifiers: true);
            // Has five sections: three success variants that end in V, then two failure variants
            // with no value part.
            DefineStandardFormat("G",
                                 @"Success" +
                                 @"\;" + " V" +
                                 ";Success (Dc diagnostics)" +
                                 @"\;" + " V" +
                                 ";Success C (0xC(X8))" +
                                 @"\;" + " V" +
                                 ";*** Failure: Mb" +
                                 ";*** Failure C (0xC(X8)): Mb",
                                 includeStandardSpecifiers: true);
            // Has four sections, a shorter form of G that writes the value through V(g).
            DefineStandardFormat("g",
                                 @"Success" +
                                 @"\;" + " V(g)" +
                                 ";Success C" +
                                 @"\;" + " V(g)" +
                                 ";*** Failure: Mb" +
                                 ";*** Failure C: Mb",
                                 includeStandardSpecifiers: true);

            // Custom specifiers
            DefineCustomSpecifier("V()", delegate(OperationResult arg, string parameter, IFormatProvider formatProvider)
                {
                    // The cast means this specifier works only on DAVtqResult instances. The
                    // parameter inside the parentheses is handed to the Vtq's own formatting.
                    return StringUtilities.FormatObject(formatProvider, parameter, ((DAVtqResult)arg).Vtq);
                });
            DefineCustomSpecifier("Z()", delegate(OperationResult arg, string parameter, IFormatProvider formatProvider)
                {
                    // Writes the result's StatusInfo, formatted with the parameter from inside the
                    // parentheses.
                    return ((DAVtqResult)arg).StatusInfo.ToString(parameter);
                });
        }
    }
}
