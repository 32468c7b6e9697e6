namespace BriviNex.BaseLib.Media
{
    /// <summary>
    /// A class with <b>CodeContracts</b> for types in the <see cref="BriviNex.BaseLib.Media"/> namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
