using System.Runtime.InteropServices;
using System;
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Instrumentation
{
    /// <exclude/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    public delegate void LogEntryEventHandler([NotNull] object sender, [NotNull] LogEntryEventArgs e);
}
