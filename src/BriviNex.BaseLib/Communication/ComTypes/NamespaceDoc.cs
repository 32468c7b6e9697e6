/*
 * Declares an empty internal class, without members, inside this namespace.
 */
namespace BriviNex.BaseLib.Communication.ComTypes
{
    internal class NamespaceDoc
    {
    }
}
