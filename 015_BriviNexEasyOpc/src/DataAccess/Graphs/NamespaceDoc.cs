using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Graphs
{
/// <summary>
/// The <see cref="BriviNex.EasyOpc.DataAccess.Graphs" /> namespace contains classes that traverse the address
/// space.
/// </summary>
internal class NamespaceDoc
{
}
} // namespace BriviNex.EasyOpc.DataAccess.Graphs
