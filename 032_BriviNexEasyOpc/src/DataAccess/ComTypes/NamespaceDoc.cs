/*
 * Empty internal class with a parameterless constructor and no logic.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    internal class NamespaceDoc
    {
        /// <summary>
        /// Namespace documentation.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }
}
