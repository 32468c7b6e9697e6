using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// Utility methods related to operations with <see cref="INamedValues"/>-related types.
    /// </summary>
    /// <optionalPreliminary/>
    /// <exclude/>
    [ComVisible(false)]
    public static class INamedValuesUtilities
    {
        /// <summary>
        /// Returns a syntax string for representation of a list of values, assuming the values are delimited by commas,
        /// <paramref name="elementSyntaxString">element syntax string</paramref> is syntax of a single value.
        /// </summary>
        /// <param name="elementSyntaxString">The element syntax string.</param>
        /// <returns>
        /// A syntax string for a list.
        /// </returns>
        [NotNull]
        public static string ListSyntaxString([NotNull] string elementSyntaxString)
        {
            // Checked before formatting, because interpolating null would silently produce
            // "[,]..." instead of failing.
            Always.RequiresNotNull(elementSyntaxString, nameof(elementSyntaxString));

            // With element syntax "N" this yields "N[,N]...": one required element, then any
            // number of comma-prefixed repeats. Invariant formatting keeps the result independent
            // of the current culture.
            return FormattableString.Invariant($"{elementSyntaxString}[,{elementSyntaxString}]...");
        }

        /// <summary>
        /// Returns a syntax string for representation of a set of values, which is either <c>None</c>, <c>All</c>,
        /// or a list of values delimited by commas,
        /// <paramref name="elementSyntaxString">element syntax string</paramref> is syntax of a single value.
        /// </summary>
        /// <param name="elementSyntaxString">The element syntax string.</param>
        /// <returns>
        /// A syntax string for a set.
        /// </returns>
        [NotNull]
        public static string SetSyntaxString([NotNull] string elementSyntaxString)
        {
            Always.RequiresNotNull(elementSyntaxString, nameof(elementSyntaxString));

            string addStr = ListSyntaxString(elementSyntaxString);
            // "None" and "All" come first as alternatives to the list; with element syntax "N" the
            // result is "None|All|N[,N]...".
            return FormattableString.Invariant($"None|All|{addStr}");
        }
    }
}
