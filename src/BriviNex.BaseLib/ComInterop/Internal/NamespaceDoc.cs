/*
 * Declares an empty internal class in this namespace, holding no code.
 */
namespace BriviNex.BaseLib.ComInterop.Internal
{
    internal class NamespaceDoc
    {
    }
}
