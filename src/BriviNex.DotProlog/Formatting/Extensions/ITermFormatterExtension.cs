/*
 * Adds a shorthand for formatting a number term, which hands the call on to the formatter with
 * default formatting settings.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Formatting.Extensions
{
    public static class ITermFormatterExtension
    {
        [NotNull]
        public static string FormatNumber([NotNull] this ITermFormatter termFormatter, [NotNull] Term number)
        {
            Always.RequiresNotNull(termFormatter, nameof(termFormatter));
            Always.RequiresNotNull(number, nameof(number));

            // Default returns a new instance on each access, so no settings are shared between
            // calls.
            return termFormatter.FormatNumber(FormattingParameters.Default, number);
        }
    }
}
