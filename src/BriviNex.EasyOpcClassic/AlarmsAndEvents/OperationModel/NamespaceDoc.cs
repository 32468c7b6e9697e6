/*
 * Declares an empty internal class in the operation model namespace.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    internal class NamespaceDoc
    {
    }
}
