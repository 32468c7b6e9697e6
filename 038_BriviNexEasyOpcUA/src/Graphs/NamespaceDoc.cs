namespace BriviNex.EasyOpc.UA.Graphs
{
    // This class only serves as a place to attach namespace documentation to.
    internal class NamespaceDoc
    {
    }
}
