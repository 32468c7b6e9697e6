namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes;

/// <summary>
/// Namespace documentation only.
/// </summary>
internal class NamespaceDoc
{
}
