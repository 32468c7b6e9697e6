namespace BriviNex.EasyOpc.DataAccess.ComplexEventProcessing
{
    #region Using Directives

    using BriviNex.BaseLib.NamespaceDoc;

    #endregion

    /// <summary>
    /// Holds the documentation for the <c>BriviNex.EasyOpc.DataAccess.ComplexEventProcessing</c> namespace.
    /// </summary>
    /// 
    /// <remarks>
    /// This namespace contains components supporting the complex event processing (CEP) methodology implemented
    /// in the BriviNex.EasyOPC.DataAccess.ComplexEventProcessing.Patterns.Generic namespace.
    /// </remarks>
    /// 
    internal class NamespaceDoc
    {
        #region Construction

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// 
        public NamespaceDoc()
        {
        }

        #endregion
    }
}
