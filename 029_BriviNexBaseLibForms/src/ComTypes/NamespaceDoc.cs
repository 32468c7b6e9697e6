namespace BriviNex.BaseLib.Forms.ComTypes
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// NamespaceDoc
    /// </summary>
    internal class NamespaceDoc
    {
        #region Construction

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public NamespaceDoc()
        {
        }

        #endregion
    }
}
