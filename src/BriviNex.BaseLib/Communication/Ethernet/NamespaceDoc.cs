namespace BriviNex.BaseLib.Communication.Ethernet
{
    /// <summary>
    ///     The <see cref="Communication.Ethernet" /> namespace contains types that describe Ethernet message channels.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
