using System.Runtime.CompilerServices;

namespace BriviNex.UAPubSubJson.Json.Linq
{
    /// <summary>
    /// The namespace <b>BriviNex.UAPubSubJson.Json.Linq</b> contains utilities for working with <see cref="Newtonsoft.Json.Linq.JToken"/> objects.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
