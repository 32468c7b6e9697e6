namespace BriviNex.BaseLib.OperationModel.ComTypes;

/// <summary>
/// A namespace documentation class.
/// </summary>
class NamespaceDoc
{
}
