namespace BriviNex.BaseLib.Collections.Extensions
{
#region Doc

    /// <summary>
    /// Contains extension methods for non-generic collections.
    /// </summary>
    internal class NamespaceDoc    {    }

#endregion
}
