namespace BriviNex.EasyOpc.OperationModel.ComTypes;

/// <summary>
/// Documents the BriviNex.EasyOpc.OperationModel.ComTypes namespace.
/// </summary>
internal class NamespaceDoc
{
}
