namespace BriviNex.BaseLib.CodeDom.Compiler
{
    #region Namespace declaration

    /// <summary>
    /// Contains classes that generate and compile source code.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }

    #endregion
}
