namespace BriviNex.EasyOpc.DataAccess
{
namespace Graphs
{
/// <summary>
///   This subordinate namespace contains classes for representing and traversing the OPC Data Access node tree.
/// </summary>
// ReSharper disable once InconsistentNaming
// ReSharper disable once UnusedType.Local
internal class NamespaceDoc
{
    // This dummy class is here only to allow the preceding XML comments to be attached to the namespace.
    //   - inside {}: to be consistent
    //   - outside {}: to be possible to place attributes on the namespace (like error ID)
}
}
}
