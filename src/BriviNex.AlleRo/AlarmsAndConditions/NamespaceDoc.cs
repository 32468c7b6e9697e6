namespace BriviNex.EasyOpc.UA.AlarmsAndConditions;

/// <summary>
/// Namespace documentation only.
/// </summary>
internal class NamespaceDoc
{
}
