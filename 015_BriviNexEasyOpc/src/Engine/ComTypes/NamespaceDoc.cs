/*
 * Holds only an empty internal class for this namespace.
 */
namespace BriviNex.EasyOpc.Engine.ComTypes {

internal class NamespaceDoc {
}

}
