/*
 * Declares an empty internal class with no members in the Facets namespace.
 */
namespace BriviNex.BaseLib.Forms.Facets
{
    internal class NamespaceDoc
    {
    }
}
