namespace BriviNex.EasyOpc.UA.Filtering
{
    // ReSharper disable once ClassNeverInstantiated.Local
    internal class NamespaceDoc
    { }
}
