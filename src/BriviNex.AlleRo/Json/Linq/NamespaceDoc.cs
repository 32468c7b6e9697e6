namespace BriviNex.EasyOpc.UA.Json.Linq;

/// <summary>
/// NamespaceDoc is a class used only to provide documentation for the namespace
/// <strong>BriviNex.EasyOpc.UA.Json.Linq</strong>.
/// </summary>
/// <remarks>
/// This namespace contains internal helper types related to JSON handling.
/// </remarks>
internal class NamespaceDoc
{ }
