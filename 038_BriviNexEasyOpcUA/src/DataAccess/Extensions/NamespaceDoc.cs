namespace BriviNex.EasyOpc.UA.DataAccess.Extensions
{
    /// <summary>
    /// This class only holds documentation for the Extensions namespace.
    /// </summary>
    class NamespaceDoc
    {
        /// <summary>
        /// Extension methods for UA discrete items.
        /// </summary>
    }
}
