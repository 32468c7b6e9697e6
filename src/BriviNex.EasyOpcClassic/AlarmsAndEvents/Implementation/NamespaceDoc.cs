using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

#pragma warning disable OLI0004 // Type is not in a specific namespace
/// <summary>
/// Namespace NamespaceDoc.
/// </summary>
[InternalOnlyNamespace(true, true)]
class NamespaceDoc;
