/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.ObjectSpace
{
    internal class NamespaceDoc
    {
    }
}
