#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess.OperationModel.Formatting;

/// <summary/>
internal class NamespaceDoc
{
}
