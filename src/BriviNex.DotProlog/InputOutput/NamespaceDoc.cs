/*
 * Declares an empty internal class in this namespace, with no members or behavior.
 */
namespace BriviNex.DotProlog.InputOutput
{
    class NamespaceDoc
    {
    }
}
