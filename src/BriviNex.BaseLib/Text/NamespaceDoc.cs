/*
 * Holds only an empty internal class with no members or behavior.
 */
namespace BriviNex.BaseLib.Text;

internal class NamespaceDoc
{
}
