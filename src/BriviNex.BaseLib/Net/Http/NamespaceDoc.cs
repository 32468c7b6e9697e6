namespace BriviNex.BaseLib.Net.Http
{
    /// <summary>
    /// Types for dealing with network protocols
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
