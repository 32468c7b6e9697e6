using System.Runtime.CompilerServices;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
// Doc-only class
internal class NamespaceDoc
{
}
}
