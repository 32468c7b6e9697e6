/*
 * Declares an empty internal class, with no members, in this namespace.
 */
namespace BriviNex.EasyOpc.DataAccess.ComplexEventProcessing
{
    class NamespaceDoc
    {
    }
}
