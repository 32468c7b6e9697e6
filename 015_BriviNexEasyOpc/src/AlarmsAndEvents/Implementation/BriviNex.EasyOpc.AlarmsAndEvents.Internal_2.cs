using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

/// <summary>
/// This namespace is a part of internal implementation of the component.
/// It is not intended to be used externally.
/// </summary>
[InternalOnlyNamespace(true, true)]
class NamespaceDoc
{
}
