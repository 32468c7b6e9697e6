namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    #region Using Directives

    using BriviNex.BaseLib.NamespaceDoc;

    #endregion

    /// <summary>
    /// Holds the documentation for the <c>BriviNex.EasyOpc.DataAccess.ComTypes</c> namespace.
    /// </summary>
    /// 
    /// <remarks>
    /// This namespace contains COM interface definitions, interface identifiers and CLSID. You generally should
    /// not need to directly use this namespace in your software.
    /// </remarks>
    /// 
    class NamespaceDoc
    {
        // No constructor should be provided.
    }
}
