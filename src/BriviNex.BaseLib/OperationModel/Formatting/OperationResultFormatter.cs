using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Formatting;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.OperationModel.Formatting;

/// <summary>
/// Formats instances of the <see cref="OperationResult" /> class.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class OperationResultFormatter : CommonFormatter<OperationResult>
{
    #region Construction
    /// <summary>
    /// Initializes a new instance of the <see cref="OperationResultFormatter" /> class.
    /// </summary>
    public OperationResultFormatter()
    {
        // Main section
        DefaultFormat = "G";
        // Sections are separated by semicolons and are chosen by SelectSection, counting from the
        // end: the last section is for a failure with an error id.
        DefineStandardFormat("F", String.Join(";",
            "Success (Dc diagnostics)",
            "*** Failure: Mb (Dc diagnostics)",
            "*** Failure I: Mb (Dc diagnostics)"));
        // With four sections the order is: plain success, success with diagnostics, failure, and
        // failure with an error id.
        DefineStandardFormat("G", String.Join(";",
            "Success",
            "Success (Dc diagnostics)",
            "*** Failure: Mb",
            "*** Failure I: Mb"));
        // With three sections, success with diagnostics falls back to the first section.
        DefineStandardFormat("g", String.Join(";",
            "Success",
            "*** Failure: Mb",
            "*** Failure I: Mb"));

        // Abstract specifiers
        DefineCustomSpecifier("@()", (arg, parameter, formatProvider) =>
            StringUtilities.FormatObject(formatProvider, parameter, arg.State));

        // Section specifiers
        DefineCustomSpecifier("Dc()", (arg, parameter, formatProvider) =>
            arg.DiagnosticsCount.ToString(parameter, formatProvider));

        // Direct specifiers
        DefineCustomSpecifier("Ds", (arg, _) =>
            arg.DiagnosticsSummary);
        // This uses the Boolean ToString, which ignores the format provider and gives True or
        // False.
        DefineCustomSpecifier("K", (arg, _) =>
            arg.Succeeded.ToString());
        DefineCustomSpecifier("M", (arg, _) =>
            arg.ErrorMessage);
        DefineCustomSpecifier("Mb", (arg, _) =>
            arg.ErrorMessageBrief);
        DefineCustomSpecifier("I", (arg, _) =>
            arg.ErrorId);
        // Without an exception this yields an empty string rather than null.
        DefineCustomSpecifier("X", (arg, _) =>
            arg.Exception?.ToString() ?? "");
    }
    #endregion

    #region Overridable implementation
    /// <summary>
    /// Selects the section, after parsing the section lengths.
    /// </summary>
    /// <param name="count">
    /// Number of sections.
    /// </param>
    /// <param name="arg">
    /// The argument (object to format).
    /// </param>
    /// <returns>
    /// The chosen section.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="arg" /> is <see langword="null" />.</exception>
    protected override int SelectSection(int count, OperationResult arg)
    {
        // The predicates below dereference arg, so null has to be rejected first.
        arg.RequiresNotNull(nameof(arg));
        // The index is that of the first matching predicate: 0 for a failure with an error id, 1
        // for other failures, 2 for success with diagnostics, and 3 when none match.
        int lastSectionIndex = new[]
        {
            new Predicate<OperationResult>(operationResult => !(operationResult.Succeeded) &&
                !String.IsNullOrEmpty(operationResult.ErrorId)),
            new Predicate<OperationResult>(operationResult => !(operationResult.Succeeded)),
            new Predicate<OperationResult>(operationResult => operationResult.DiagnosticsCount != 0),
        }.FindIndexOrCount(x => x(arg));
        // This counts back from the last section. With count 4 the index goes 0→3, 1→2, 2→1, 3→0;
        // with count 3, index 3 gives -1 and is clamped to 0.
        return Math.Max(0, count - lastSectionIndex - 1);
    }
    #endregion
}
