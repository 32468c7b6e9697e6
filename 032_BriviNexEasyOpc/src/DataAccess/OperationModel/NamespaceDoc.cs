/*
 * Declares an empty internal class with no members, so it holds no state and runs no code.
 */
namespace BriviNex.EasyOpc.DataAccess.OperationModel
{

internal class NamespaceDoc
{
}

}
