/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace BriviNex.EasyOpc.UA.IO.Implementation;

internal class NamespaceDoc
{
}
