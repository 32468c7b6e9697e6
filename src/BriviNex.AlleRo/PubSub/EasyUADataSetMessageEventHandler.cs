namespace BriviNex.EasyOpc.UA.PubSub
{
#region Using Directives

using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

#endregion

/// <summary>
/// Handles the <see cref="UADataSetMessageMonitorBase.UADataSetMessage"/> event.
/// </summary>
/// <param name="sender">Sender of the event.</param>
/// <param name="e">Event arguments.</param>
[ComVisible(false)]
public delegate void EasyUADataSetMessageEventHandler(
    [NotNull] object sender, [NotNull] EasyUADataSetMessageEventArgs e);
}
