namespace BriviNex.EasyOpc.Generic
{

    /// <summary>
    /// Documentation of the namespace only.
    /// </summary>
    internal class NamespaceDoc
    { }
}
