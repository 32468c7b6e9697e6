using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Generic
{
    /// <summary>
    /// A delegate type for event handlers that receive notification of data changes.
    /// </summary>
    /// <prefix>EasyUA</prefix>
    /// <exclude/>
    /// <typeparam name="T">
    /// Type of the subscribers.
    /// </typeparam>
    /// <category>Type Definitions</category>
    /// <seeAlso class="EasyUADataChangeNotificationEventArgs{T}" />
    /// <seeAlso class="EasyUAClient" />
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
    public delegate void EasyUADataChangeNotificationEventHandler<T>([NotNull] object sender,
        [NotNull] EasyUADataChangeNotificationEventArgs<T> e);
}
