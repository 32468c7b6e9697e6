using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    // -----------------------------------------------------------------------
    // Ordinary Documentation Comments on Namespaces
    // -----------------------------------------------------------------------
    // Namespaces cannot have XML comments. For information about how you
    // can provide documentation for namespaces, see Sandcastle SHFB Help
    // at https://GitHub.com/EWSoftware/SHFB.

    /// <summary>
    /// UA Publisher Subscriber client subsystem. Provides easy, opinionated support for UA Publisher Subscriber operations.
    /// </summary>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
