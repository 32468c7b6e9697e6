namespace BriviNex.DotProlog.Syntax.Extensions
{
    /// <summary>
    /// Contains extension methods in the <see cref="BriviNex.DotProlog.Syntax" /> namespace.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    class NamespaceDoc
    {
    }
}
