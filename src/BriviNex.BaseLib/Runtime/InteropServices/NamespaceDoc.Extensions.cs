/*
 * Declares an empty internal class, with no members, inside the nested Extensions namespace.
 */
namespace BriviNex.BaseLib.Runtime.InteropServices
{
    namespace Extensions
    {
        internal class NamespaceDoc
        {
        }
    }
}
