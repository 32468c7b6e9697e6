namespace BriviNex.DotProlog.Syntax
{
    /// <summary>
    /// Contains the syntax of Prolog.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }
}
