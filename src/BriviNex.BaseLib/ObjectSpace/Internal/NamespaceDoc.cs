namespace BriviNex.BaseLib.ObjectSpace.Internal
{

#region Contained Internal class NamespaceDoc

/// <summary>
/// Namespace documentation provider.
/// </summary>
class NamespaceDoc
{
}

#endregion // Contained Internal class NamespaceDoc

}
