namespace BriviNex.BaseLib.Collections.ComTypes
{
    #region Namespace declaration

    /// <summary>
    /// Contains classes that enable to enumerate over COM types.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }

    #endregion
}
