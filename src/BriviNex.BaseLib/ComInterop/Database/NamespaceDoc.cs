namespace BriviNex.BaseLib.ComInterop.Database
{
    /// <summary>
    ///     The <see cref="ComInterop.Database" /> namespace contains auxiliary database-related types.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
