// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.AddressSpace
{
    /// <summary>
    /// Empty holder type for documenting the namespace; it has no members to use.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
