/*
 * Declares an empty internal class, with no members, inside the extensions namespace.
 */
namespace BriviNex.EasyOpc.UA.Extensions
{
    internal class NamespaceDoc
    {
    }
}
