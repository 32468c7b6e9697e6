namespace BriviNex.EasyOpc.UA.Application.Extensions;

/// <summary>
/// Namespace documentation only.
/// </summary>
internal class NamespaceDoc
{
}
