#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

/// <summary/>
internal class NamespaceDoc
{
}
