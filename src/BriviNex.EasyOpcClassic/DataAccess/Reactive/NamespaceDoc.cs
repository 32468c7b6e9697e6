namespace BriviNex.EasyOpc.DataAccess.Reactive
{
    // This class purpose is to provide an attachment point for namespace-level documentation and annotations.
    // ReSharper disable once ClassNeverInstantiated.Local
    internal class NamespaceDoc
    {
    }
}
