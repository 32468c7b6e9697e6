namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{
/// <summary>
/// The <b>BriviNex.EasyOpc.AlarmsAndEvents.Reactive</b> namespace contains push-based notification providers
/// (observables) for OPC Alarms and Events.
/// </summary>

class NamespaceDoc
{
}

}
