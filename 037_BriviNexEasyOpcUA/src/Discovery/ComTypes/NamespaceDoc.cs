/*
 * Declares an empty internal class that adds no behavior to this namespace.
 */
namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    internal class NamespaceDoc {}
}
