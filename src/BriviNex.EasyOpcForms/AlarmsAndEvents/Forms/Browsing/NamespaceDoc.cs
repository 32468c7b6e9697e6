namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// This class exists only to provide a namespace-level documentation.
    /// </summary>
    #region Attribute declarations
    #endregion
    internal class NamespaceDoc
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public NamespaceDoc()
        {
        }
    }
}
