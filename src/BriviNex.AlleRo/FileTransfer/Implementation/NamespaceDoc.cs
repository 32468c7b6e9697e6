namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

/// <summary>
/// Implements <see cref="BriviNex.EasyOpc.UA.FileTransfer"/>.
/// </summary>
/// <conceptualLink target="8ffc01df-7d9c-41ab-8202-d0bd9bc509b3"/>
internal class NamespaceDoc;
