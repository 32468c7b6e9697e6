using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Office.Excel
{
    /// <summary>
    /// Excel utility functions.
    /// </summary>
    [ComVisible(false)]
    public static class ExcelUtilities
    {
        /// <summary>
        /// Creates an Excel representation of a Boolean constant.
        /// </summary>
        /// <param name="booleanConstant">Value to use in the constant.</param>
        /// <returns>Excel representation of the constant.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "boolean")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string FormatBooleanConstant(bool booleanConstant)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // Excel spells Boolean literals in upper case; these are the exact tokens a formula
            // expects.
            return booleanConstant ? "TRUE" : "FALSE";
        }

        /// <summary>
        /// Converts a constant to Excel representation.
        /// </summary>
        /// <param name="constant">The constant to convert.</param>
        /// <returns>The string representing the constant, possibly enclosed in quotes.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string FormatConstant([NotNull] object constant)
        {
            if (constant == null) throw new System.ArgumentNullException(nameof(constant));
            ContractUtils.EnsuresNotNullResult<string>();

            System.Type type = constant.GetType();
            string result;
            // Exact type match, so a subclass or boxed wrapper of string or bool would fall
            // through to the IFormattable branch.
            if (type == typeof(string))
            {
                result = FormatStringConstant((string) constant);
            }
            else if (type == typeof(bool))
            {
                result = FormatBooleanConstant((bool)constant);
            }
            else if (type == typeof(System.DateTime))
            {
                result = FormatDateTimeConstant((System.DateTime)constant);
            }
            else
            {
                // Invariant culture keeps decimal points as "." so 1.5 never becomes "1,5" under a
                // comma locale, which would split a function argument in two. A value that is not
                // IFormattable throws InvalidCastException here.
                string text = ((System.IFormattable) constant).ToString(null, CultureInfo.InvariantCulture);
                // Falls back to "?" when the formatter returns null so the result is never null.
                result = (text != null) ? text : "?";
            }

            return result;
        }

        /// <summary>
        /// Creates an Excel representation of a date-time constant.
        /// </summary>
        /// <param name="dateTimeConstant">Value to use in the constant.</param>
        /// <returns>Excel representation of the constant.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string FormatDateTimeConstant(System.DateTime dateTimeConstant)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // The invariant culture text is quoted and handed to DATEVALUE, so Excel parses it at
            // evaluation time rather than this code emitting a serial number.
            return "DATEVALUE(" + FormatStringConstant(dateTimeConstant.ToString(CultureInfo.InvariantCulture) ) + ")";
        }

        /// <summary>
        /// Converts a basic expression to Excel representation (e.g. Constant, Function name).
        /// </summary>
        /// <param name="expression">The expression.</param>
        [NotNull]
        public static string FormatFormula([NotNull] string expression)
        {
            if (expression == null) throw new System.ArgumentNullException(nameof(expression));
            ContractUtils.EnsuresNotNullResult<string>();

            // A leading "=" makes Excel take the cell text as a formula (GetClipboardText keys on it too).
            return "=" + expression;
        }

        /// <summary>
        /// Formats a function in Excel.
        /// </summary>
        /// <param name="functionName">Name of the function to execute.</param>
        /// <param name="functionArguments">Arguments of the function.</param>
        [NotNull]
        public static string FormatFunction([NotNull] string functionName, [NotNull] IEnumerable<object> functionArguments)
        {
            if (functionName == null) throw new System.ArgumentNullException(nameof(functionName));
            if (functionArguments == null) throw new System.ArgumentNullException(nameof(functionArguments));
            ContractUtils.EnsuresNotNullResult<string>();

            return functionName + "(" + FormatFunctionArguments(functionArguments) + ")";
        }

        /// <summary>
        /// Formats a sequence of function arguments.
        /// </summary>
        /// <param name="functionArguments">Arguments of the function.</param>
        [NotNull]
        public static string FormatFunctionArguments([NotNull] IEnumerable<object> functionArguments)
        {
            if (functionArguments == null) throw new System.ArgumentNullException(nameof(functionArguments));
            ContractUtils.EnsuresNotNullResult<string>();

            const string delimiter = ",";
            // A null argument becomes an empty slot, so (1, null, 2) formats as "1,,2" and the
            // argument positions are kept.
            return string.Join(delimiter, functionArguments.Select(argument => argument == null ? string.Empty : FormatConstant(argument)));
        }

        /// <summary>
        /// Creates an Excel representation of a string constant.
        /// </summary>
        /// <param name="stringConstant">Value to use in the constant.</param>
        /// <returns>Excel representation of the constant.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string FormatStringConstant([NotNull] string stringConstant)
        {
            if (stringConstant == null) throw new System.ArgumentNullException(nameof(stringConstant));
            ContractUtils.EnsuresNotNullResult<string>();

            // Doubling embedded quotes is how Excel escapes them inside a string literal; for
            // example a"b becomes "a""b".
            return "\"" + stringConstant.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Returns text that can be put to clipboard so that a proper Excel formula can
        /// be created by pasting it into an Excel cell.
        /// </summary>
        /// <param name="value">The expression.</param>
        [NotNull]
        public static string GetClipboardText([CanBeNull] object value)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            string result;
            if (value == null)
            {
                result = string.Empty;
            }
            else
            {
                string expression = value.ToString();
                // Text starting with "=" is passed on as a formula; anything else is wrapped as a
                // quoted literal so pasting does not evaluate it.
                if (expression != null && expression.StartsWith("=", System.StringComparison.Ordinal))
                {
                    // Text starting with "=" is passed on unchanged.
                    result = expression;
                }
                else
                {
                    // Single quotes are doubled inside the '...' wrapper, so it's becomes
                    // ='it''s'.
                    result = "='" + expression.Replace("'", "''") + "'";
                }
            }

            return result;
        }
    }
}
