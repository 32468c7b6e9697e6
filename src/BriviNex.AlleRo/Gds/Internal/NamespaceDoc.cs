using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Gds.Internal;

/// <summary>BriviNex.EasyOpc.UA.Gds.Internal: internal classes and structures of the GDS client.</summary>
/// <exclude />
internal class NamespaceDoc
{
}
