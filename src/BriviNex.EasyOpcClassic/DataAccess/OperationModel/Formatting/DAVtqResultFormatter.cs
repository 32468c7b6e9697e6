/*
 * Supplies the single shared formatter that DAVtqResult returns from its Formatter property. The
 * constructor sets G as the default, defines four standard formats, and adds two custom specifiers
 * that read the result's VTQ and StatusInfo. Each format's sections are joined with semicolons, so
 * a semicolon inside a section is escaped.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.Formatting;

/// <summary>
/// Specialized formatter for <see cref="DAVtqResult" />.
/// </summary>
internal class DAVtqResultFormatter : OperationResultFormatter
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public DAVtqResultFormatter()
    {
        this.DefaultFormat = "G";

        // Technical standard formats
        this.DefineStandardFormat("F", string.Join(";",
            "Success: Mb (Dc diagnostics)\\; V",
            "*** Failure: Mb (Dc diagnostics)\\; V",
            "*** Failure I: Mb (Dc diagnostics)\\; V"
        ), true);
        // Has the same sections as F, except that the VTQ goes through the V() specifier with the
        // g parameter.
        this.DefineStandardFormat("f", string.Join(";",
            "Success: Mb (Dc diagnostics)\\; V(g)",
            "*** Failure: Mb (Dc diagnostics)\\; V(g)",
            "*** Failure I: Mb (Dc diagnostics)\\; V(g)"
        ), false);
        this.DefineStandardFormat("G", string.Join(";",
            "Success\\; V",
            "Success (Dc diagnostics)\\; V",
            "*** Failure: Mb",
            "*** Failure I: Mb"
        ), true);
        this.DefineStandardFormat("g", string.Join(";",
            "Success\\; V(g)",
            "*** Failure: Mb",
            "*** Failure I: Mb"
        ), true);

        // Custom specifiers
        this.DefineCustomSpecifier("V()", (arg, parameter, formatProvider) =>
            StringUtilities.FormatObject(formatProvider, parameter, ((DAVtqResult)arg).Vtq));
        // Both specifiers cast arg to DAVtqResult, so this formatter must only receive that type.
        this.DefineCustomSpecifier("Z()", (arg, parameter, _) =>
            ((DAVtqResult)arg).StatusInfo.ToString(parameter));
    }
}
