namespace BriviNex.EasyOpc.UA.Generic
{
    // This class only serves as a place to attach namespace documentation to.
    internal class NamespaceDoc
    {
    }
}
