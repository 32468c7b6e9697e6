/*
 * Declares an empty internal class with no members or behavior.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    internal class NamespaceDoc
    {
    }
}
