/*
 * Declares an empty internal class in this namespace, with no members, state or behavior.
 */
namespace BriviNex.EasyOpc.UA.Engine
{
    class NamespaceDoc {}
}
