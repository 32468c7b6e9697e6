namespace BriviNex.BaseLib.CodeDom
{
    #region Namespace declaration

    /// <summary>
    /// Contains classes that enable to work with code at compile time.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }

    #endregion
}
