namespace BriviNex.EasyOpc.UA.FileTransfer;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes: NamespaceDoc is just a placeholder class with no instances.

/// <summary>
/// A placeholder class containing general information about the <see cref="BriviNex.EasyOpc.UA.FileTransfer" /> namespace.
/// </summary>
internal class NamespaceDoc
{
}
