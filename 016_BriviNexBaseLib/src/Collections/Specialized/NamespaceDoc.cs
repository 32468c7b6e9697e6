/*
 * Declares an empty internal class, with no members, in this namespace.
 */
namespace BriviNex.BaseLib.Collections.Specialized;

internal class NamespaceDoc
{
}
