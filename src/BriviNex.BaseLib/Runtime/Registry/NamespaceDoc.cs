using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Runtime.Registry;

/// <summary>
/// Contains classes related to accessing Windows registry.
/// </summary>
[CompilerGenerated]
// ReSharper disable once ClassCanBeSealed.Global
internal class NamespaceDoc
{
}
