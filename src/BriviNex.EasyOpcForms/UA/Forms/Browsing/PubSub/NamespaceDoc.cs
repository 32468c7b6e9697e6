namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub
{
    /// <summary>
    ///  The BriviNex.EasyOpc.UA.Forms.Browsing.PubSub namespace lists the UA browsing forms API for the protocol.
    /// </summary>
    /// <overloads>
    ///  Consists of the following overloads:
    /// </overloads>
    internal class NamespaceDoc
    {
    }
}
