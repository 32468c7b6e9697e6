namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.Extensions;

/// <summary>
/// Namespace documentation only.
/// </summary>
internal class NamespaceDoc
{
}
