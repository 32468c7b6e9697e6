/*
 * Replaces the inherited standard formats with versions that also print the result's value, and
 * adds the V() and Vt specifiers for the value and its type. Section choice still comes from the
 * inherited SelectSection.
 */
using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.OperationModel.Formatting;

/// <summary>
/// Formats instances of the <see cref="ValueResult" /> class.
/// </summary>
[ComVisible(false)]
// ReSharper disable once UnusedType.Global // https://youtrack.jetbrains.com/issue/RSRP-417160
public class ValueResultFormatter : OperationResultFormatter
{
    #region Construction
    /// <summary>
    /// Initializes a new instance of the <see cref="ValueResultFormatter" /> class.
    /// </summary>
    public ValueResultFormatter()
    {
        // Main section
        DefaultFormat = "G";
        // Sections are joined with a plain semicolon, but the value part is joined with a
        // backslash-escaped semicolon, so it stays inside the same section and the section count
        // is unchanged.
        DefineStandardFormat("F", String.Join(";",
            String.Join("\\; ", "Success (Dc diagnostics)", "V {Vt}"),
            String.Join("\\; ", "*** Failure: Mb (Dc diagnostics)", "V {Vt}"),
            String.Join("\\; ", "*** Failure I: Mb (Dc diagnostics)", "V {Vt}")), true);
        DefineStandardFormat("f", String.Join(";",
            String.Join("\\; ", "Success (Dc diagnostics)", "V"),
            String.Join("\\; ", "*** Failure: Mb (Dc diagnostics)", "V"),
            String.Join("\\; ", "*** Failure I: Mb (Dc diagnostics)", "V")), false);
        // With four sections, a success with no diagnostics gets index 3 from SelectSection, so 4
        // - 3 - 1 = 0 selects "Success; V {Vt}". A failure with an ErrorId gets index 0, so 4 - 0
        // - 1 = 3 selects "*** Failure I: Mb".
        DefineStandardFormat("G", String.Join(";",
            String.Join("\\; ", "Success", "V {Vt}"),
            String.Join("\\; ", "Success (Dc diagnostics)", "V {Vt}"),
            "*** Failure: Mb",
            "*** Failure I: Mb"), true);
        DefineStandardFormat("g", String.Join(";",
            String.Join("\\; ", "Success", "V"),
            "*** Failure: Mb",
            "*** Failure I: Mb"), true);

        // Section specifiers
        DefineCustomSpecifier<ValueResult>("V()", (arg, parameter, formatProvider) =>
            StringUtilities.FormatValue(formatProvider, parameter, arg.Value));
        // Vt takes no parameter, so the value's type is formatted with a null format.
        DefineCustomSpecifier<ValueResult>("Vt", (arg, formatProvider) =>
            StringUtilities.FormatObject(formatProvider, null, arg.ValueType));
    }
    #endregion
}
