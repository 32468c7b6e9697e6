namespace BriviNex.BaseLib.Xml.Collections
{
    /// <summary>
    ///    Namespace documentation only.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Local
    internal class NamespaceDoc;
}
