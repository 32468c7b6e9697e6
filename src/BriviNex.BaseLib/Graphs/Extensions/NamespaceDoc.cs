using JetBrains.Annotations;

namespace BriviNex.BaseLib.Graphs.Extensions;

/// <summary>
///   Contains extension methods for graph interfaces.
/// </summary>
[UsedImplicitly]
class NamespaceDoc
{
}
