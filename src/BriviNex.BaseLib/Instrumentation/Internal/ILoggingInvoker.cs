using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Instrumentation.Internal
{
    /// <summary>
    /// Specifies an interface through which logging events can be invoked.
    /// </summary>
    [ComVisible(false)]
    public interface ILoggingInvoker
    {
        /// <summary>
        /// Submits a log entry with a given <see cref="LogEntryEventArgs"/>.
        /// </summary>
        void OnLogEntry([NotNull] LogEntryEventArgs logEntryEventArgs);
    }
}
