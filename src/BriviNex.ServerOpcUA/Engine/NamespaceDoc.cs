/*
 * Holds only an empty internal class in the engine namespace.
 */
namespace BriviNex.EasyOpc.UA.Engine
{
    internal class NamespaceDoc
    {
    }
}
