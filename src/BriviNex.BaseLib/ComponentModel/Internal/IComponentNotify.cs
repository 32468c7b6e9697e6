using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Implements a method for requesting a notification on a specific thread.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IComponentNotify
{
    /// <summary>
    /// Raise the specified event on the specified thread.
    /// </summary>
    /// <typeparam name="TEventArgs">
    /// Type of the event arguments.
    /// </typeparam>
    /// <param name="handler">
    /// Event handler.
    /// </param>
    /// <param name="eventArgs">
    /// Event arguments, passed by value.
    /// </param>
    /// <param name="enqueue">
    /// Enqueue. If != null, overrides the IsEnqueuing property. If null, IsEnqueuing property is used.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    void Raise<TEventArgs>([CanBeNull] EventHandler<TEventArgs> handler, [NotNull] TEventArgs eventArgs, bool? enqueue);
}

}
