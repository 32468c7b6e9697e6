namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
    /// <summary>
    ///  The BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal namespace defines UA browsing forms API that
    ///  have so far been non-released.
    /// </summary>
    /// <overloads>
    ///  Consists of the following overloads:
    /// </overloads>
    internal class NamespaceDoc
    {
    }
}
