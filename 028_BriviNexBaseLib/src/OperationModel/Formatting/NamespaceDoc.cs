/*
 * Declares an empty internal class, with no members, in the Formatting namespace.
 */
namespace BriviNex.BaseLib.OperationModel.Formatting
{
    internal class NamespaceDoc
    {
    }
}
