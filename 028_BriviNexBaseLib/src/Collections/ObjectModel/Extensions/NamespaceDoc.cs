/*
 * An empty internal class in this namespace, with no members.
 */
namespace BriviNex.BaseLib.Collections.ObjectModel.Extensions
{
internal class NamespaceDoc
{
}
}
