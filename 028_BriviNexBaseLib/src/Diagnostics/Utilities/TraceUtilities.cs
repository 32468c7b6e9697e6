using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Diagnostics.Utilities
{
    /// <summary>
    /// Provides a set of convenience methods for the <see cref="Trace"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class TraceUtilities
    {
        #region Fields

        /// <summary>
        /// Starts at -1, so the first increment numbers the first line 0.
        /// </summary>
        private static long _traceNumber = -1;

        #endregion

        #region Public Methods

        #region Trace Utilities

        /// <summary>
        /// Outputs the specified <i>line</i> in the same way as <i>OutputDebugString</i> Win32 API does.
        /// </summary>
        /// <param name="line">String that forms a content of the output line.</param>
        /// <param name="category">The trace category.</param>
        public static void OutputLine([NotNull]string line, [CanBeNull]string category)
        {
            ContractUtils.RequiresNotNull(line, "line");
            // Interlocked gives each line a unique number even when threads race.
            var traceNumber = Interlocked.Increment(ref _traceNumber);
            OutputLine(traceNumber, line, category);
        }

        /// <summary>
        /// Writes a <i>trace error message</i> to the <see cref="Trace"/> listeners in the
        /// <see cref="Trace.Listeners"/> collection, using the specified message.
        /// Each message is followed by a line terminator.
        /// </summary>
        /// <param name="format">Format string.</param>
        /// <param name="args">Parameters to the format string.</param>
        [Conditional("TRACE")]
        public static void TraceError([NotNull]string format, [CanBeNull]params object[] args)
        {
            ContractUtils.RequiresNotNull(format, "format");
            // INVARIANT: (1) The output must be atomic; (2) The buffer size of DBWIN32 buffer is small (4 KB)
            // Therefore we have to do the formatting by ourselves and do the output all at once
            var traceNumber = Interlocked.Increment(ref _traceNumber);
            // With no arguments the format is written verbatim, so braces in it cannot cause a
            // FormatException.
            var message = (args == null || args.Length == 0)
                ? format
                : String.Format(format, args);
            // The number is taken before formatting, so numbers may appear out of order across
            // threads.
            OutputLine(traceNumber, String.Format("[Error] {0}", message), "Error");
        }

        #endregion

        #endregion

        #region Auxiliary Methods

        private static void OutputLine(long traceNumber, [NotNull]string line, [CanBeNull]string category)
        {
            ContractUtils.RequiresNotNull(line, "line");
            // The invariant culture keeps the six-digit padding stable, e.g. 42 becomes "[000042]
            // ".
            var linePrefix = String.Format(CultureInfo.InvariantCulture, "[{0:000000}] ", traceNumber);
            // Prefix and category form the listener's category, giving "[000042] Error" before the
            // message.
            Trace.WriteLine(line, linePrefix + category);
        }

        #endregion
    }
}
