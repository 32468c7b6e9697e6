namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// Provides engine parameter types. Intended for internal use.
    /// </summary>
    internal class NamespaceDoc
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public NamespaceDoc()
        {
        }

        #endregion
    }
}
