/*
 * Declares this namespace holding only one empty internal class, with no members.
 */
namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
    internal class NamespaceDoc
    {
    }
}
