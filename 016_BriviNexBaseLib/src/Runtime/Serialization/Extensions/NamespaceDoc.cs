using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Runtime.Serialization.Extensions
{
    /// <summary>
    /// The <i>BriviNex.BaseLib.Runtime.Serialization.Extensions</i> namespace contains extensions methods
    /// for classes related to serialization.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
