namespace BriviNex.EasyOpc.UA.Formatting
{
    /// <summary>
    /// Accessory-namespace doc...
    /// </summary>
    internal class NamespaceDoc
    {
        /// <summary>
        /// Present only to carry documentation for the namespace.
        /// </summary>
        public NamespaceDoc()
        { }
    }
}
