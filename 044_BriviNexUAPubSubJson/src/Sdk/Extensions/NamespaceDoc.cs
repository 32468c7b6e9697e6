using System.Runtime.CompilerServices;

namespace BriviNex.UAPubSubJson.Sdk.Extensions
{
    /// <summary>
    /// The namespace <b>BriviNex.UAPubSubJson.Sdk.Extensions</b> contains extension methods.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
