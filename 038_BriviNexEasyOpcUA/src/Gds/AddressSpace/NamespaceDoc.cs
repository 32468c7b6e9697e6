/*
 * Declares one empty internal class in this namespace.
 */
namespace BriviNex.EasyOpc.UA.Gds.AddressSpace
{
    /// <summary>
    /// It has no members or state.
    /// </summary>
    internal class NamespaceDoc { }
}
