using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Represents the method that will handle the notification event of an OPC-A&amp;E client.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    public delegate void EasyAENotificationEventHandler(object sender, EasyAENotificationEventArgs e);
}
