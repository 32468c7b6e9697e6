namespace BriviNex.EasyOpc.UA.Graphs.Internal
{
    /// <summary>
    /// A private implementation namespace for graph helper functionality. <em>(Shared help topic.)</em>
    /// </summary>
    /// <remarks>This namespace is internal to the library and currently subject to change without notice, therefore
    /// is not meant to be used by customers. If you find a need that any of these types be promoted to some public
    /// namespace (e.g. UI displaying trace in a grid, logging engine trace, etc.), please let us know.</remarks>
    class NamespaceDoc
    { }
}
