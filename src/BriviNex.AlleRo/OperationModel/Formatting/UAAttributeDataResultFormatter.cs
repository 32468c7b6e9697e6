/*
 * Sets up formatting for attribute data results: a default format, standard multi-section format
 * strings, and custom specifiers that render the attribute data and the status info.
 */
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.OperationModel.Formatting;

internal class UAAttributeDataResultFormatter : OperationResultFormatter
{
    #region Construction

    /// <summary>
    /// Standard constructor.
    /// </summary>
    public UAAttributeDataResultFormatter()
    {
        // Used when no format is given; G is defined below.
        DefaultFormat = "G";
        // A literal semicolon inside a section is escaped as \; so that the semicolon join does
        // not split it.
        DefineStandardFormat("F", String.Join(";", 
            "Success: Mb (Dc diagnostics)\\; A",
            "*** Failure: Mb (Dc diagnostics)\\; A",
            "*** Failure I: Mb (Dc diagnostics)\\; A"),
            true);
        // Like F, but A(g) passes g when formatting the attribute data.
        DefineStandardFormat("f", String.Join(";", 
            "Success: Mb (Dc diagnostics)\\; A(g)",
            "*** Failure: Mb (Dc diagnostics)\\; A(g)",
            "*** Failure I: Mb (Dc diagnostics)\\; A(g)"),
            false);
        DefineStandardFormat("G", String.Join(";", 
            "Success\\; A",
            "Success (Dc diagnostics)\\; A",
            "*** Failure: Mb",
            "*** Failure I: Mb"),
            true);
        DefineStandardFormat("g", String.Join(";", 
            "Success\\; A(g)",
            "*** Failure: Mb",
            "*** Failure I: Mb"),
            true);

        // Casts the argument to UAAttributeDataResult, so any other type throws
        // InvalidCastException.
        DefineCustomSpecifier("A()",
            (arg, parameter, formatProvider) => StringUtilities.FormatObject(formatProvider, parameter, ((UAAttributeDataResult) arg).AttributeData)!);
        // Formats StatusInfo by passing the specifier's parameter to its ToString.
        DefineCustomSpecifier("Z()",
            (arg, parameter, _) => ((UAAttributeDataResult) arg).StatusInfo.ToString(parameter));
    }

    #endregion
}
