/*
 * Declares an empty internal class in this namespace, with no members or state.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;

internal class NamespaceDoc { }
