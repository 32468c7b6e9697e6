/*
 * Holds the namespace-level documentation type for the portable code.
 */
namespace BriviNex.BaseLib.Portable
{
    internal class NamespaceDoc
    {
    }
}
