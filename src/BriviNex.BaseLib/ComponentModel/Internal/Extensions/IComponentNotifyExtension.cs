using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal.Extensions
{
/// <summary>
/// Convenience extension methods for <see cref="IComponentNotify"/>.
/// </summary>
[ComVisibleAttribute(false)]
public static class IComponentNotifyExtension
{
    /// <summary>
    /// Calls the handlers for <see cref="BeforeChange"/> and <see cref="AfterChange"/> events
    /// around the calling of the event.
    /// </summary>
    /// <param name="componentNotify">The object.</param>
    /// <param name="handler">Event handler to call.</param>
    /// <param name="eventArgs">Event arguments to pass to the calling of the event.</param>
    public static void Raise<TEventArgs>([NotNull] this IComponentNotify componentNotify, [CanBeNull] EventHandler<TEventArgs> handler, [NotNull] TEventArgs eventArgs)
    {
        Always.RequiresNotNull(componentNotify, nameof(componentNotify));
        Always.RequiresNotNull(eventArgs, nameof(eventArgs));

        // This forwards to the three-argument Raise with null as the last argument; the handler is
        // passed on even when it is null.
        componentNotify.Raise(handler, eventArgs, null);
    }
}
}
