/*
 * Defines the text formats of DAVtqResult. "G" becomes the default, the standard formats "F", "f",
 * "G" and "g" are semicolon-joined pattern lists, and V() and Z() are custom specifiers.
 * DAVtqResult shares one static instance through its Formatter property.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.DataAccess.OperationModel.Formatting
{
#pragma warning disable 1591

    /// <summary>
    /// Formatter for <see cref="DAVtqResult"/>.
    /// </summary>
    internal class DAVtqResultFormatter : OperationResultFormatter
    {
        /// <summary>
        /// Disables static contract verification for this constructor.
        /// </summary>
        [ContractVerification(false)]
        public DAVtqResultFormatter()
        {
            #region OperationResult Standard Formats

            DefaultFormat = "G";
            // Each pattern writes its semicolon as \; so it is told apart from the separators
            // string.Join adds.
            DefineStandardFormat("F",
                string.Join(";",
                    "Success C (0xC(X8)): Mb (Dc diagnostics)\\; V",
                    "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; V",
                    "*** Failure: C (0xC(X8)): Mb (Dc diagnostics)\\; V"),
                true);
            DefineStandardFormat("f",
                string.Join(";",
                    "Success C: Mb (Dc diagnostics)\\; V(g)",
                    "*** Failure: C: Mb (Dc diagnostics)\\; V(g)",
                    "*** Failure: C: Mb (Dc diagnostics)\\; V(g)"),
                true);
            DefineStandardFormat("G",
                string.Join(";",
                    "Success\\; V",
                    "Success (Dc diagnostics)\\; V",
                    "Success C (0xC(X8))\\; V",
                    "*** Failure: Mb",
                    "*** Failure C (0xC(X8)): Mb"),
                true);
            DefineStandardFormat("g",
                string.Join(";",
                    "Success\\; V(g)",
                    "Success C\\; V(g)",
                    "*** Failure: Mb",
                    "*** Failure C: Mb"),
                true);

            #endregion

            #region Custom Specifiers

            // Casts the argument to DAVtqResult and formats its Vtq with the bracketed parameter,
            // as "g" in V(g); any other argument type throws InvalidCastException.
            DefineCustomSpecifier("V()",
                (arg, parameter, formatProvider) =>
                    StringUtilities.FormatObject(formatProvider, parameter, ((DAVtqResult)arg).Vtq));

            // StatusInfo is Unknown when an exception is set or Vtq is null, and otherwise the
            // status of the Vtq quality.
            DefineCustomSpecifier("Z()",
                (arg, parameter, formatProvider) => (((DAVtqResult)arg).StatusInfo.ToString(parameter)));

            #endregion

        }

    }
}
