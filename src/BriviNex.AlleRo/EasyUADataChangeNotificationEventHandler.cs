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
    /// Represents the method that will handle the <see cref="IEasyUAClientEvents.DataChangeNotification" />
    /// event of an <see cref="EasyUAClient" /> object.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EasyUADataChangeNotificationEventArgs" /> object that contains the event data.</param>
    [ComVisible(false)]
    public delegate void EasyUADataChangeNotificationEventHandler([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs e);
}
