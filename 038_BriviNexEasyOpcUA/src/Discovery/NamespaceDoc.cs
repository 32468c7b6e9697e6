namespace BriviNex.EasyOpc.UA.Discovery
{
    #region Types ------------------------------------------------------------------------------

    #region Namespace documentation type -------------------------------------------------------

    /// <summary>
    /// This type primarily exist to document the namespace using .NET Framework documentation tools.
    /// </summary>
    /// <remarks>
    /// Namespaces themselves in CLR metadata does not carry any documentation information like regular types.
    /// </remarks>
    /// <preliminary/>
    internal class NamespaceDoc
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }

    #endregion

    #endregion // Types
}
