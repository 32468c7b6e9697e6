/*
 * Declares an empty internal class with no members in the Graphs namespace.
 */
namespace BriviNex.BaseLib.Graphs;

internal class NamespaceDoc
{
}
