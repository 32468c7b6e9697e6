namespace BriviNex.BaseLib.Forms.CommandRouting
{
    /// <summary>
    /// The <i>UI Command Routing</i> functionality.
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
