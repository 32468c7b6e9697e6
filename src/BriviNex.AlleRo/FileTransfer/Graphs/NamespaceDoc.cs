namespace BriviNex.EasyOpc.UA.FileTransfer.Graphs;

#region class NamespaceDoc

/// <summary>
/// Provides inheritable documentation for namespace BriviNex.EasyOpc.UA.FileTransfer.Graphs.
/// </summary>
// ReSharper disable once UnusedType.Global
internal class NamespaceDoc
{
}
#endregion
