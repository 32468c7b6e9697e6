/*
 * Declares an empty internal class with no members and an empty nested Design namespace.
 */
namespace BriviNex.BaseLib.Runtime.CompilerServices
{
    internal class NamespaceDoc
    {
    }

    namespace Design
    {
    }
}
