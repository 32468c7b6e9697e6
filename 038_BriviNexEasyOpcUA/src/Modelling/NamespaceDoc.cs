#pragma warning disable 1591


namespace BriviNex.EasyOpc.UA.Modelling
{
#region Namespace level documentation

/// <summary>
/// Hierarchical modelling of the address space of an OPC Unified Architecture server in an enterprise application.
/// </summary>
internal class NamespaceDoc
{
    /// <summary>
    /// Holds the documentation text for this namespace.
    /// </summary>
    public NamespaceDoc() { }
}

#endregion
}
