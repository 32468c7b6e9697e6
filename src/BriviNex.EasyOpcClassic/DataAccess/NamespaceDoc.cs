/*
 * Declares an empty internal class that holds no state and defines no behavior.
 */
namespace BriviNex.EasyOpc.DataAccess
{
    internal class NamespaceDoc
    {
    }
}
