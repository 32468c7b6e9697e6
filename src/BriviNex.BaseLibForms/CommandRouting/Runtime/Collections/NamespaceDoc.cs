namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    ///    The namespace contains classes supporting collections.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
