namespace BriviNex.EasyOpc.UA.DataAccess
{
    #region Using Directives
    #endregion

    /// <summary>
    /// NamespaceDoc class for namespace documentation.
    /// </summary>
    class NamespaceDoc
    {
    }
}
