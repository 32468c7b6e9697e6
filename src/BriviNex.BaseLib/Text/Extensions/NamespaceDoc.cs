/*
 * Declares an empty internal class, with no fields or methods, in this namespace.
 */
namespace BriviNex.BaseLib.Text.Extensions
{
internal class
    NamespaceDoc
{
}
}
