/*
 * Declares an empty internal class, with no members, inside the file-provider namespace.
 */
namespace BriviNex.EasyOpc.UA.Extensions.FileProviders
{
    internal class NamespaceDoc
    {
    }
}
