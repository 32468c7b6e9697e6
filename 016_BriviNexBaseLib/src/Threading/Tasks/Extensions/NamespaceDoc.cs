/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace BriviNex.BaseLib.Threading.Tasks.Extensions;

internal class NamespaceDoc
{
}
