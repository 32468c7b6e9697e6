using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using System;

namespace BriviNex.BaseLib.Transfer.Internal
{
    /// <summary>
    /// Provides methods related to building, parsing and selecting values from generic result element selectors.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class ResultValueSelector
    {
        /// <summary>
        /// Gets the default result element selector.
        /// </summary>
        /// <param name="argumentsType">Type of the argument structure.</param>
        /// <returns>The default result element selector.</returns>
        [NotNull]
        public static string GetDefault([NotNull] Type argumentsType)
        {
            // Each path may be null; a null success path alone becomes "".
            Always.RequiresNotNull(argumentsType, nameof(argumentsType));

            var successElementPath = ValueTarget.GetDefaultMemberPath(argumentsType, null);
            var failureElementPath = ValueTarget.GetDefaultErrorMemberPath(argumentsType, null);
            // One path is returned when the failure path is absent or the same as the success
            // path. For example, "Value" and "Error" join to "Value;Error", while "Value" twice
            // gives "Value".
            if ((failureElementPath == null) || (failureElementPath == successElementPath))
                return successElementPath ?? "";
            // If the success path is null while the failure path is not, concatenation treats null
            // as "", which gives ";Error".
            return successElementPath + ";" + failureElementPath;
        }

        /// <summary>
        /// Parses the specified result element selector.
        /// </summary>
        /// <param name="selector">The result element selector.</param>
        /// <param name="successElementPath">On successful return, receives
        /// the path of the output element returned when no error occurs.</param>
        /// <param name="failureElementPath">On successful return, receives
        /// the path of the output element returned when an error occurs.</param>
        public static void Parse([NotNull] string selector, [NotNull] out string successElementPath,
            [NotNull] out string failureElementPath)
        {
            Always.RequiresNotNull(selector, nameof(selector));

            // Only the first ';' separates the two paths, so any later ';' stays in the failure
            // path.
            var separatorPosition = selector.IndexOf(";", StringComparison.Ordinal);
            if (separatorPosition < 0)
            {
                // A selector without ';' gives the same path for success and failure, which
                // reverses GetDefault's single-path case; an empty selector gives "" for both.
                successElementPath = selector;
                failureElementPath = selector;
            }
            else
            {
                // Text before the separator is the success path and text after it is the failure
                // path, so "A;B" gives "A" and "B".
                successElementPath = selector.Left(separatorPosition);
                failureElementPath = selector.Mid(separatorPosition + 1);
            }
        }
    }
}
