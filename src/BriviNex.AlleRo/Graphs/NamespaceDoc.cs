namespace BriviNex.EasyOpc.UA.Graphs;

/// <summary>
/// A namespace for the types related to the browsing of OPC-UA information model. <em>(Shared help topic.)</em>
/// </summary>
class NamespaceDoc
{
}
