/*
 * Holds the namespace-level documentation type for the persistence code.
 */
namespace BriviNex.BaseLib.Persistence
{
    internal class NamespaceDoc
    {
    }
}
