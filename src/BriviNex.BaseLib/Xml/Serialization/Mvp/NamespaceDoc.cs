using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Xml.Serialization.Mvp;

/// <summary>
/// Contains additional utilities for XML serialization.
/// </summary>
[CompilerGenerated]
internal class NamespaceDoc
{
}
