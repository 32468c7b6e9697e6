namespace BriviNex.BaseLib.ComInterop.Database
{
    /// <summary>
    /// The <b>BriviNex.BaseLib.ComInterop.Database</b> namespace contains means for access to and
    /// query-manipulation of databases using COM interfaces.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
