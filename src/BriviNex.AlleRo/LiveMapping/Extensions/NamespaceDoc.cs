namespace BriviNex.EasyOpc.UA.LiveMapping.Extensions;

/// <summary>
/// NamespaceDoc is a class used only to provide documentation for the namespace
/// <strong>BriviNex.EasyOpc.UA.LiveMapping.Extensions</strong>.
/// </summary>
/// <remarks>
/// This namespace contains UA-specific extension methods for live mapping.
/// </remarks>
internal class NamespaceDoc
{ }
