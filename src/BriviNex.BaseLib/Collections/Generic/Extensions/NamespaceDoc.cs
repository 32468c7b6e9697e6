namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Contains extension methods for generic collections.
    /// </summary>
    internal class NamespaceDoc    {    }
}
