namespace BriviNex.EasyOpc.UA.Filtering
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
