// ReSharper disable RedundantNameQualifier

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{

/// <summary>
/// This is a documentation-only namespace.
/// </summary>
internal class NamespaceDoc
{
}

} // namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
