using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Runtime.Serialization.Extensions;

/// <summary>
/// Contains extension methods related to serialization.
/// </summary>
[CompilerGenerated]
// ReSharper disable once ClassCanBeSealed.Global
internal class NamespaceDoc
{
}
