namespace BriviNex.EasyOpc.UA.Administration.Internal;

/// <summary>
/// Namespace documentation only.
/// </summary>
internal class NamespaceDoc
{
}
