namespace BriviNex.EasyOpc.UA.Application.Internal
{
    /// <seealso cref="IEasyUAClientServerApplication"/>
    internal class NamespaceDoc
    {
    }
}
