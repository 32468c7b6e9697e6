using System.Runtime.InteropServices;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Instrumentation.Internal;

namespace BriviNex.BaseLib.Instrumentation
{
    /// <summary>
    /// Specifies an interface through which logging events can be handled.
    /// </summary>
    [ComVisible(false)]
    [InterfaceCompositor(typeof(LoggingHandlerCompositor))]
    public interface ILoggingHandler
    {
        /// <summary>
        /// Occurs when an entry is being logged.
        /// </summary>
        event LogEntryEventHandler LogEntry;
    }
}
