/*
 * Declares an empty internal class, without members, inside this namespace.
 */
namespace BriviNex.BaseLib.CommandLine
{
    internal class NamespaceDoc
    {
    }
}
