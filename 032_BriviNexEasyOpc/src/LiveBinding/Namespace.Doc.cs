// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.LiveBinding
// ReSharper restore CheckNamespace
{
    // This XML comment is used by sandcastle to generate documentation for "namespace".
    /// <summary>
    /// This namespace contains classes related to a live data-bindable interface between objects
    /// and OPC servers.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
