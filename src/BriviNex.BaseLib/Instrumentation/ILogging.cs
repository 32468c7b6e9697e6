using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Instrumentation.Internal;

namespace BriviNex.BaseLib.Instrumentation
{
    /// <exclude/>
    [ComVisible(false)]
    [InterfaceCompositor(typeof(LoggingCompositor))]
    public interface ILogging
    {
        /// <exclude/>
        event LogEntryEventHandler LogEntry;
    }
}
