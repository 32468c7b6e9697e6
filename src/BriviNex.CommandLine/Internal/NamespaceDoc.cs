/*
 * Empty class in the BriviNex.CommandLine.Internal namespace, with no members.
 */
namespace BriviNex.CommandLine.Internal
{
    class NamespaceDoc
    {
    }
}
