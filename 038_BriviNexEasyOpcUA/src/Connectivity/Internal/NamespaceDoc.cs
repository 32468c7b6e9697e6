/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{
    #region Namespace documentation

    class NamespaceDoc
    {
    }
    #endregion
}
