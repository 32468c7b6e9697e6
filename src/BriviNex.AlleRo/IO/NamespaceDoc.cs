namespace BriviNex.EasyOpc.UA.IO;

/// <summary>
/// NamespaceDoc is a class used only to provide documentation for the namespace
/// <strong>BriviNex.EasyOpc.UA.IO</strong> and its subordinate items.
/// </summary>
/// <remarks>
/// This namespace contains internal types for input/output.
/// </remarks>
internal class NamespaceDoc
{ }
