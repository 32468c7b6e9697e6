using System.Runtime.CompilerServices;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComplexEventProcessing;

/// <summary>
/// A namespace doc placeholder.
/// </summary>
class NamespaceDoc
{
}
