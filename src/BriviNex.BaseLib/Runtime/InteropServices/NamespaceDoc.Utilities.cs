/*
 * Declares an empty internal class, with no members, inside the nested Utilities namespace.
 */
namespace BriviNex.BaseLib.Runtime.InteropServices
{
    namespace Utilities
    {
        internal class NamespaceDoc
        {
        }
    }
}
