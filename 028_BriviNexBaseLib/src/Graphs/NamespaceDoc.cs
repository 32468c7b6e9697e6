/*
 * Declares an empty internal class with no members or behavior.
 */
namespace BriviNex.BaseLib.Graphs
{

internal class NamespaceDoc
{
}

}
