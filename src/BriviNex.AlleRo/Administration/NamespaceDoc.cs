namespace BriviNex.EasyOpc.UA.Administration;

/// <summary>
/// Namespace documentation only.
/// </summary>
internal class NamespaceDoc
{
}
