/*
 * Renders an OperationResult as text through the CommonFormatter base. The constructor registers
 * four named formats, each a list of sections separated by semicolons, plus specifiers that pull
 * single properties from the result. When a format is applied, SelectSection picks a section from
 * whether the result failed, has a non-zero error code or has diagnostics. Graver outcomes land on
 * later, more detailed sections, and "G" is the default.
 */
using System;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.OperationModel.Formatting
{
    /// <summary>
    /// Formats an operation result.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class OperationResultFormatter : CommonFormatter<OperationResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OperationResultFormatter"/> class.
        /// </summary>
        public OperationResultFormatter()
        {
            DefaultFormat = "G";
            // F and f have three sections, and sections 1 and 2 are identical, so every failure
            // prints the same way. F adds the code in hex: C(X8) formats ErrorCode with
            // Int32.ToString("X8"), so -1 prints as FFFFFFFF.
            DefineStandardFormat("F", String.Join(";",
                "Success C (0xC(X8)): Mb (Dc diagnostics)",
                "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)",
                "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)"));
            DefineStandardFormat("f", String.Join(";",
                "Success C: Mb (Dc diagnostics)",
                "*** Failure: C: Mb (Dc diagnostics)",
                "*** Failure: C: Mb (Dc diagnostics)"));
            DefineStandardFormat("G", String.Join(";",
                "Success",
                "Success (Dc diagnostics)",
                "Success C (0xC(X8))",
                "*** Failure: Mb",
                "*** Failure C (0xC(X8)): Mb"));
            DefineStandardFormat("g", String.Join(";",
                "Success",
                "Success C",
                "*** Failure: Mb",
                "*** Failure C: Mb"));

            DefineCustomSpecifier("@()",
                (arg, parameter, formatProvider) => StringUtilities.FormatObject(formatProvider, parameter,
                    arg.State));
            DefineCustomSpecifier("Dc()",
                (arg, parameter, formatProvider) => arg.DiagnosticsCount.ToString(parameter, formatProvider));
            DefineCustomSpecifier("Ds",
                (arg, formatProvider) => arg.DiagnosticsSummary);
            DefineCustomSpecifier("K",
                (arg, formatProvider) => arg.Succeeded.ToString());
            DefineCustomSpecifier("M",
                (arg, formatProvider) => arg.ErrorMessage);
            DefineCustomSpecifier("Mb",
                (arg, formatProvider) => arg.ErrorMessageBrief);
            DefineCustomSpecifier("C()",
                (arg, parameter, formatProvider) => arg.ErrorCode.ToString(parameter, formatProvider));
            // A result may lack an exception, so a missing one yields an empty string instead of a
            // null dereference.
            DefineCustomSpecifier("X",
                (arg, formatProvider) => arg.Exception == null ? "" : arg.Exception.ToString());
        }

        /// <summary>
        /// When overridden in a derived class selects which level of detail to display
        /// (string section) from the given argument to the formatting.
        /// </summary>
        /// <param name="count">The number of the available detail levels.</param>
        /// <param name="arg">The argument to the formatting.</param>
        /// <returns>The index of the selected level.</returns>
        protected override int SelectSection(int count, OperationResult arg)
        {
            // The predicates run from the gravest outcome to the mildest. The index of the first
            // that holds is the rank, which FindIndexOrCount makes 4 when none holds.
            var levels = (new[]
            {
                new Predicate<OperationResult>(operationResult => !operationResult.Succeeded && operationResult.ErrorCode != 0),
                new Predicate<OperationResult>(operationResult => !operationResult.Succeeded),
                new Predicate<OperationResult>(operationResult => operationResult.ErrorCode != 0),
                new Predicate<OperationResult>(operationResult => operationResult.DiagnosticsCount != 0),
            });

            var firstSuccessLevel = levels.FindIndexOrCount((Predicate<OperationResult> predicate) => predicate(arg));
            // Counts sections back from the end and clamps at 0. With G (count 5): failure with a
            // code gives rank 0 and section 4; failure without a code, rank 1 and section 3;
            // success with a code, rank 2 and section 2; diagnostics only, rank 3 and section 1;
            // plain success, rank 4 and section 0. With g (count 4), plain success gives -1,
            // clamped to 0.
            return Math.Max(0, count - firstSuccessLevel - 1);
        }
    }
}
