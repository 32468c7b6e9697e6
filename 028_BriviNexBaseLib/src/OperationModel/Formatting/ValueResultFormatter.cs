/*
 * Extends the result formatter for ValueResult by redefining the same four format names so success
 * sections also print the value, and in F and G its type, through the added V and Vt specifiers.
 * In G and g the failure sections omit the value, while F and f show it in every section. The
 * section counts match the base formats, so the inherited SelectSection still picks the section.
 */
using System;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.OperationModel.Formatting
{
    /// <summary>
    /// Formats <see cref="ValueResult"/>.
    /// </summary>
    [ComVisible(false)]
    public class ValueResultFormatter : OperationResultFormatter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueResultFormatter"/> class.
        /// </summary>
        public ValueResultFormatter()
        {
            DefaultFormat = "G";
            // The base constructor has already defined F, f, G and g before this runs, and each is
            // redefined here with a trailing true. The doubled backslash puts \; into the format
            // string, which keeps that semicolon out of the section split.
            DefineStandardFormat("F", String.Join(";",
                "Success C (0xC(X8)): Mb (Dc diagnostics)\\; V {Vt}",
                "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; V {Vt}",
                "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; V {Vt}"),
                true);
            DefineStandardFormat("f", String.Join(";",
                "Success C: Mb (Dc diagnostics)\\; V",
                "*** Failure: C: Mb (Dc diagnostics)\\; V",
                "*** Failure: C: Mb (Dc diagnostics)\\; V"),
                true);
            DefineStandardFormat("G", String.Join(";",
                "Success\\; V {Vt}",
                "Success (Dc diagnostics)\\; V {Vt}",
                "Success C (0xC(X8))\\; V {Vt}",
                "*** Failure: Mb",
                "*** Failure C (0xC(X8)): Mb"),
                true);
            DefineStandardFormat("g", String.Join(";",
                "Success\\; V",
                "Success C\\; V",
                "*** Failure: Mb",
                "*** Failure C: Mb"),
                true);

            DefineCustomSpecifier<ValueResult>("V()",
                (arg, parameter, formatProvider) => StringUtilities.FormatValue(formatProvider, parameter,
                    arg.Value));
            DefineCustomSpecifier<ValueResult>("Vt",
                (arg, formatProvider) => StringUtilities.FormatObject(formatProvider, null, arg.ValueType));
        }
    }
}
