namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    // This is here only to document the namespace -- for Sandcastle.

    internal class NamespaceDoc
    {
    }
}
