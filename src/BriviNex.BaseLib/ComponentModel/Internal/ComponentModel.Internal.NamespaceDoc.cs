namespace BriviNex.BaseLib.ComponentModel.Internal
{
    /// <summary>
    /// Contains non-exported identifiers related to <see cref="System.ComponentModel"/> namespace.
    /// </summary>
    internal class NamespaceDoc
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NamespaceDoc"/> class.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }
}
