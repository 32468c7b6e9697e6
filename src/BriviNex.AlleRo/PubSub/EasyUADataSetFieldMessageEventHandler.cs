namespace BriviNex.EasyOpc.UA.PubSub
{
#region Using Directives

using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

#endregion

/// <summary>
/// Handles the <see cref="UADataSetFieldMessageMonitorBase.UADataSetFieldMessage"/> event.
/// </summary>
/// <param name="sender">Sender of the event.</param>
/// <param name="e">Event arguments.</param>
[ComVisible(false)]
public delegate void EasyUADataSetFieldMessageEventHandler(
    [NotNull] object sender, [NotNull] EasyUADataSetFieldMessageEventArgs e);
}
