namespace BriviNex.BaseLib.Net
{
    // ReSharper disable once UnusedType.Global
    internal class NamespaceDoc
    {
    }
}
