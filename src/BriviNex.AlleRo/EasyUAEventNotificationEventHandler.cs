#region Using Directives

using JetBrains.Annotations;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

using System.Runtime.InteropServices;
#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Represents the method that will handle the <see cref="IEasyUAClientEvents.EventNotification" />
    /// event of an <see cref="EasyUAClient" /> object.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EasyUAEventNotificationEventArgs" /> object that contains the event data.</param>
    [ComVisible(false)]
    public delegate void EasyUAEventNotificationEventHandler([NotNull] object sender, [NotNull] EasyUAEventNotificationEventArgs e);
}
