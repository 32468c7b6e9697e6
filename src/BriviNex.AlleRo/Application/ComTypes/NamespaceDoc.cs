namespace BriviNex.EasyOpc.UA.Application.ComTypes;

/// <summary>
/// Namespace documentation only.
/// </summary>
internal class NamespaceDoc
{
}
