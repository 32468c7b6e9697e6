namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{

/// <summary>
/// The <b>BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping</b> namespace contains the attributes used for live
/// mapping of OPC Alarms and Events.
/// </summary>

class NamespaceDoc
{
}

}
