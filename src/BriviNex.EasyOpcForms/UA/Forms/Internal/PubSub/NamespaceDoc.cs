namespace BriviNex.EasyOpc.UA.Forms.Internal.PubSub
{
    // This is here only to document the namespace -- for Sandcastle.

    internal class NamespaceDoc
    {
    }
}
