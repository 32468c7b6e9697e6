/*
 * Declares an empty internal class in the WebApi namespace, with nullable annotations enabled.
 */
#nullable enable

namespace BriviNex.EasyOpc.UA.Sdk.WebApi
{
    internal class NamespaceDoc
    {
    }
}
