/*
 * Adds a composite-format overload to any IDebugger: the arguments are formatted into one string,
 * which is then passed to the debugger's single-string Output.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Debugging.Extensions
{
    /// <summary>
    /// Operations on <see cref="IDebugger"/>.
    /// </summary>
    public static class IDebuggerExtension
    {
        /// <summary>
        /// Writes the prescribed message to this debugger.
        /// </summary>
        public static void Output([NotNull] this IDebugger debugger, [NotNull] string format, [NotNull, ItemCanBeNull] params object[] args)
        {
            Always.RequiresNotNull(debugger, nameof(debugger));
            Always.RequiresNotNull(format, nameof(format));
            Always.RequiresNotNull(args, nameof(args));

            // Invariant culture keeps numbers in debugger text the same on every machine; for
            // example, 1.5 is never written as 1,5.
            debugger.Output(String.Format(CultureInfo.InvariantCulture, format, args));
        }
    }
}
