namespace BriviNex.BaseLib.Security.OperationModel.ComTypes;

/// <summary>
/// Namespace documentation. Used to store attributes that pertain to the entire namespace.
/// </summary>
internal class NamespaceDoc
{
}
