/*
 * Empty internal class in this namespace with no members or behavior.
 */
namespace BriviNex.BaseLib.Persistence.Implementation
{
    internal class NamespaceDoc
    {
    }
}
