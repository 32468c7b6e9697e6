namespace BriviNex.BaseLib.Xaml.Schema
{
    /// <summary>
    ///    Namespace documentation only.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Local
    internal class NamespaceDoc;
}
