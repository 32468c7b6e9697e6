using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using static BriviNex.BaseLib.Diagnostics.Switches;

namespace BriviNex.BaseLib.Diagnostics.Utilities
{

////// Provides static utility methods for the generation of trace messages.
///
[ComVisible(false)]
public static class TraceUtilities
{
    /// 
    ///
    /// Writes the specified trace  message  and category  to all listeners in the  LL(Listeners) collection
    /// using predefined formatting used in diagnostic areas.
    ///
    /// The trace message line to output.
    /// The category name used to organize the output.
    public static void OutputLine([NotNull] string line, [CanBeNull] string category)
    {
        // Null lines are rejected before the counter is touched, so a rejected call consumes no
        // number.
        Always.RequiresNotNull(line, nameof(line));

        // Increments the number always (even when debug stuff is switched off, since the switches are runtime-only),
        // to keep things in sync.
        long traceNumber = Interlocked.Increment(ref _traceNumber);

        // The counter starts at -1, so only the very first caller sees 0; it writes a timestamp
        // line numbered #0 and takes the next number for its own line.
        if (traceNumber == 0)
        {
            // On the first trace, output the date and time
            DateTime dateTime = DateTime.Now;
            // The timestamp line has no category, so category filters do not hide it.
            OutputLine(traceNumber,
                dateTime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss.fffK", CultureInfo.InvariantCulture), null);
            // Renumber to start at 1 now.
            traceNumber = Interlocked.Increment(ref _traceNumber);
        }

        // Concurrent callers may write out of number order, but each number is used once.
        OutputLine(traceNumber, line, category);
    }

    [Conditional("TRACE")]
    [Obsolete("Use TraceSource.[Safe]TraceEvent if possible.")]
    public static void TraceError([NotNull] string format, [CanBeNull] [ItemCanBeNull] params object[] args)
    {
        Always.RequiresNotNull(format, nameof(format));
        // With no arguments the format is written verbatim, so braces in it cannot cause a
        // FormatException that loses the message.
        if (args == null || args.Length == 0)
            ManagedTracer.Instance.SafeTraceError(format);
        else
            ManagedTracer.Instance.SafeTraceError(format, args);
    }

    private static void OutputLine(long traceNumber, [NotNull] string line, [CanBeNull] string category)
    {
        string finalLine = line;
        bool showTickCount = CallDiagnostics.Display.TickCountSwitch.Enabled;
        StringBuilder header = new StringBuilder("[");
        header.Append('#');
        header.Append(traceNumber);
        if (showTickCount)
        {
            header.Append(':');
            // TickCount is cast to uint so that after it wraps negative it still prints as a
            // positive seconds value, for example 1234567 ms as 0001234.567.
            header.AppendFormat(CultureInfo.InvariantCulture, "@{0,11:0000000.000}",
                unchecked((uint) Environment.TickCount)/1000.0);
        }

        header.Append('/');
        header.Append(Thread.CurrentThread.ManagedThreadId);
        header.Append("] ");
        finalLine = header + finalLine;

        // The category is passed to the listeners; the line itself does not contain it.
        ManagedTracer.Instance.SafeWriteLine(finalLine, category);
    }

    /// 
    /// All debug messages are numbered, so that correspondence can be tracked.
    ///
    private static long _traceNumber = -1;
}

}
