namespace BriviNex.EasyOpc.OperationModel;

/// <summary>
/// Documents the BriviNex.EasyOpc.OperationModel namespace.
/// </summary>
internal class NamespaceDoc
{
}
