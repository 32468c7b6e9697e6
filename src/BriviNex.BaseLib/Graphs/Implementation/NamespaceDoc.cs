using JetBrains.Annotations;

namespace BriviNex.BaseLib.Graphs.Implementation;

/// <summary>
/// Contains implementation classes for graph interfaces.
/// </summary>
/// <remarks>
///  These classes are not normally seen by the user and exposed in any public
///  member of an BriviNex.BaseLib.Graph class.
/// </remarks>
[UsedImplicitly]
class NamespaceDoc
{
}
