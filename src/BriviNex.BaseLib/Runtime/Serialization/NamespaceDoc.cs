using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Runtime.Serialization;

/// <summary>
/// Contains classes related to serialization and deserialization of objects.
/// </summary>
[CompilerGenerated]
// ReSharper disable once ClassCanBeSealed.Global
internal class NamespaceDoc
{
}
