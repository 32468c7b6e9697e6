using JetBrains.Annotations;

namespace BriviNex.BaseLib.Generic;

/// <summary>
///   Contains interfaces and classes for various generic collections, deprecated in .NET Framework 2.0.
/// </summary>
[UsedImplicitly]
class NamespaceDoc
{
}
