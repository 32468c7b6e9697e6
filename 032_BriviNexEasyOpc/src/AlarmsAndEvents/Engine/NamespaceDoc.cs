namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
/// <summary>
/// Class that exists solely to provide namespace documentation via XML comments,
/// in the absence of "namespace-level XML comments".
/// </summary>
internal class NamespaceDoc
{
}
}
