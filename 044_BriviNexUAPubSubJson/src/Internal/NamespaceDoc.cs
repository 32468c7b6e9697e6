using System.Runtime.CompilerServices;

namespace BriviNex.UAPubSubJson.Internal
{
    /// <summary>
    /// The namespace <see cref="BriviNex.UAPubSubJson.Internal"/> contains internal classes.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
