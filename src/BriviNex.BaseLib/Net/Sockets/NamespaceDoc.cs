namespace BriviNex.BaseLib.Net.Sockets
{
    // ReSharper disable once UnusedType.Global
    internal class NamespaceDoc
    {
    }
}
