using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Generic
{
    /// <summary>
    /// Represents the method that will handle a typed data change notification event.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    [ComVisible(false)]
    public delegate void EasyUADataChangeNotificationEventHandler<T>([NotNull] object sender,
        [NotNull] EasyUADataChangeNotificationEventArgs<T> e);
}
