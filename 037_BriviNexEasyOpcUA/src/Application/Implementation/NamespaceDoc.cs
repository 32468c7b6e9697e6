// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.UA.Application.Implementation
{
    /// <summary>
    /// This empty class carries the documentation for the namespace and has no members.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
