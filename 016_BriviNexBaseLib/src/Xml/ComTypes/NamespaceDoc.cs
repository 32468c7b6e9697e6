namespace BriviNex.BaseLib.Xml.ComTypes
{
    /// <summary>
    ///    Namespace documentation only.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Local
    internal class NamespaceDoc;
}
