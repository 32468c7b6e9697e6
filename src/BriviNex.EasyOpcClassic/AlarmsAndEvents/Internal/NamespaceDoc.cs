namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal;

/// <summary>
/// Insignificant class used for hyperlink target by InheritDoc. Do not use.
/// </summary>
internal class NamespaceDoc
{
}
