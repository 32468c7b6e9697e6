namespace BriviNex.BaseLib.Reflection.Utilities
{
    /// <summary>
    /// Namespace containing additional utilities for working with .NET reflection.
    /// </summary>
    internal class NamespaceDoc
    {
        /// <summary>
        /// Exists only to carry namespace documentation.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }
}
