namespace BriviNex.EasyOpc.UA.Forms.LiveControls
{
    // This is here only to document the namespace -- for Sandcastle.

    internal class NamespaceDoc
    {
    }
}
