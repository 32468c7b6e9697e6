using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents the method that will handle an event where the arguments inherit from ExceptionEventArgs.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Additional event-related data, an instance of ExceptionEventArgs and its descendant.</param>
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    public delegate void ExceptionEventHandler([NotNull] object sender, [NotNull] ExceptionEventArgs e);
}
