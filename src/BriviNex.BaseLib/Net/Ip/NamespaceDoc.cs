namespace BriviNex.BaseLib.Net.Ip
{
    /// <summary>
    /// <para>
    /// Contains classes that allow you to work with IP datagrams.
    /// </para>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
